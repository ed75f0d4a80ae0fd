/*
 * Builds the attribute list for one soul at one level. The constructor parses the level out of a
 * '#'-separated text and looks up the GodSoulAttr row matching both soul ID and level. That row is
 * stored as lineData so GetData can read each effect slot from it, and each slot in use becomes a
 * ConstantEquipAttribOne exposed through Attribute.
 */
using System;
using System.Collections;

public class ConstGodGhostAttribute : DBProtoBase
{
    private ArrayList m_Atribute = new ArrayList(WDB_GodSoulAttr.MAX_Attr);
    public ConstGodGhostAttribute(int ghostID, string data)
    {
        int level = ParseSoulLevel(data);
        lineData = GetDBData(ghostID, level);
        // A level of 0, which ParseSoulLevel returns when there is no usable lvl= token, leaves
        // the list empty.
        if (level > 0)
        {
            for (int i = 0; i < WDB_GodSoulAttr.MAX_Attr; ++i)
            {
                int iEffect = GetData<int>(WDB_GodSoulAttr.Effect[i]);
                int iValue = GetData<int>(WDB_GodSoulAttr.EffectValue[i]);
                // A slot counts only when both its effect and value columns are set; -1 in either
                // marks it unused.
                if (iEffect != -1 && iValue != -1)
                {
                    ConstantEquipAttribOne attribOne = new ConstantEquipAttribOne(iEffect, i);
                    attribOne.Value = iValue;
                    m_Atribute.Add(attribOne);
                }
            }
        }
    }
    public ArrayList Attribute{ get { return m_Atribute; }}
    private int ParseSoulLevel(string data)
    {
        int level = 0;
        if (data.Length > 0)
        {
            char[] separator = new char[]{'#'};
            string[] str = data.Split(separator, StringSplitOptions.RemoveEmptyEntries);
            foreach(string s in str)
            {
                // Each matching token overwrites level, so 'lvl=2#lvl=5' gives 5; 'lvl=' with
                // nothing after it is ignored, and non-numeric text makes Convert.ToInt32 throw.
                if (s.StartsWith("lvl="))
                {
                    string strVal = s.Substring(4);
                    if (strVal.Length > 0)
                    {
                        level = Convert.ToInt32(strVal);
                    }
                }
            }
        }
        return level;
    }

    private WDBSheetLine GetDBData(int sid, int lv)
    {
        // Linear scan that stops at the first row matching both IDs and yields null when none
        // matches.
        WDBSheetLine retSD = null;
        int count = CDataMgr.GodSoulAttr.GetRecordCount();
        for(int i = 0; i < count; ++i)
        {
            int level = CDataMgr.GodSoulAttr.GetDataByNumber<int>(i, WDB_GodSoulAttr.SoulLevel);
            int soulId = CDataMgr.GodSoulAttr.GetDataByNumber<int>(i, WDB_GodSoulAttr.SoulId);
            if (level == lv && soulId == sid)
            {
                retSD = CDataMgr.GodSoulAttr.GetDataByNumber(i);
                break;
            }
        }
        return retSD;
    }
}
