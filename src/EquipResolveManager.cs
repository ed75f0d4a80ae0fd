/*
 * Collects equipment to resolve as a list of EquipResolveItem wrappers, keeping one entry per item
 * id; ClearResovleItemList empties it by putting a new list in place.
 */
using System.Collections.Generic;

/// <summary>
/// 装备分解管理器
/// </summary>
public class EquipResolveManager
{
    private List<EquipResolveItem> m_EquipResolveList = new List<EquipResolveItem>();

    public EquipResolveManager()
    {

    }

    public void AddResolveEquip(CItem equip)
    {
        bool _isExist = false;
        for (int i = 0; i < m_EquipResolveList.Count; ++i)
        {
            // Matching by m_lItemID means adding the same item twice leaves one entry.
            if (m_EquipResolveList[i].Equip.m_lItemID == equip.m_lItemID)
            {
                _isExist = true;
                break;
            }
        }
        if (!_isExist)
        {
            m_EquipResolveList.Add(new EquipResolveItem(equip));
        }
    }

    public void ClearResovleItemList()
    {
        m_EquipResolveList = new List<EquipResolveItem>();
    }


}
