/// <summary>
/// Resolves the ID, MinNum, MaxNum, Quality, Quality1 and Percent column indices of
/// CDataMgr.GodNumen when the static constructor first runs. If the table is null, all six stay 0.
/// </summary>
public class WDB_GodNumen
{
    public static readonly int ID;
    public static readonly int MinNum;
    public static readonly int MaxNum;
    public static readonly int Quality;
    public static readonly int Quality1;
    public static readonly int Percent;

    public WDB_GodNumen() { }

    static WDB_GodNumen()
    {
        WDBData data = CDataMgr.GodNumen;
        if (data != null)
        {
            data.GetFieldByName("ID", out ID);
            data.GetFieldByName("MinNum", out MinNum);
            data.GetFieldByName("MaxNum", out MaxNum);
            data.GetFieldByName("Quality", out Quality);
            data.GetFieldByName("Quality1", out Quality1);
            data.GetFieldByName("Percent", out Percent);
        }
    }
}
