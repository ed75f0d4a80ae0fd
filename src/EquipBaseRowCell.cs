using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A row of an EquipBaseBagController's bag: its three slots show the items the bag published
/// (EquipBaseBagController.Equips) from the row's first slot on, in cells of the bag's cell type,
/// again whenever the bag refreshes.
/// </summary>
public class EquipBaseRowCell : BaseBagRowCell
{
    public override System.Type GetItemCellComponentType()
    {
        return EquipBaseBagController.CellType;
    }

    protected virtual void OnEnable()
    {
        Singleton<Client>.Instance.EquipUIRefresh += RefreshCells;
    }

    protected virtual void OnDisable()
    {
        Singleton<Client>.Instance.EquipUIRefresh -= RefreshCells;
    }

    public override void RefreshCells()
    {
        if (m_DragGos == null)
        {
            return;
        }
        for (int i = 0; i < m_DragGos.Length; ++i)
        {
            EquipBaseItemCell cell = m_DragGos[i].GetComponent(GetItemCellComponentType()) as EquipBaseItemCell;
            int index = StartIndex + i;
            if (cell != null)
            {
                List<CItem> equips = EquipBaseBagController.Equips;
                cell.SetItem(equips != null && index < equips.Count ? equips[index] : null);
            }
        }
    }
}
