/// <summary>
/// Reads the push-tower award table's eight column handles from CDataMgr.PushTowerAward once, at
/// first use of the class, keeping 0 for each if the table is null then. The win columns are fixed
/// single fields, WinType_1, Win_1_1 and Win_1_2, looked up by their exact names.
/// </summary>
public class WDB_PushTowerAward
{
    public static readonly int ID;
    public static readonly int Level;
    public static readonly int WinType_1;
    public static readonly int Win_1_1;
    public static readonly int Win_1_2;
    public static readonly int FreeCardID;
    public static readonly int CostType;
    public static readonly int Num;


    static WDB_PushTowerAward()
	{
		WDBData data = CDataMgr.PushTowerAward;
		if( data != null )
        {
            data.GetFieldByName("ID", out ID);
            data.GetFieldByName("Level", out Level);
            data.GetFieldByName("WinType_1", out WinType_1);
            data.GetFieldByName("Win_1_1", out Win_1_1);
            data.GetFieldByName("Win_1_2", out Win_1_2);
            data.GetFieldByName("FreeCardID", out FreeCardID);
            data.GetFieldByName("CostType", out CostType);
            data.GetFieldByName("Num", out Num);
        }
    }
}
