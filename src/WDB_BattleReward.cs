/// <summary>
/// Resolves the column indices of the CDataMgr.BattleReward table in the static constructor, so
/// callers can read a record's Desc, Lv, Item, Num and ID cells by index. If the table is null,
/// every index stays 0.
/// </summary>
public class WDB_BattleReward
{

    public static readonly int Desc;
    public static readonly int Lv;
    public static readonly int Item;
    public static readonly int Num;
    public static readonly int ID;

    public WDB_BattleReward()
    {

    }
    static WDB_BattleReward()
    {
        WDBData data = CDataMgr.BattleReward;
        if (data != null)
        {
            data.GetFieldByName("Desc", out Desc);
            data.GetFieldByName("Lv", out Lv);
            data.GetFieldByName("Item", out Item);
            data.GetFieldByName("Num", out Num);
            data.GetFieldByName("ID", out ID);
        }
    }
}
