

/// <summary>
/// Caches the values GetFieldByName returns for the stamina award table's columns in static fields,
/// set once on first use and left at zero if CDataMgr.StaminaAward is null.
/// </summary>
public class WDB_StaminaAward
{ //体力领取表
    public static readonly int ID;
    
    public static readonly int Desc;
    
    /// <summary>
    /// 开始时间
    /// </summary>
    public static readonly int StartTime;
    
    /// <summary>
    /// 结束时间
    /// </summary>
    public static readonly int EndTime;
    
    /// <summary>
    /// 物品类型
    /// </summary>
    public static readonly int ItemId;
    
    /// <summary>
    /// 物品数量
    /// </summary>
    public static readonly int Num;
    static WDB_StaminaAward()
    {
        var wdb = CDataMgr.StaminaAward;
        if (wdb != null)
        {
            wdb.GetFieldByName("ID", out ID);
            wdb.GetFieldByName("Desc", out Desc);
            // The table's Hour0, Hour1 and Type columns are stored under the names StartTime,
            // EndTime and ItemId.
            wdb.GetFieldByName("Hour0", out StartTime);
            wdb.GetFieldByName("Hour1", out EndTime);
            wdb.GetFieldByName("Type", out ItemId);
            wdb.GetFieldByName("Num", out Num);
        }
    }
}
