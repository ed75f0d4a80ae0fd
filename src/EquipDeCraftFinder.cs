using System.Collections.Generic;

/// <summary>
/// Finds the craft (EquipCraft row id) that takes a given equipment as its original equipment.
/// The table is read once, on the first look-up.
/// </summary>
public class EquipDeCraftFinder
{
    private Dictionary<int, int> m_CraftByEquip;

    public bool GetEquipDeCraft(int equipIndex, out int decraft)
    {
        if (m_CraftByEquip == null)
        {
            m_CraftByEquip = new Dictionary<int, int>();
            WDBData table = CDataMgr.EquipCraft;
            if (table != null)
            {
                for (int i = 0; i < table.GetRecordCount(); i++)
                {
                    int equip = table.GetDataByNumber<int>(i, CEquipCraftTableField.EquipItem);
                    // The first craft of an equipment wins.
                    if (equip > 0 && !m_CraftByEquip.ContainsKey(equip))
                    {
                        m_CraftByEquip.Add(equip, table.GetDataByNumber<int>(i, CEquipCraftTableField.ID));
                    }
                }
            }
        }
        return m_CraftByEquip.TryGetValue(equipIndex, out decraft);
    }
}
