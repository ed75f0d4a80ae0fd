
/// <summary>
/// Keeps, in static fields, the value GetFieldByName gives for each named column of
/// CDataMgr.StarSoul, so callers can refer to star soul columns without repeating the name strings.
/// </summary>
public class CStarSoul
{
    /// <summary>
    /// 占位，无意义
    /// </summary>
    public static readonly int ID;
    
    /// <summary>
    /// 名称
    /// </summary>
    public static readonly int Name;
    
    /// <summary>
    /// 星格Id
    /// </summary>
    public static readonly int SID;
    
    /// <summary>
    /// 图标
    /// </summary>
    public static readonly int Icon;
    
    /// <summary>
    /// 影响的装备部位id
    /// </summary>
    public static readonly int AttributeID_1;
    
    /// <summary>
    /// 增幅的属性id
    /// </summary>
    public static readonly int AttributeID_2;
    
    /// <summary>
    /// 属性等级
    /// </summary>
    public static readonly int AttributeLV;
    
    /// <summary>
    /// 升级所需星魂材料ID
    /// </summary>
    public static readonly int UpConsume;
    
    /// <summary>
    /// 消耗星魂碎片数量
    /// </summary>
    public static readonly int UpNum;
    /// <summary>
    /// Runs once, on first access to any static member, so CDataMgr.StarSoul must be loaded before
    /// then; the readonly fields can be set only here.
    /// </summary>
    static CStarSoul()
    {
        var wdb = CDataMgr.StarSoul;
        // Without the table every field stays zero for the life of the process.
        if (wdb != null)
        {
            wdb.GetFieldByName("ID", out ID);
            wdb.GetFieldByName("Name", out Name);
            wdb.GetFieldByName("SID", out SID);
            wdb.GetFieldByName("Icon", out Icon);
            wdb.GetFieldByName("AttributeID_1", out AttributeID_1);
            wdb.GetFieldByName("AttributeID_2", out AttributeID_2);
            wdb.GetFieldByName("AttributeLV", out AttributeLV);
            wdb.GetFieldByName("UpConsume", out UpConsume);
            wdb.GetFieldByName("UpNum", out UpNum);
        }
    }
}
