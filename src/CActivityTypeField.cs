/// <summary>
/// 活动类型表
/// </summary>
public class CActivityTypeField
{
    /// <summary>
    /// Column indices into CDataMgr.ActivityType, assigned once in the static constructor and left
    /// at 0 if that table is null.
    /// </summary>
    public static readonly int ID;
    public static readonly int Name;
    public static readonly int TypeID;
    public static readonly int Show;

    static CActivityTypeField()
	{
		WDBData db = CDataMgr.ActivityType;
        if (db != null)
        {
            db.GetFieldByName("ID", out ID);
            db.GetFieldByName("Name", out Name);
            // The field TypeID takes the index of the column named "Type", so code reading that
            // column must use TypeID.
            db.GetFieldByName("Type", out TypeID);
            db.GetFieldByName("Show", out Show);
        }
	}
}
/// <summary>
/// Holds column indices for CDataMgr.ActivityNpc in the same way, resolved by name once on first
/// access to any of its fields.
/// </summary>
public class WDB_ActivityNpcField  
{
    public static readonly int Id;
    public static readonly int Name;
    public static readonly int Level;
    public static readonly int Unlock;
    public static readonly int Type;
    public static readonly int Dialog;
    public static readonly int LockCtrl;
    public static readonly int Image_1;
    public static readonly int Image_2;
    public static readonly int Image_3;
    public static readonly int MapID;
    public static readonly int Pos_X;
    public static readonly int Pos_Y;
    public static readonly int Aim_1;
    public static readonly int Aim_2;
    public static readonly int Aim_3;
    public static readonly int Walk_X;
    public static readonly int Walk_Y;
    public static readonly int Scale;
    public static readonly int Number;
    public static readonly int SceneId;
    public static readonly int Height;

    /// <summary>
    /// A null ActivityNpc table skips every lookup and leaves all 22 indices at 0.
    /// </summary>
    static WDB_ActivityNpcField()
    {
        WDBData db = CDataMgr.ActivityNpc;
        if (db != null)
        {
            // The column is "ID" in upper case, stored in the mixed-case field Id.
            db.GetFieldByName("ID", out Id);
            db.GetFieldByName("Name", out Name);
            db.GetFieldByName("Level", out Level);
            db.GetFieldByName("Unlock", out Unlock);
            db.GetFieldByName("Type", out Type);
            db.GetFieldByName("Dialog", out Dialog);
            db.GetFieldByName("Image_1", out Image_1);
            db.GetFieldByName("LockCtrl", out LockCtrl);
            db.GetFieldByName("Image_2", out Image_2);
            db.GetFieldByName("Image_3", out Image_3);
            db.GetFieldByName("MapID", out MapID);
            db.GetFieldByName("Pos_X", out Pos_X);
            db.GetFieldByName("Pos_Y", out Pos_Y);
            db.GetFieldByName("Aim_1", out Aim_1);
            db.GetFieldByName("Aim_2", out Aim_2);
            db.GetFieldByName("Aim_3", out Aim_3);
            db.GetFieldByName("Walk_X", out Walk_X);
            db.GetFieldByName("Walk_Y", out Walk_Y);
            db.GetFieldByName("Scale", out Scale);
            db.GetFieldByName("Number", out Number);
            db.GetFieldByName("SceneId", out SceneId);
            db.GetFieldByName("Height", out Height);
        }
    }
}
