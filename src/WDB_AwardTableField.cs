/// <summary>
/// 累积系统奖励表字段
/// </summary>
public class WDB_AwardTableField
{
    /// <summary>
    /// Indices of the columns of CDataMgr.DB_Award, resolved once when the class is first used; all
    /// nine are 0 when that table is null.
    /// </summary>
    public static readonly int Id;
    public static readonly int Name;
    public static readonly int Type;
    public static readonly int Sort;
    public static readonly int Show;
    public static readonly int ShowLv;
    public static readonly int MinRewardType;
    public static readonly int RewardIcon;
    public static readonly int EffectId;

    static WDB_AwardTableField()
    {
        WDBData db = CDataMgr.DB_Award;
        if (db != null)
        {
            // The column "ID" goes into the field Id, so the C# name and the column differ in
            // case.
            db.GetFieldByName("ID", out Id);
            db.GetFieldByName("Name", out Name);
            db.GetFieldByName("Type", out Type);
            db.GetFieldByName("Sort", out Sort);
            db.GetFieldByName("Show", out Show);
            db.GetFieldByName("ShowLv", out ShowLv);
            db.GetFieldByName("MinRewardType", out MinRewardType);
            db.GetFieldByName("RewardIcon", out RewardIcon);
            db.GetFieldByName("EffectId", out EffectId);
        }
    }
}
