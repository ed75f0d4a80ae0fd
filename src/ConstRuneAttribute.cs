/*
 * Collects a rune's suit effects into three lists and computes their values from a level. The
 * constructor loads the rune row, follows its SuitID into the RuneSuit table and fills Attribute2,
 * Attribute4 and Attribute6 from the One, Two and Three effect columns. Entries get no value
 * there; Update(level) sets each to base plus per-level step, so it must run before ImplAttributes
 * prints meaningful numbers.
 */
using System.Collections;

public class ConstRuneAttribute : DBProtoBase
{
    /// <summary>
    /// Each list holds at most MAX_EFFECT entries, one per slot whose effect column is not -1.
    /// </summary>
    private ArrayList m_Atribute2 = new ArrayList(CRuneSuitTableField.MAX_EFFECT);
    private ArrayList m_Atribute4 = new ArrayList(CRuneSuitTableField.MAX_EFFECT);
    private ArrayList m_Atribute6 = new ArrayList(CRuneSuitTableField.MAX_EFFECT);
	public ConstRuneAttribute(int runeID)
    {
        InitDB(runeID, CDataMgr.Rune);

        int SuitID = (int)GetData(CRuneTableField.SuitID);

        WDBSheetLine SuitData = CDataMgr.RuneSuit.GetData(SuitID);
        // If the suit row is missing, all three lists stay empty.
        if(SuitData != null)
        {
            for (int i = 0; i < CRuneSuitTableField.MAX_EFFECT; ++i )
            {

                int oneEffect = (int)SuitData.GetData(CRuneSuitTableField.OneEffect[i]);
                if (oneEffect != -1)
                {
                    // The slot index i goes in with the effect; Update reads each entry's ParamID
                    // to pick that slot's parameter columns.
                    ConstantEquipAttribOne attribOne = new ConstantEquipAttribOne(oneEffect, i);
                    m_Atribute2.Add(attribOne);
                }

                int TwoEffect = (int)SuitData.GetData(CRuneSuitTableField.TwoEffect[i]);
                if (TwoEffect != -1)
                {
                    ConstantEquipAttribOne attribOne = new ConstantEquipAttribOne(TwoEffect, i);
                    m_Atribute4.Add(attribOne);
                }

                int ThreeEffect = (int)SuitData.GetData(CRuneSuitTableField.ThreeEffect[i]);
                if (ThreeEffect != -1)
                {
                    ConstantEquipAttribOne attribOne = new ConstantEquipAttribOne(ThreeEffect, i);
                    m_Atribute6.Add(attribOne);
                } 
            }
        }
     }


    public ArrayList Attribute2 { get { return m_Atribute2; } }
    public ArrayList Attribute4 { get { return m_Atribute4; } }
    public ArrayList Attribute6 { get { return m_Atribute6; } }
    public void Update(int level)
    {
        // The suit row is looked up again on each call; if it is missing, the stored values are
        // left unchanged.
        int SuitID = (int)GetData(CRuneTableField.SuitID);

        WDBSheetLine SuitData = CDataMgr.RuneSuit.GetData(SuitID);
        if (SuitData != null)
        {
            foreach (ConstantEquipAttribOne variable in m_Atribute2)
            {
                // Column 0 of the slot's parameter pair is the base value and column 1 the
                // per-level step passed to GetConstValue.
                int valueB = (int)SuitData.GetData(CRuneSuitTableField.OneEffectParam[variable.ParamID, 0]);
                int transB = (int)SuitData.GetData(CRuneSuitTableField.OneEffectParam[variable.ParamID, 1]);

                variable.Value = GetConstValue(valueB, transB, level);
            }

            foreach (ConstantEquipAttribOne variable in m_Atribute4)
            {
                int valueB = (int)SuitData.GetData(CRuneSuitTableField.TwoEffectParam[variable.ParamID, 0]);
                int transB = (int)SuitData.GetData(CRuneSuitTableField.TwoEffectParam[variable.ParamID, 1]);

                variable.Value = GetConstValue(valueB, transB, level);
            }

            foreach (ConstantEquipAttribOne variable in m_Atribute6)
            {
                int valueB = (int)SuitData.GetData(CRuneSuitTableField.ThreeEffectParam[variable.ParamID, 0]);
                int transB = (int)SuitData.GetData(CRuneSuitTableField.ThreeEffectParam[variable.ParamID, 1]);

                variable.Value = GetConstValue(valueB, transB, level);
            }
        }
    }
    public static bool HasRuneAttrib(int RuneID)
    {
        WDBSheetLine SuitData = null;
        // Only the rune table is consulted, so a rune whose suit row is missing still returns
        // true.
        SuitData = CDataMgr.Rune.GetData(RuneID);

        if (SuitData == null)
        {
            return false;
        }
        return true;
    }

    static public int GetConstValue(int val, int trans, int level)
    {
        // Linear growth: val 10, trans 3, level 5 gives 10 + 15 = 25; level 0 yields the base
        // value alone.
        return val + trans * level;
    }


    public string ImplAttributes()
    {
     // Entries are appended in list order 2, 4, 6 with no separator between them, e.g. 'A +5B +3';
     // an empty string results when all lists are empty.
     string retString = string.Empty;

     foreach (ConstantEquipAttribOne variable in m_Atribute2)
     {        
         retString +=   System.String.Format("{0} +{1:d}",CDataMgr.GetPublicEffectString(variable.Effect), variable.Value);      
     }

     foreach(ConstantEquipAttribOne variable in m_Atribute4)
     {
         retString += System.String.Format("{0} +{1:d}", CDataMgr.GetPublicEffectString(variable.Effect), variable.Value);     
     }
     foreach (ConstantEquipAttribOne variable in m_Atribute6)
     {      
         retString += System.String.Format("{0} +{1:d}", CDataMgr.GetPublicEffectString(variable.Effect), variable.Value);      
     }

        return retString;
    }
    public string GetSuitName()
    {
        string retString = string.Empty;

        int SuitID = (int)GetData(CRuneTableField.SuitID);

        WDBSheetLine SuitData = CDataMgr.RuneSuit.GetData(SuitID);
        if(SuitData != null)
        {
            // An empty string is returned when the suit row is missing.
            retString = (string)SuitData.GetData(CRuneSuitTableField.Name);
        }
        return retString;
    }
}
