

/// <summary>
/// Caches, in static fields set once by the static constructor, the values GetFieldByName returns
/// for the SoulShow table's columns, from ID through Image_Scale.
/// </summary>
public class WDB_SoulShow
{
    public static readonly int ID;
    public static readonly int ItemId;
    public static readonly int _Desc;
    
    /// <summary>
    /// 卡ID
    /// </summary>
    public static readonly int CardID;
    
    public static readonly int Icon;
    public static readonly int Image_Scale;
    static WDB_SoulShow()
    {
        var wdb = CDataMgr.SoulShow;
        // A missing table leaves every field at zero.
        if (wdb != null)
        {
            wdb.GetFieldByName("ID", out ID);
            wdb.GetFieldByName("ItemId", out ItemId);
            wdb.GetFieldByName("_Desc", out _Desc);
            wdb.GetFieldByName("CardID", out CardID);
            wdb.GetFieldByName("Icon", out Icon);
            wdb.GetFieldByName("Image_Scale", out Image_Scale);
        }
    }
}
