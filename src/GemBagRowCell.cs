/*
 * Displays one row of the gem bag. Child item cells are collected on Awake. While the row is
 * enabled, each inventory change clears every cell and refills it from the gem container's slots
 * StartIndex up to EndIndex.
 */
using System;
using UnityEngine;
/// <summary>
/// 七种宝石背包格子
/// </summary>
public class GemBagRowCell : BaseBagRowCell
{
     GemItemCell[] m_ItemCells;

    public override Type GetItemCellComponentType()
    {
        return typeof(GemItemCell);
    }

    protected override void Awake()
    {
        base.Awake();
        m_ItemCells = GetComponentsInChildren<GemItemCell>();
    }

    protected virtual void OnEnable()
    {
        Singleton<Client>.Instance.InventoryChange += new Client.OnInventoryChange(RefreshCells);
    }

    protected virtual void OnDisable()
    {
        // A freshly built delegate still unsubscribes, since delegates for the same method and
        // target compare equal.
        Singleton<Client>.Instance.InventoryChange -= new Client.OnInventoryChange(RefreshCells);
    }

    public override void RefreshCells()
    {   
        //清理格子
        for(int i = 0; i < m_ItemCells.Length; i++)
        {
            m_ItemCells[i].Clear();
        }

        CContainer      container   = Client.Inventory.GetGemBag();

        // The loop's end is capped by capacity. With StartIndex 8, EndIndex 16 and capacity 12,
        // slots 8–11 fill cells 0–3.
        for (int i = Math.Min(EndIndex, container.GetCapability()), index = StartIndex; index < i; ++index)
        {
            CItem       item        = container.LookItem(index);

            // The row needs at least EndIndex minus StartIndex cells for this offset to stay in
            // range.
            m_ItemCells[index - StartIndex].SetItem(item);
        }
    }
}
