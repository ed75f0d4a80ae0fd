
/// <summary>
/// Declares two holders of column positions, one for the transfer activation table and one for the
/// new transfer table. Each is filled from its own CDataMgr table by a static constructor that runs
/// on first use. Both look up the column named Id to fill the field ID.
/// </summary>
public class WDB_TransferActivate
{
    public static readonly int ID;
    public static readonly int Activate;
    public static readonly int Need_level;
    public static readonly int Need_vip;
    public static readonly int Need_item;
    public static readonly int Num;

    static WDB_TransferActivate()
    {
        WDBData data = CDataMgr.TransferActivate;
        if (data != null)
        {
            data.GetFieldByName("Id", out ID);
            data.GetFieldByName("Activate", out Activate);
            data.GetFieldByName("Need_level", out Need_level);
            data.GetFieldByName("Need_vip", out Need_vip);
            data.GetFieldByName("Need_item", out Need_item);
            data.GetFieldByName("Num", out Num);
        }
    }
}

/// <summary>
/// Besides ID, only Job_1, Need_1 and Num_1 are looked up; with a null TransferNew table all four
/// stay 0.
/// </summary>
public class WDB_TransferNew
{
    public static readonly int ID;
    public static readonly int Job_1;
    public static readonly int Need_1;
    public static readonly int Num_1;

    static WDB_TransferNew()
    {
        WDBData data = CDataMgr.TransferNew;
        if (data != null)
        {
            data.GetFieldByName("Id", out ID);
            data.GetFieldByName("Job_1", out Job_1);
            data.GetFieldByName("Need_1", out Need_1);
            data.GetFieldByName("Num_1", out Num_1);
        }
    }
}
