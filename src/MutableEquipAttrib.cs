/*
 * Holds the per-item state of one equipment piece parsed from a '#'-separated text record:
 * strengthening level, four slot entries and a stone id, level and experience. Init resets the
 * level and slots, then parses keyed sections, and the other methods use the strengthening level
 * to build display text, check whether strengthening is allowed and price the next step.
 * PackString writes back only the strengthening level.
 */
using System;

public class MutableEquipAttrib
{
    private int m_nStrLevel;

    private int m_nStoneID;
    private int m_nStoneLevel;
    private int m_nStoneExp;

    private EquipEnumPos m_EnumInLayIn = EquipEnumPos.EquipEnumPos_Equip;
    public EquipEnumPos LayInType
    {
        get { return m_EnumInLayIn; }
        set { m_EnumInLayIn = value; }
    }
    public int StrLevel { get { return m_nStrLevel; } }
    public int StoneID
    {
        get { return m_nStoneID; }
        set { m_nStoneID = value; }
    }
    public int StoneLevel
    {
        get { return m_nStoneLevel; }
        set { m_nStoneLevel = value; }
    }
    public int StoneExp
    {
        get { return m_nStoneExp; }
        set { m_nStoneExp = value; }
    }
    /// <summary>
    /// STR_SLOT_INFO is a struct, so the four elements exist from construction and can be changed
    /// in place through the array.
    /// </summary>
    private STR_SLOT_INFO[] mSlots = new STR_SLOT_INFO[4];
    public STR_SLOT_INFO[] Slots
    {
        get { return mSlots; }
        set { mSlots = value; }
    }

    public MutableEquipAttrib() { }

    public void SetStrLevel(int strLevel)
    {
        m_nStrLevel = strLevel;
    }

    public void Init(string data)
    {
        // clear resets the strengthening level and slots only; stone fields keep their earlier
        // values unless the new data has a stone= section.
        clear();
        ParseString(data);
    }

    public void clear()
    {
        m_nStrLevel = 0;
        for (int i = 0; i < mSlots.Length;i++ )
        {
            mSlots[i].ItemID = -1;
            mSlots[i].Open = false;
        }
    }

    private STR_SLOT_INFO GetSlotInfo(string data)
    {
        STR_SLOT_INFO info;
        char[] splitTag = new char[] { ',' };
        // Expects "slot,open,item"; fewer than three numbers makes the indexing below throw, and
        // non-numeric text makes Convert.ToInt32 throw FormatException.
        string[] pConfigItems = data.Split(splitTag, StringSplitOptions.RemoveEmptyEntries);
        info.slot = Convert.ToInt32(pConfigItems[0]);
        // Only 1 counts as open; any other number leaves the slot closed.
        info.Open = Convert.ToInt32(pConfigItems[1]) == 1 ? true : false;
        info.ItemID = Convert.ToInt32(pConfigItems[2]);

        return info;
    }

    private void ParseStnString(string data)
    {
        if (data.Length > 0)
        {
            char[] splitTag = new char[] { ';' };
            string[] pConfigItems = data.Split(splitTag, StringSplitOptions.RemoveEmptyEntries);

            // Anything other than exactly four ';'-separated entries is ignored, leaving the slots
            // as clear set them.
            if (pConfigItems.Length != 4)
            {
                // not a valid slot
                return;
            }
            for (int i = 0; i < 4; ++i)
            {
                mSlots[i]= GetSlotInfo(pConfigItems[i]);
            }
        }
    }


    /// <summary>
    /// Example: "sl=12#stn=0,1,-1;1,0,-1;2,0,-1;3,0,-1#stone=5,2,40" sets level 12, four slots and
    /// stone 5 at level 2 with 40 experience; unknown keys are skipped and a missing sl= gives
    /// level 0.
    /// </summary>
    private void ParseString(string data)
    {
        int nStrLevel = 0;
        if (data.Length > 0)
        {
            char[] splitTag = new char[] { '#' };
            string[] pConfigItems = data.Split(splitTag, StringSplitOptions.RemoveEmptyEntries);
            foreach (string pItem in pConfigItems)
            {
                if (pItem.StartsWith("sl="))
                {
                    string s = pItem.Substring(3);
                    if (s.Length > 0)
                    {
                        nStrLevel = System.Convert.ToInt32(s);
                    }
                }
                else if (pItem.StartsWith("stn="))
                {
                    string s = pItem.Substring(4);
                    if (s.Length > 0)
                    {
                        ParseStnString(s);
                    }
                }
                else if (pItem.StartsWith("stone="))
                {
                    string s = pItem.Substring(6);
                    if (s.Length > 0)
                    {
                        string[] stoneInfo = s.Split(new char[]{','});
                        // Only a stone entry with exactly three comma-separated parts is applied.
                        if(stoneInfo.Length >0 && stoneInfo.Length == 3)
                        {
                            StoneID = System.Convert.ToInt32(stoneInfo[0]);
                            StoneLevel = System.Convert.ToInt32(stoneInfo[1]);
                            StoneExp = System.Convert.ToInt32(stoneInfo[2]);
                        }
                    }
                }
            }
        }

        //after get it
        SetStrLevel(nStrLevel);
    }

    public string PackString()
    {
        return string.Format("sl={0:d}#", m_nStrLevel);
    }

    #region equip operator

    /// <summary>
    /// The copy carries the strengthening level; its slots, stone fields and position type start
    /// from their defaults.
    /// </summary>
    public MutableEquipAttrib Copy()
    {
        MutableEquipAttrib copyInfo = new MutableEquipAttrib();
        copyInfo.m_nStrLevel = this.m_nStrLevel;
        return copyInfo;
    }

    public string GetStrLevelString()
    {
        // Tens digit picks the text entry and units digit plus one is the refine number: level 23
        // uses entry 252 formatted with 4.
        int level = m_nStrLevel / 10;
        int refine = m_nStrLevel % 10 + 1;
        string str = string.Format(CDataMgr.GetText(250 + level), refine);
        return string.Format("[fff8e7]{0}[-]", str);
    }

    public bool CanStrEquip()
    {
        // Strengthening stays allowed while the level is below the role's level minus one: at role
        // level 30, levels up to 28 pass.
        return m_nStrLevel < Client.ClientRole.level -1;
    }

    public int GetNextStrMoney(int partID)
    {
        // The cost row is the next strengthening level; the money is then scaled by the part's
        // modifier, truncated to int before multiplying.
        int nmoney = (int)CDataMgr.Cost.GetData(m_nStrLevel + 1, WDB_CostTableField.MoneyCostField(3));
        int costMoeny = nmoney * (int)CPlayerConfig.GetStrEquipPartMotify(partID);
        return costMoeny;
    }

    #endregion
}
