/*
 * Reads static equipment, gem and gem-physics table rows and turns each row's effect columns into
 * a list of ConstantEquipAttribOne entries. Each constructor binds its record through InitDB, then
 * scans every effect slot, skipping slots that hold -1 and tagging each kept entry with its slot
 * index as ParamID. Update later fills each entry's Value from the matching parameter columns, and
 * ImplAttributes, GetCombat and GetValue read those values back. The equipment and gem classes
 * leave values unfilled until a caller runs Update; the physics class runs Update(1) itself at the
 * end of its constructor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using net_protocol;

public class ConstantEquipAttrib : DBProtoBase
{
    //used to update constant 
    private ArrayList m_Atribute = new ArrayList(CEquipTableField.MAX_EFFECT);

    public ConstantEquipAttrib(int equipID)
    {
        InitDB(equipID, CDataMgr.Equip);

        for (int i = 0; i < CEquipTableField.MAX_EFFECT; ++i)
        {
            int effect = (int)GetData(CEquipTableField.Effect[i]);
            // -1 marks an empty effect slot; skipping it keeps the list compact while ParamID
            // below still records the original slot.
            if (effect == -1)
                continue;

            // Passing i rather than the list position keeps parameter lookup aligned: effects 5,
            // -1, 7 give two entries with ParamID 0 and 2.
            ConstantEquipAttribOne equip = new ConstantEquipAttribOne(effect, i);
            m_Atribute.Add(equip);
        }       
    }

    public ArrayList Attribute
    {
        get
        {
            return m_Atribute;
        }
    }

    public void Update(int level)
    {
        foreach (ConstantEquipAttribOne equip in m_Atribute)
        {
            // Each value is read directly from the EffectParam column of the entry's original
            // slot.
            equip.Value = GetConstEquipValue(equip.ParamID);
        }
    }	
	
    /// <summary>
    /// Reports only whether the equipment table has a row for the id; no instance is built.
    /// </summary>
    public static bool HasEquipAttrib(int equipID)
    {	
        WDBSheetLine pRecord = null;
        pRecord = CDataMgr.Equip.GetData(equipID);
        if (pRecord == null)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// paramID is a slot index from 0 to MAX_EFFECT - 1, as stored in each entry's ParamID.
    /// </summary>
    public int GetConstEquipValue(int paramID)
    {
        return (int)GetData(CEquipTableField.EffectParam[paramID]);
    }

    public string ImplAttributes()
    {
        string strAttributeCont = string.Empty;
        foreach (ConstantEquipAttribOne attrib in m_Atribute)
        {
            // Each entry is appended directly after the previous one, as the effect's display text
            // followed by +value.
            strAttributeCont += string.Format("{0} +{1:d}", CDataMgr.GetPublicEffectString(attrib.Effect), attrib.Value);
        }

        return strAttributeCont;
    }

    public string GetEquipModel()
    {
        return (string)GetData(CEquipTableField.Model);
    }

    public int GetPartID()
    {
        return (int)GetData(CEquipTableField.PartID);
    }
	
    public int GetEquipLevel()
    {
        return (int)GetData(CEquipTableField.EquiLv);
    }

    public int GetExtraAttrBank()
    {
        return (int)GetData(CEquipTableField.AddEffectRan);
    }

    public int GetMaxStrLevel()
    {
        return (int)GetData(CEquipTableField.MaxStrLvl);
    }

    public int GetRandomAttrCount()
    {
        return (int)GetData(CEquipTableField.RandomEffectNum);
    }
}

public class ConstantGemAttrib : DBProtoBase
{
    //used to update constant 
    private ArrayList m_Atribute = new ArrayList(CGemTableField.MAX_EFFECT);

    public ConstantGemAttrib(int equipID)
    {
        InitDB(equipID, CDataMgr.Gem);

        for (int i = 0; i < CGemTableField.MAX_EFFECT; ++i)
        {
            int effect = GetData<int>(CGemTableField.Effect[i]);
            if (effect == -1)
                continue;

            ConstantEquipAttribOne equip = new ConstantEquipAttribOne(effect, i);
            m_Atribute.Add(equip);
        }
    }

    public ArrayList Attribute  { get { return m_Atribute; } }

    public void Update(int level)
    {
        foreach (ConstantEquipAttribOne equip in m_Atribute)
        {
            // Column 0 of a slot's parameters is the base value and column 1 the per-level
            // increase.
            int val = GetData<int>(CGemTableField.EffectParam[equip.ParamID, 0]);
            int t = GetData<int>(CGemTableField.EffectParam[equip.ParamID, 1]);
            equip.Value = GetConstGemValue(val, t, level);
        }
    }

    public int GetCombat()
    {
        // Pairs each effect with its current Value, so the result reflects the level passed to the
        // latest Update.
        List<EffectAndNum> lstEffectAndNum = new List<EffectAndNum>();
        foreach (ConstantEquipAttribOne equip in m_Atribute)
        {
            lstEffectAndNum.Add(new EffectAndNum(equip.Effect, equip.Value));
        }

        return EffectAndNum.GetEffectsCombat(lstEffectAndNum, false);
    }

    public static bool HasGemAttrib(int GemID)
    {	
	    WDBSheetLine pRecord = null;
        pRecord = CDataMgr.Gem.GetData(GemID);
        if (pRecord == null)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Looks up the given id in the gem table rather than this instance's record, and returns 0
    /// when no row exists.
    /// </summary>
    public int GetGemLevel(int GemID)
    {
        WDBSheetLine pRecord = CDataMgr.Gem.GetData(GemID);
        int level   = 0;
        if (pRecord != null)
        {
            level = pRecord.GetData<int>(CGemTableField.Level);
        }
        return level;
    }

    public int GemGemType(int gemId)
    {
        return CDataMgr.Gem.GetData<int>(gemId, CGemTableField.Type);
    }

    /// <summary>
    /// Linear growth: base 10 with increase 3 at level 4 gives 10 + 3 * 4 = 22.
    /// </summary>
    public static int GetConstGemValue(int val, int trans, int level)
    {
        return val + trans * level;
    }

    public string ImplAttributes()
    {
        string strAttributeCont = string.Empty;
        foreach (ConstantEquipAttribOne attrib in m_Atribute)
        {
            strAttributeCont += string.Format("{0} +{1:d}", CDataMgr.GetPublicEffectString(attrib.Effect), attrib.Value);
        }

        return strAttributeCont;
    }
}

public class ConstantGemPhysics : DBProtoBase
{
    //used to update constant 
    private ArrayList m_Atribute = new ArrayList(CEquipGem_Physics.MAX_EFFECT);

    private int m_iD;

    public int ID
    {
        get { return m_iD; }
        set { m_iD = value; }
    }

    private int m_Lv;

    public int Lv
    {
        get { return m_Lv; }
        set { m_Lv = value; }
    }

    private string m_strDesc;

    public string Desc
    {
        get { return m_strDesc; }
        set { m_strDesc = value; }
    }

    public ConstantGemPhysics(int gemID)
    {
        InitDB(gemID, CDataMgr.GemPhysics);

        for (int i = 0; i < CEquipGem_Physics.MAX_EFFECT; ++i)
        {
            int effect = (int)GetData(CEquipGem_Physics.Effect[i]);
            if (effect == -1)
                continue;

            ConstantEquipAttribOne equip = new ConstantEquipAttribOne(effect, i);
            m_Atribute.Add(equip);
        }

        m_iD = (int)GetData(CEquipGem_Physics.ID);
        m_Lv = (int)GetData(CEquipGem_Physics.Lv);
        Desc = (string)GetData(CEquipGem_Physics.Desc);

        // Fills every value at level 1 so the attributes are usable straight after construction;
        // calling Update again recomputes them for another level.
        Update(1);
    }

    public ArrayList Attribute
    {
        get
        {
            return m_Atribute;
        }
    }

    public void Update(int level)
    {
        foreach (ConstantEquipAttribOne equip in m_Atribute)
        {
            int val = (int)GetData(CEquipGem_Physics.EffectParam[equip.ParamID, 0]);
            int t = (int)GetData(CEquipGem_Physics.EffectParam[equip.ParamID, 1]);
            equip.Value = GetConstGemValue(val, t, level);
        }
    }

    public static int GetConstGemValue(int val, int trans, int level)
    {
        return val + trans * level;
    }

    /// <summary>
    /// Sums the values of all entries whose effect equals type, so two slots with the same effect
    /// add up; returns 0 when none match.
    /// </summary>
    public int GetValue(int type)
    {
        int value = 0;
        foreach (ConstantEquipAttribOne equip in m_Atribute)
        {
            if (equip.Effect == type)
            {
                value += equip.Value;
            }
        }
        return value;
    }

}
