
/// <summary>
/// 仙葫属性/进阶,49
/// 手动
/// </summary>
public static class WDB_FairyTreePro
{
    public static readonly int ID;
    public static readonly int Name;
    public static readonly int Weigh;
    public static readonly int Zoom;

    /// <summary>
    /// Runs once before the first field access and resolves the four column indices of
    /// CDataMgr.FairyTreePro by name, with no null test.
    /// </summary>
    static WDB_FairyTreePro()
	{
		var db = CDataMgr.FairyTreePro;
		
        db.GetFieldByName("ID", out ID);
        db.GetFieldByName("Name", out Name);
        db.GetFieldByName("Weigh", out Weigh);
        db.GetFieldByName("Zoom", out Zoom);
	}
}
