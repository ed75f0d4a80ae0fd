/// <summary>
/// 闯关系统表字段
/// </summary>
public class WDB_Barier
{
    /// <summary>
    /// Column indices into CDataMgr.Barier; each starts at 0 and is set by the static constructor
    /// only when that table is loaded.
    /// </summary>
    public static readonly int ID;
    public static readonly int SceneID;
    public static readonly int SceneName;
    public static readonly int Dec;
    public static readonly int ParentNum;
    public static readonly int Godsweapon;
    public static readonly int Xsitz;
    public static readonly int Ysitz;
    public static readonly int Head_img;
    // 字段索引初始化
    static WDB_Barier()
	{
        
        WDBData db = CDataMgr.Barier;
        if (db != null)
        {
            db.GetFieldByName("ID", out ID);
            db.GetFieldByName("SceneID", out SceneID);
            db.GetFieldByName("SceneName", out SceneName);
            db.GetFieldByName("Dec", out Dec);
            db.GetFieldByName("ParentNum", out ParentNum);
            db.GetFieldByName("Godsweapon", out Godsweapon);
            db.GetFieldByName("Xsitz", out Xsitz);
            db.GetFieldByName("Ysitz", out Ysitz);
            db.GetFieldByName("Ysitz", out Ysitz);
            db.GetFieldByName("Head_img", out Head_img);
        }
	}
}
