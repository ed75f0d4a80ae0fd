
/// <summary>
/// 转职伴侣,45
/// 手动
/// </summary>
public static class WDB_FairyFollow
{
    /// <summary>
    /// Column indices into CDataMgr.FairyFollow, assigned once by the static constructor before the
    /// first use of the class.
    /// </summary>
    public static readonly int Id;
	public static readonly int Name;
	public static readonly int Color;
	public static readonly int Alpha;
	public static readonly int Effect;
    public static readonly int Stand;
    public static readonly int Run;
    public static readonly int Action;
    public static readonly int Add_Speed;
    public static readonly int Speed;
    public static readonly int Dis_X;
    public static readonly int Dis_Y;
    public static readonly int Min_Time;
    public static readonly int Max_Time;
    public static readonly int Prefab;

	static WDB_FairyFollow()
	{
        // No null test guards db here, unlike the other tables, so CDataMgr.FairyFollow should be
        // loaded before any field of this class is first read.
        var db = CDataMgr.FairyFollow;

        // Column names match the field names exactly, including "Id" in mixed case.
        db.GetFieldByName("Id", out Id);
        db.GetFieldByName("Name", out Name);
        db.GetFieldByName("Color", out Color);
        db.GetFieldByName("Alpha", out Alpha);
        db.GetFieldByName("Effect", out Effect);
        db.GetFieldByName("Stand", out Stand);
        db.GetFieldByName("Run", out Run);
        db.GetFieldByName("Action", out Action);
        db.GetFieldByName("Add_Speed", out Add_Speed);
        db.GetFieldByName("Speed", out Speed);
        db.GetFieldByName("Dis_X", out Dis_X);
        db.GetFieldByName("Dis_Y", out Dis_Y);
        db.GetFieldByName("Min_Time", out Min_Time);
        db.GetFieldByName("Max_Time", out Max_Time);
        db.GetFieldByName("Prefab", out Prefab);
	}
}
