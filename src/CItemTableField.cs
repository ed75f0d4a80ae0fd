/// <summary>
/// Maps column names of four CDataMgr tables (Item, ItemCombineType, ItemCombine and ItemGain) to
/// integer indices, one holder class per table. Each class fills its static readonly fields in a
/// static constructor by asking the table's GetFieldByName for each name. The runtime runs that
/// constructor once, before the class is first used, so the table must already be loaded at that
/// moment. If the CDataMgr property is null, the constructor returns early and every index stays 0;
/// being readonly, the indices cannot be filled in later.
/// </summary>
public class CItemTableField
{
    /// <summary>
    /// Most indices come from a column of the same name, but ItemID, ItemName and ItemDesc read the
    /// columns ID, Name and Desc, and IsResolved reads IsResolve.
    /// </summary>
    public static readonly int ItemID;
    public static readonly int ItemName;
    public static readonly int ItemDesc;
    public static readonly int Quality;
    public static readonly int StackSum;
    public static readonly int CountLimit;
    public static readonly int DayLife;
    public static readonly int IsSold;
    public static readonly int IsAffirmSold;
    public static readonly int IsDesert;
    public static readonly int DropType;
    public static readonly int UsableField;
    public static readonly int UseLevel;
    public static readonly int UseProfession;
    public static readonly int UseCD;
    public static readonly int CostType;
    public static readonly int Expend;
    public static readonly int Expend_1;
    public static readonly int Expend_2;
    public static readonly int Expend_3;
    public static readonly int Price;
    public static readonly int Price_1;
    public static readonly int Icon;
    public static readonly int Function;
    public static readonly int Para1;
    public static readonly int Para2;
    public static readonly int Para3;
    public static readonly int Para4;
    public static readonly int IsResolved;
    public static readonly int MercenaryUseLevel;
    public static readonly int Gain;
    public static readonly int Sell;
    static CItemTableField()
    {
        WDBData data = CDataMgr.Item;
        if (data == null)
            return;

        data.GetFieldByName("ID", out ItemID);
        data.GetFieldByName("Name", out ItemName);
        data.GetFieldByName("Desc", out ItemDesc);
        data.GetFieldByName("Quality", out Quality);
        data.GetFieldByName("StackSum", out StackSum);
        data.GetFieldByName("CountLimit", out CountLimit);
        data.GetFieldByName("DayLife", out DayLife);
        data.GetFieldByName("IsSold", out IsSold);
        data.GetFieldByName("IsAffirmSold", out IsAffirmSold);
        data.GetFieldByName("IsDesert", out IsDesert);
        data.GetFieldByName("DropType", out DropType);
        data.GetFieldByName("UsableField", out UsableField);
        data.GetFieldByName("UseLevel", out UseLevel);
        data.GetFieldByName("UseProfession", out UseProfession);
        data.GetFieldByName("UseCD", out UseCD);
        data.GetFieldByName("CostType", out CostType);
        data.GetFieldByName("Expend", out Expend);
        data.GetFieldByName("Expend_1", out Expend_1);
        data.GetFieldByName("Expend_2", out Expend_2);
        data.GetFieldByName("Expend_3", out Expend_3);
        data.GetFieldByName("Price", out Price);
        data.GetFieldByName("Price_1", out Price_1);
        data.GetFieldByName("Icon", out Icon);
        data.GetFieldByName("Function", out Function);
        data.GetFieldByName("Para1", out Para1);
        data.GetFieldByName("Para2", out Para2);
        data.GetFieldByName("Para3", out Para3);
        data.GetFieldByName("Para4", out Para4);
        data.GetFieldByName("IsResolve", out IsResolved);
        // MercenaryUseLevel is taken from the column literally named UseLevel-1, so that exact
        // header must exist in the Item table data.
        data.GetFieldByName("UseLevel-1", out MercenaryUseLevel);
        data.GetFieldByName("Gain", out Gain);
        data.GetFieldByName("Sell",out Sell);
    }
}

/// <summary>
/// Index holder for the ItemCombineType table: id, name, type and its explanation, icon, and the
/// LevelMin and LevelMax bounds.
/// </summary>
public class CItemCombineTypeField
{
    public static readonly int ID;
    public static readonly int Name;
    public static readonly int Type;
    public static readonly int TypeExplain;
    public static readonly int Icon;
    public static readonly int LevelMin;
    public static readonly int LevelMax;
    /// <summary>
    /// Same rule as the other holders: if CDataMgr.ItemCombineType is null on first use, all seven
    /// indices remain 0.
    /// </summary>
    static CItemCombineTypeField()
    {
        WDBData data = CDataMgr.ItemCombineType;
        if (data == null)
            return;

        data.GetFieldByName("ID", out ID);
        data.GetFieldByName("Name", out Name);
        data.GetFieldByName("Type", out Type);
        data.GetFieldByName("TypeExplain", out TypeExplain);
        data.GetFieldByName("Icon", out Icon);
        data.GetFieldByName("LevelMin", out LevelMin);
        data.GetFieldByName("LevelMax", out LevelMax);
    }
}

/// <summary>
/// Index holder for the ItemCombine table, covering the up and down item ids, the count, the money
/// type and amount, and the up and down description columns.
/// </summary>
public class CItemCombineTableField
{
    public static readonly int ID;
    public static readonly int Type;
    public static readonly int UpItemId;
    public static readonly int DownItemId;
    public static readonly int Num;
    public static readonly int MoneyType;
    public static readonly int MoneyNum;
    public static readonly int UpDesc;
    public static readonly int DownDesc;
    static CItemCombineTableField()
    {
        WDBData data = CDataMgr.ItemCombine;
        if (data == null)
            return;

        data.GetFieldByName("ID", out ID);
        data.GetFieldByName("Type", out Type);
        data.GetFieldByName("UpItemId", out UpItemId);
        data.GetFieldByName("DownItemId", out DownItemId);
        data.GetFieldByName("Num", out Num);
        data.GetFieldByName("MoneyType", out MoneyType);
        data.GetFieldByName("Type", out Type);
        data.GetFieldByName("MoneyNum", out MoneyNum);
        data.GetFieldByName("UpDesc", out UpDesc);
        data.GetFieldByName("DownDesc", out DownDesc);
    }
}

/// <summary>
/// Declared static, unlike the other holders here, so it cannot be instantiated. It covers the
/// ItemGain table's description, type, method name, scene, level and the two quest id columns.
/// </summary>
public static class WDB_ItemGain
{
    public static readonly int ID;
    public static readonly int Desc;
    public static readonly int Type;
    public static readonly int MethodName;
    public static readonly int Scene;
    public static readonly int Lv;
    public static readonly int QuestId;
    public static readonly int EveryDayQuestId;
    static WDB_ItemGain()
    {
        WDBData data = CDataMgr.ItemGain;
        if (data == null)
            return;

        data.GetFieldByName("ID", out ID);
        data.GetFieldByName("Desc", out Desc);
        data.GetFieldByName("Type", out Type);
        data.GetFieldByName("MethodName", out MethodName);
        data.GetFieldByName("Scene", out Scene);
        data.GetFieldByName("Lv", out Lv);
        data.GetFieldByName("QuestId", out QuestId);
        data.GetFieldByName("EveryDayQuestId", out EveryDayQuestId);
    }
}
