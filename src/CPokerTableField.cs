
/// <summary>
/// Maps the poker table's fifteen columns to static readonly int handles, once, when any member of
/// the class is first touched; the class has no access modifier, so it is internal to its assembly.
/// Each field is filled from the column string of the same name, and if CDataMgr.Poker is still
/// null at that moment every field keeps 0 for the rest of the run, because a static constructor
/// never runs again.
/// </summary>
class CPokerTableField
{
    public static readonly int PokerType;
    public static readonly int PokerLv;
    public static readonly int PokerId;
    public static readonly int Name;
    public static readonly int Effect;
    public static readonly int num;
    public static readonly int PokerUpId;
    public static readonly int UpCostNum;
    public static readonly int PokerFrame;
    public static readonly int PokerSmallFlower;
    public static readonly int PokerBigFlower;
    public static readonly int PokerNumber;
    public static readonly int PokerSuperiorId;
    public static readonly int PokerMaxRare;
    public static readonly int PokerNowRare;

    static CPokerTableField()
    {
        // Read once here; loading the table later does not refresh these handles.
        WDBData data = CDataMgr.Poker;
        if (data != null)
        {
            data.GetFieldByName("PokerType", out PokerType);
            data.GetFieldByName("PokerLv", out PokerLv);
            data.GetFieldByName("PokerId", out PokerId);
            data.GetFieldByName("Name", out Name);
            data.GetFieldByName("Effect", out Effect);
            data.GetFieldByName("num", out num);
            data.GetFieldByName("PokerUpId", out PokerUpId);
            data.GetFieldByName("UpCostNum", out UpCostNum);
            data.GetFieldByName("PokerFrame", out PokerFrame);
            data.GetFieldByName("PokerSmallFlower", out PokerSmallFlower);
            data.GetFieldByName("PokerBigFlower", out PokerBigFlower);
            data.GetFieldByName("PokerNumber", out PokerNumber);
            data.GetFieldByName("PokerSuperiorId", out PokerSuperiorId);
            data.GetFieldByName("PokerMaxRare", out PokerMaxRare);
            data.GetFieldByName("PokerNowRare", out PokerNowRare);
        }
    }
}
