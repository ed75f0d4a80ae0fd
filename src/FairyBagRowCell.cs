/*
 * A row of fairy-equipment cells showing the fairy bag slots from StartIndex up to EndIndex,
 * redrawn on each inventory change while the row is enabled.
 */
using UnityEngine;
using System;

public class FairyBagRowCell : BaseBagRowCell
{
	private FairyEquipItemCell[] m_ItemCells;
	
	public override System.Type GetItemCellComponentType() {
		return typeof(FairyEquipItemCell);
	}
	
	protected override void Awake()
	{
		base.Awake ();
		m_ItemCells = GetComponentsInChildren<FairyEquipItemCell>();
	}
	
	protected virtual void OnEnable() {
		Client.Instance.InventoryChange += RefreshCells;
	}
	
	protected virtual void OnDisable() {
		Client.Instance.InventoryChange -= RefreshCells;
	}
	
	public override void RefreshCells()
	{
        // Every cell is cleared first, so slots past the bag's capacity stay empty; the loop stops
        // at the smaller of EndIndex and capacity, and slot i fills cell i - StartIndex.
        for (int i = 0; i < m_ItemCells.Length; ++i)
        {
            m_ItemCells[i].Clear();
        }
        CContainer container = Client.Inventory.GetFairyBag();
        int max = Math.Min(EndIndex, container.GetCapability());
        for (int i = StartIndex; i < max; i++) {
            CItem item = container.LookItem(i);
            m_ItemCells[i - StartIndex].SetItem(item);
		}
	}
}
