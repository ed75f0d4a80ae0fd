/*
 * Loads one row of the god-power table and builds its list of effect attributes, then recomputes
 * their values for a level and formats them as text. Init must run before Update or
 * ImplAttributes, since it fills the shared attribute list. Update reads each attribute's base
 * value and per-level increment from the same row, using the attribute's parameter index.
 */
using System;
using System.Collections;

// 神格
public class GodPower : DBProtoBase
{
    public GodPower()
    {
    }

    private ArrayList   m_Atribute = new ArrayList(CGodPowerTableField.MAX_EFFECT);
    public ArrayList    Attribute {
        get { return m_Atribute; }
    }

    public string ImplAttributes()
    {
        string effStr = string.Empty;
        // Entries are joined with no separator between them, and an empty list returns an empty
        // string.
        foreach (ConstantEquipAttribOne attrib in m_Atribute)
        {
            effStr += string.Format("{0} +{1:d}",
                CDataMgr.GetPublicEffectString(attrib.Effect), attrib.Value);
        }
        return effStr;
    }

    public void Init(int id)
    {
        InitDB(id, CDataMgr.GodPower);
        for (int i = 0; i < CGodPowerTableField.MAX_EFFECT; ++i)
        {
            int eff = (int)GetData(CGodPowerTableField.Effect[i]);
            // An effect id of -1 marks an unused slot, so that slot adds no attribute and the list
            // may hold fewer than MAX_EFFECT entries.
            if (eff != -1)
            {
                // The slot index is passed along with the effect id.
                ConstantEquipAttribOne attrib = new ConstantEquipAttribOne(eff, i);
                m_Atribute.Add(attrib);
            }
        }
    }

    public void Update(int level)
    {
        foreach (ConstantEquipAttribOne attrib in m_Atribute)
        {
            int basic = (int)GetData(CGodPowerTableField.EffectParam[attrib.ParamID, 0]);
            int trans = (int)GetData(CGodPowerTableField.EffectParam[attrib.ParamID, 1]);
            attrib.Value = GetConstEquipValue(basic, trans, level);
        }
    }

    public static int GetConstEquipValue(int val, int trans, int level)
    {
        // Linear growth: base 10, increment 3, level 4 gives 10 + 3*3 = 19, and level 1 gives the
        // base value.
        return val + trans * (level - 1);
    }

    public int GetID()
    {
        return (int)GetData(CGodPowerTableField.ID);
    }

    public string GetName()
    {
        return (string)GetData(CGodPowerTableField.Name);
    }

    public int GetExp()
    {
        return (int)GetData(CGodPowerTableField.Exp);
    }

    public string GetEffectName()
    {
        return (string)GetData(CGodPowerTableField.EffectName);
    }

    public int GetColorSeq()
    {
        return (int)GetData(CGodPowerTableField.ColorSeqID);
    }

    public int GetSpeed()
    {
        return (int)GetData(CGodPowerTableField.Speed);
    }
}
