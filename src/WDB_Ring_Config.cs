/// <summary>
/// Holds the ring config table's ID, ItemID and Lv column indices, looked up by name once on first
/// access; a null table leaves all three at 0.
/// </summary>
public class WDB_Ring_Config
{
    /// <summary>
    /// ID
    /// </summary>
    public static readonly int ID = 0;
    /// <summary>
    /// 物品ID
    /// </summary>
    public static readonly int ItemID = 0;
    /// <summary>
    /// 星级
    /// </summary>
    public static readonly int Lv = 0;
    

	

	static WDB_Ring_Config()
    {
        WDBData r = CDataMgr.Ring_config;
        if (null != r)
        {
            r.GetFieldByName("ID", out ID);
			r.GetFieldByName("ItemID", out ItemID);
			r.GetFieldByName("Lv", out Lv);
        }
    }

}
