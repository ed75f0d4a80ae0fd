/// <summary>
/// 天使系统
/// </summary>
public class CAngelTableField
{
    public static readonly int ID;
    public static readonly int Name;
    public static readonly int ActiveImage;
    public static readonly int UnActiveImage;
    public static readonly int Money;

    /// <summary>
    /// Runs once before the first use of the class and looks up the five column indices of
    /// CDataMgr.Angel by name; if that table is null they all stay 0.
    /// </summary>
    static CAngelTableField()
	{
		WDBData db = CDataMgr.Angel;
        if (db != null)
        {
            db.GetFieldByName("ID", out ID);
            db.GetFieldByName("Name", out Name);
            db.GetFieldByName("ActiveImage", out ActiveImage);
            db.GetFieldByName("UnActiveImage", out UnActiveImage);
            db.GetFieldByName("Money", out Money);
        }
	}
}
