/// <summary>
/// Holds the ring change table's ID and Change column indices, looked up once and left at 0 if the
/// table is null.
/// </summary>
public class WDB_Ring_Change
{
    /// <summary>
    /// ID
    /// </summary>
    public static readonly int ID = 0;
    /// <summary>
    /// 星级概率
    /// </summary>
    public static readonly int Change = 0;
    

	

	static WDB_Ring_Change()
    {
        WDBData r = CDataMgr.Ring_Change;
        if (null != r)
        {
            r.GetFieldByName("ID", out ID);
			r.GetFieldByName("Change", out Change);
        }
    }

}
