/// <summary>
/// Resolves the Desc, Lv, Item, Num and ID column indices of CDataMgr.GrowUp in the static
/// constructor. These are the same five column names that WDB_BattleReward reads from its own
/// table.
/// </summary>
public class WDB_GrowUpField{

    public static readonly int Desc; 
    public static readonly int Lv; 
    public static readonly int Item; 
    public static readonly int Num;
    public static readonly int ID;

    public WDB_GrowUpField() {

    }
    static WDB_GrowUpField() {
        WDBData data = CDataMgr.GrowUp;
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
