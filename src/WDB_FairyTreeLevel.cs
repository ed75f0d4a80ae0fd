

/// <summary>
/// 仙葫等级,48
/// 手动
/// </summary>
public static class WDB_FairyTreeLevel
{
    public static readonly int ID;
    public static readonly int TreeId;
    public static readonly int NextId;
    public static readonly int Name;
    public static readonly int Steps;
    public static readonly int Level;
    public static readonly int Renown;
    public static readonly int Money;
    public static readonly int Exp;
    public static readonly int Exp_Level;
    /// <summary>
    /// Must come before Effects: initializers run top to bottom, so Effects is created as 7 rows of
    /// two indices.
    /// </summary>
    public static readonly int MAX_EFFECTS = 7;
    public static readonly int[,] Effects = new int[MAX_EFFECTS, 2];

    static WDB_FairyTreeLevel()
	{
		// The table reference is used without a null check, so CDataMgr.FairyTreeLevel must be
		// loaded before the class is first used.
		var db = CDataMgr.FairyTreeLevel;
		
        db.GetFieldByName("ID", out ID);
        db.GetFieldByName("TreeId", out TreeId);
        db.GetFieldByName("NextId", out NextId);
        db.GetFieldByName("Name", out Name);
        db.GetFieldByName("Steps", out Steps);
        db.GetFieldByName("Level", out Level);
        db.GetFieldByName("Renown", out Renown);
        db.GetFieldByName("Money", out Money);
        db.GetFieldByName("Exp", out Exp);
        db.GetFieldByName("Exp_Level", out Exp_Level);
        // With seven slots the loop reads "Effect_0"/"Num_0" through "Effect_6"/"Num_6", storing
        // the effect column index in Effects[i,0] and the number column index in Effects[i,1].
        for (int i = 0; i < MAX_EFFECTS; i++)
        {
            db.GetFieldByName("Effect_"+ i, out Effects[i,0]);
            db.GetFieldByName("Num_"+ i, out Effects[i,1]);
        }
	}
}
