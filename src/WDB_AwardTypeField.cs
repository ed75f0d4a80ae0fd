/// <summary>
/// 累积系统奖励类型表字段
/// </summary>
public class WDB_AwardTypeField
{
    public static readonly int Type;
    public static readonly int Name;
    public static readonly int Show;
    public static readonly int ShowLv;

    /// <summary>
    /// Looks up the four column indices of CDataMgr.DB_AwardType on first use of the class, leaving
    /// them 0 if the table is null.
    /// </summary>
    static WDB_AwardTypeField()
    {
        WDBData db = CDataMgr.DB_AwardType;
        if (db != null)
        {
            db.GetFieldByName("Type", out Type);
            db.GetFieldByName("Name", out Name);
            db.GetFieldByName("Show", out Show);
            db.GetFieldByName("ShowLv", out ShowLv);
        }
    }
}
