/*
 * Holds mastery data per equip slot and reads the mastery tables for effects, costs, icons and
 * resonance extras. InitData must run first: it takes the equip bag and creates the list that
 * AddMasterItem, getMasterItem, GetRecordCount and Clear use, and Clear also drops the bag. The
 * generic lookups scan a table for the first row matching a key and return the asked-for field
 * cast to T, or a default from createInstance when nothing matches.
 */
using System;

/// <summary>
/// 精通的数据结构
/// </summary>
public class MasterData
{
    private int mLevel;
    private int mPos;

    public MasterData()
    {
    }

    public int Level
    {
        get
        {
            return mLevel;
        }
        set
        {
            mLevel = value;
        }
    }

    public int Pos
    {
        get
        {
            return mPos;
        }
        set
        {
            mPos = value;
        }
    }

    /// <summary>
    /// 当前装备是否小于角色
    /// </summary>
    /// <returns></returns>
    public bool CanMasterEquipUp()
    {
        // True while the mastery level is below the role's level: level 9 with a level 10 role can
        // rise, level 10 cannot.
        if (mLevel < Client.ClientRole.level)
            return true;
        return false;
    }

    /// <summary>
    /// 下一个等级
    /// </summary>
    /// <returns></returns>
    public int NextLevel()
    {
        return mLevel + 1;
    }
}
////////////////////////class MasterData///////////////////////////
public class MasterDataMgr
{
    /// <summary>
    /// Untyped list; entries are read back with as, so anything other than a MasterData reads back
    /// as null.
    /// </summary>
    private System.Collections.ArrayList masterDataList;
    private int mResonanceLevel = 0;
    private CContainer container = null;



    public MasterDataMgr()
    {
    }

    public void InitData()
    {
        // Bag used by GetEquipItem; it is null before InitData and after Clear.
        container = Client.Inventory.GetEquipBag();
        masterDataList = new System.Collections.ArrayList();
    }

    public void Clear()
    {
        masterDataList.Clear();
        container = null;
    }

    /// <summary>
    /// 得到对应位置的装备
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public CItem GetEquipItem(int index)
    {

        // Returns null when no bag is set or the index is at or past the bag's capacity.
        if (container != null && index < container.GetCapability())
            return container.LookItem(index);
        return null;
    }


    /// <summary>
    /// 获取共鸣等级
    /// </summary>
    public int ResonanceLevel
    {
        get
        {
            return mResonanceLevel;
        }
        set
        {
            mResonanceLevel = value;
        }
    }

    public void AddMasterItem(MasterData item)
    {
        // Contains keeps the same MasterData instance from being added twice.
        if (!masterDataList.Contains(item))
        {
            masterDataList.Add(item);
        }
    }

    public void ClearMasterItemAll()
    {
        masterDataList.Clear();
    }

    public MasterData getMasterItem(int index)
    {
        // An index at or past the count returns null.
        if (index < masterDataList.Count)
            return masterDataList[index] as MasterData;
        return null;
    }

    public int getEffectWithField(int index, int field)
    {
        WDBSheetLine line = CDataMgr.EquipMasterEffect.GetData(index);
        return line.GetData<int>(field);
    }

    public int getCostWithField(int index, int field)
    {
        // Reads the cost field by row number in the cost table.
        return CDataMgr.EquipMasterCost.GetDataByNumber<int>(index, field);
    }


    /// <summary>
    /// 获得部位ICON信息
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="field"></param>
    /// <returns></returns>
    public T getEquipIconInfo<T>(int pos, int field)
    {
        // Takes the first non-null icon row whose PartID equals pos.
        object iconInfo = null;
        for (int i = 0; i < CDataMgr.EquipMasterICON.GetRecordCount(); i++)
        {
            WDBSheetLine line = CDataMgr.EquipMasterICON.GetData(i);
            if (line != null)
            {
                if (pos == line.GetData<int>(WDB_MasterIconField.PartID))
                {
                    iconInfo = line.GetData(field);
                    break;
                }
            }
        }

        if (iconInfo != null)
        {
            // The stored field must be of type T, since the cast on an object unboxes or casts it
            // straight.
            return (T)iconInfo;
        }
        // No match gives an empty string for string and 0 for int.
        return createInstance<T>();
    }
 
    /// <summary>
    /// 添加共鸣额外属性
    /// </summary>
    /// <param name="level"></param>
    /// <param name="field"></param>
    /// <returns></returns>
    public T getExtraWithField<T>(int level, int field)
    {
        object data = null;
        for (int i = 0; i < CDataMgr.EquipMasterExtra.GetRecordCount(); i++)
        {
            WDBSheetLine line = CDataMgr.EquipMasterExtra.GetData(i);
            if (line != null)
            {
                // Rows are keyed by ResonanceLevel; the first match wins.
                if (level == line.GetData<int>(WDB_MasterExtraField.ResonanceLevel))
                {
                    data = line.GetData(field);
                    break;
                }
            }
        }

        if (data != null)
        {
            return (T)data;
        }
        return createInstance<T>();
    }

    /// <summary>
    /// 得到精通部件数据
    /// </summary>
    /// <param name="level"></param>
    /// <param name="field"></param>
    /// <returns></returns>
    private T getEffectData<T>(int level, int pos, int field)
    {

        object mdata = null;
        for (int i = 0; i < CDataMgr.EquipMasterEffect.GetRecordCount(); i++)
        {
            WDBSheetLine line = CDataMgr.EquipMasterEffect.GetData(i);
            if (line != null)
            {
                // A row matches only when both its PartLv and its PartID equal the arguments.
                if (level == line.GetData<int>(WDB_MasterEffectField.PartLv) && pos == line.GetData<int>(WDB_MasterEffectField.PartID))
                {
                    mdata = line.GetData(field);
                    break;
                }
            }
        }

        if (mdata != null)
        {
            return (T)mdata;
        }
        return createInstance<T>();
    }

    /// <summary>
    /// string has no parameterless constructor, so Activator.CreateInstance would throw for it;
    /// string gets an empty string and value types get their zero value.
    /// </summary>
    public T createInstance<T>()
    {
        if (typeof(T) == typeof(string))
            return (T)(object)string.Empty;
        return Activator.CreateInstance<T>();
    }


    /// <summary>
    /// 获得部件属性以万分为基础
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public string[] getEffect(int level, int pos)
    {
        // Two lines of text; each stays null when its number is -1, and both stay null for a
        // negative level.
        string[] ss = new string[2];
        if (level >= 0)
        {
            int num0 = getEffectData<int>(level, pos, WDB_MasterEffectField.Num0);

            // A level and part with no row give 0 here, not -1, so the first line is still built.
            if (num0 != -1)
            {
                string effectDesc = CDataMgr.MBuffers.GetData<string>(getEffectData<int>(level, pos, WDB_MasterEffectField.Effect0), 1);
                // The effect id reads the description from column 1 of MBuffers; it becomes
                // "[fff8e7]desc[-] [03cf0b]+25[-]" for a Num0 of 25.
                ss[0] = string.Format("[fff8e7]{0}[-]", effectDesc) + string.Format(" [03cf0b]+{0}[-]", num0.ToString());
            }

            int num1 = getEffectData<int>(level, pos, WDB_MasterEffectField.Num1);
            if (num1 != -1)
            {
                ss[1] = string.Format("[fff8e7]{0}[-]", CDataMgr.MBuffers.GetData<string>(getEffectData<int>(level, pos, WDB_MasterEffectField.Effect1), 1)) + string.Format(" [03cf0b]+{0}[-]", num1.ToString());
            }
        }

        return ss;
    }

    public string getNextMoney(int level,int curMoney)
    {
        bool enough = true;
        // The amount comes from the cost row for level and is checked against the role's money
        // whatever the row's money type.
        int nextMoney = getCostWithField(level, WDB_MasterCostField.Num);
        if (nextMoney > Client.ClientRole.money)
            enough = false;
        if (enough)
            return nextMoney.ToString();
        // When the role cannot afford it, the amount is wrapped in a colour tag.
        return string.Format("[ff0000]{0}[-]", nextMoney.ToString());
    }

    /// <summary>
    /// 判断下一级是否够钱
    /// </summary>
    /// <param name="nextLevel"></param>
    /// <returns></returns>
    public bool isEnoughMoney(int nextLevel)
    {
        // The cost row for nextLevel gives both the amount and the currency: a cost of 500 coin
        // with 400 money returns false.
        int money = getCostWithField(nextLevel, WDB_MasterCostField.Num);//钱的数目
        MoneyType type = (MoneyType)getCostWithField(nextLevel, WDB_MasterCostField.MoneyType);
        switch (type)
        {
            case MoneyType.MONEY_TYPE_COIN:
                if (money > Client.ClientRole.money)
                {
                    return false;
                }
                break;
            case MoneyType.MONEY_TYPE_BLUE_DIAMOND:
                if (money > Client.BlueDiamond)
                {
                    return false;
                }
                break;
            case MoneyType.MONEY_TYPE_RED_DIAMOND:
                if (money > Client.RedDiamond)
                {
                    return false;
                }
                break;

        }
        // Money types not listed in the switch count as affordable.
        return true;
    }
    
    public int GetRecordCount()
    {
        return masterDataList.Count;
    }

    public WDBSheetLine getExtraLine(int index)
    {
        return CDataMgr.EquipMasterExtra.GetData(index);
    }
}
