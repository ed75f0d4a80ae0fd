/*
 * One row of the ghost bag, which fills its GhostItemCell children from a slice of the shared
 * sorted list. Each bag-change event stores the ghost UI object and redraws the row. As a result,
 * rows refresh whenever GhostBagController rebuilds the list.
 */
using System;
using UnityEngine;

public class GhostBagRowCell : BaseBagRowCell
{
    public override System.Type GetItemCellComponentType() { return typeof(GhostItemCell); }
    private GhostItemCell[] m_ItemCells;
    private GameObject mGhostUI;

    protected override void Awake()
    {
        base.Awake();
        m_ItemCells = GetComponentsInChildren<GhostItemCell>();
        Singleton<Client>.Instance.GhostBagChange += OnGhostBagChange;
    }
    protected virtual void OnDestroy()
    {
        Singleton<Client>.Instance.GhostBagChange -= OnGhostBagChange;
    }
    public override void RefreshCells()
    {
        for (int i = 0; i < m_ItemCells.Length; i++)
        {
            m_ItemCells[i].Clear();
        }
        // All cells are cleared first, and the StartIndex..EndIndex slice is cut to the list size,
        // so a short last row leaves its trailing cells empty; e.g. Start 8, End 12 and 10 items
        // fill two cells.
        int nCount = Math.Min(EndIndex, Client.GhostMar.SortedGhostBagItems.Count);
        for (int i = StartIndex; i < nCount; i++)
        {
            CItem item = Client.GhostMar.SortedGhostBagItems[i] as CItem;
            m_ItemCells[i - StartIndex].SetItem(item);
            m_ItemCells[i - StartIndex].m_GhostUI = this.mGhostUI;
        }
    }

    private void OnGhostBagChange(GameObject ghostUI)
    {
        this.mGhostUI = ghostUI;
        RefreshCells();
    }
}
