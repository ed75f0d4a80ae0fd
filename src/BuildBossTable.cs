/// <summary>
/// 妖魔来袭系统
/// </summary>
public class BuildBossTable
{
    /// <summary>
    /// Each field holds the position of a column in CDataMgr.BuildBoss, not a value; the static
    /// constructor resolves it by name once, and callers pass it to a row's GetData to read that
    /// column.
    /// </summary>
    public static readonly int ID;
    public static readonly int Name;
    public static readonly int SceneId;
    public static readonly int Sword;
    public static readonly int BossID;
    public static readonly int CostType;
    public static readonly int Cost;
    public static readonly int Times;
    public static readonly int FightTime;
    public static readonly int Interval;
    public static readonly int ItemId;
    public static readonly int ItemNum;
    public static readonly int BattleItem0;
    public static readonly int BattleNum0;
    public static readonly int BattleItem1;
    public static readonly int BattleNum1;

    /// <summary>
    /// C# runs this once, before the first access to any field of the class; if CDataMgr.BuildBoss
    /// is null at that moment nothing is looked up and every index keeps the int default 0.
    /// </summary>
    static BuildBossTable()
	{
		WDBData db = CDataMgr.BuildBoss;
        if (db != null)
        {
            db.GetFieldByName("ID", out ID);
            db.GetFieldByName("Name", out Name);
            // The lookup uses the column name "SenceId", so renaming the C# field SceneId leaves
            // this string unchanged.
            db.GetFieldByName("SenceId", out SceneId);
            db.GetFieldByName("Sword", out Sword);
            db.GetFieldByName("BossID", out BossID);
            db.GetFieldByName("CostType", out CostType);
            db.GetFieldByName("Cost", out Cost);
            db.GetFieldByName("Times", out Times);
            db.GetFieldByName("FightTime", out FightTime);
            db.GetFieldByName("Interval", out Interval);
            db.GetFieldByName("ItemId", out ItemId);
            db.GetFieldByName("ItemNum", out ItemNum);
            db.GetFieldByName("BattleItem0", out BattleItem0);
            db.GetFieldByName("BattleNum0", out BattleNum0);
            db.GetFieldByName("BattleItem1", out BattleItem1);
            db.GetFieldByName("BattleNum1", out BattleNum1);
        }
	}
}
