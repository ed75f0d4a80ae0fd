/// <summary>
/// Static class holding the ID and Lv column indices of CDataMgr.GodPowerCell; both are left at 0
/// when that table is null.
/// </summary>
public static class WDB_GodPowerCell
{
    public static readonly int ID;
    public static readonly int Lv;

    static WDB_GodPowerCell()
    {
        WDBData data = CDataMgr.GodPowerCell;
        if (data == null)
            return;
        data.GetFieldByName("ID", out ID);
        data.GetFieldByName("Lv", out Lv);
    }
}
