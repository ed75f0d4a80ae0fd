/// <summary>
/// 战场系统表字段
/// </summary>
public class WDB_BattleField
{
    /// <summary>
    /// Column indices into CDataMgr.Battle; Id, Name and BossName read columns whose names differ
    /// from the fields.
    /// </summary>
    public static readonly int Id;
    public static readonly int Name;
    public static readonly int UnLockLevel;
    public static readonly int MapPath;
    public static readonly int Type;
    public static readonly int NeedCombat;
    public static readonly int BossId;
    public static readonly int Coordinates;
    public static readonly int Direction;
    public static readonly int Scaling;
    public static readonly int BossName;

    // 字段索引初始化
    static WDB_BattleField()
	{
        WDBData db = CDataMgr.Battle;
        if (db != null)
        {
            // Id and Name take the "BattleID" and "BattleName" columns, while the column literally
            // named "Name" goes to BossName below, so the field Name is not the "Name" column.
            db.GetFieldByName("BattleID", out Id);
            db.GetFieldByName("BattleName", out Name);
            db.GetFieldByName("UnLockLevel", out UnLockLevel);
            db.GetFieldByName("MapPath", out MapPath);
            db.GetFieldByName("Type", out Type);
            db.GetFieldByName("NeedCombat", out NeedCombat);
            db.GetFieldByName("BossId", out BossId);
            db.GetFieldByName("Coordinates", out Coordinates);
            db.GetFieldByName("Direction", out Direction);
            db.GetFieldByName("Scaling", out Scaling);
            db.GetFieldByName("Name", out BossName);
        }
    }
}
