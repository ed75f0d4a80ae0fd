/*
 * One row of rune item cells that redraws from the inventory's rune container whenever the
 * inventory or a rune lock changes.
 */
using UnityEngine;

public  class  RuneBagRowCell : BaseBagRowCell
{
    private  RuneItemCell[] m_ItemCells;

    public  override System.Type  GetItemCellComponentType()
    {
        return  typeof( RuneItemCell );
    }

    protected override void Awake()
    {
        base.Awake();

        // Collected once; RefreshCells indexes this array by position within the row.
        m_ItemCells = GetComponentsInChildren<RuneItemCell>();
    }

    /// <summary>
    /// Paired with OnDisable, so only active rows respond to the events.
    /// </summary>
    protected virtual void OnEnable()
    {
        Singleton<Client>.Instance.InventoryChange += RefreshCells;
        Singleton<Client>.Instance.RuneLock += RefreshCells;
    }

    protected virtual void OnDisable()
    {
        Singleton<Client>.Instance.InventoryChange -= RefreshCells;
        Singleton<Client>.Instance.RuneLock -= RefreshCells;
    }

    public override void RefreshCells()
    {
        // Every cell is cleared first, so cells beyond the bag's capacity remain empty.
        for (int i = 0; i < m_ItemCells.Length; ++i )
        {
            m_ItemCells[i].Clear();
        }

        CContainer runeBag = Client.Inventory.GetRuneBag();
        int rowCellCnt = EndIndex;
        int bagCapacity = runeBag.GetCapability();
        // For example, with StartIndex 10, EndIndex 15 and capacity 12, slots 10 and 11 fill cells
        // 0 and 1, while cells 2 to 4 stay cleared.
        int bagItemCnt = System.Math.Min(rowCellCnt, bagCapacity);
        for (int i = StartIndex; i < bagItemCnt; ++i)
        {
            CItem item = runeBag.LookItem(i);

            m_ItemCells[i - StartIndex].SetItem(item);
        }
    }
}
