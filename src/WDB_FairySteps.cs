
/// <summary>
/// 转职阶数,46
/// 手动
/// </summary>
public static class WDB_FairySteps
{
    public static readonly int ID;
    public static readonly int FairyId;
    public static readonly int Steps;
    public static readonly int Quality;
    public static readonly int ItemId;
    public static readonly int ItemNum;
    public static readonly int SkillId;
    public static readonly int Desc;
	/// <summary>
	/// Must stay above Effects, since static initializers run in text order and Effects is sized
	/// from it, here 3 rows by 2.
	/// </summary>
	public static readonly int MAX_EFFECTS = 3;
    public static readonly int[,] Effects = new int[MAX_EFFECTS, 2];

    static WDB_FairySteps()
	{
		var db = CDataMgr.FairySteps;
		
        db.GetFieldByName("ID", out ID);
        db.GetFieldByName("FairyId", out FairyId);
        db.GetFieldByName("Steps", out Steps);
        db.GetFieldByName("Quality", out Quality);
        db.GetFieldByName("ItemId", out ItemId);
        db.GetFieldByName("ItemNum", out ItemNum);
        db.GetFieldByName("SkillId", out SkillId);
        db.GetFieldByName("Desc", out Desc);
        // Column suffixes start at 0, so the last row, i = 2, reads "Effect_2" and "Num_2"; db is
        // used with no null test, so the table must exist at first use.
        for (int i = 0; i < MAX_EFFECTS; i++)
        {
            db.GetFieldByName("Effect_"+ i, out Effects[i,0]);
            db.GetFieldByName("Num_"+ i, out Effects[i,1]);
        }
	}
}
