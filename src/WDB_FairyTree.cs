
/// <summary>
/// 仙葫系统,47
/// 手动
/// </summary>
public static class WDB_FairyTree
{
    public static readonly int ID;
    public static readonly int Name;
    public static readonly int Desc;
    public static readonly int Unlock;

	/// <summary>
	/// Looks up four column indices of CDataMgr.FairyTree once, on first use of the class, with no
	/// null check on the table.
	/// </summary>
	static WDB_FairyTree()
	{
		var db = CDataMgr.FairyTree;
		
        db.GetFieldByName("ID", out ID);
        db.GetFieldByName("Name", out Name);
        db.GetFieldByName("Desc", out Desc);
        db.GetFieldByName("Unlock", out Unlock);
	}
}
