/*
 * A row of the main bag that shows three inventory slots. It redraws whenever the client's
 * InventoryChange event fires while the row is enabled.
 */
using UnityEngine;
using System;

public class MainBagRowCell : BaseBagRowCell 
{
    ItemCell[] m_ItemCells;

    public override System.Type GetItemCellComponentType()
    {
        return typeof(ItemCell);
    }

    protected override void Awake()
    {
        base.Awake();
        m_ItemCells = GetComponentsInChildren<ItemCell>();
    }

    protected virtual void OnEnable()
    {
        Singleton<Client>.Instance.InventoryChange += RefreshCells;
    }

    protected virtual void OnDisable()
    {
        Singleton<Client>.Instance.InventoryChange -= RefreshCells;
    }

    public override void RefreshCells()
    {
        for (int i = 0; i < m_ItemCells.Length; i++)
        {
            m_ItemCells[i].Clear();
        }

        var container = Client.Inventory.GetMainBag();
        // Slots past the bag's capacity stay cleared. For example, with capacity 20, row 6 shows
        // slots 18 and 19 and leaves its third cell empty.
        for (int i = StartIndex; i < EndIndex; i++)
        {
            if (i >= container.GetCapability())
            {
                continue;
            }

            var item = container.LookItem(i);
            m_ItemCells[i - StartIndex].SetItem(item);
        }
    }
    
}
