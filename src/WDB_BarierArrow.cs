/// <summary>
/// 闯关场景之间的指示
/// </summary>
public class WDB_BarierArrow
{
    /// <summary>
    /// Indices, not values: pass them to a row's GetData to read the fields of one arrow entry.
    /// </summary>
    public static readonly int ID;
    public static readonly int SceneID1;
    public static readonly int SceneID2;
    public static readonly int Arrow;
    public static readonly int X1sitz;
    public static readonly int Turn;

    // 字段索引初始化
    static WDB_BarierArrow()
    {

        // Runs on first access and, only when CDataMgr.Barier_arrow is loaded, looks up the six
        // column indices by name; otherwise they stay 0.
        WDBData db = CDataMgr.Barier_arrow;
        if (db != null)
        {
            db.GetFieldByName("ID", out ID);
            db.GetFieldByName("SceneID1", out SceneID1);
            db.GetFieldByName("SceneID2", out SceneID2);
            db.GetFieldByName("Arrow", out Arrow);
            db.GetFieldByName("X1sitz", out X1sitz);
            db.GetFieldByName("Turn", out Turn);
        }
    }
}
