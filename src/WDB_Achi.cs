/// <summary>
/// Defines comparison codes 1 to 6 in AchiCondition and the column indices of the achievement table
/// CDataMgr.Achi in WDB_Achi. The static constructor of WDB_Achi first sizes four arrays by
/// ReqCount, then, only if the table is loaded, resolves the single columns and, for each of the
/// ReqCount requirement slots, the indices of its type, aim, condition and value columns. Without
/// the table the arrays still exist but hold zeros.
/// </summary>
public class AchiCondition
{
    public static readonly int Equal = 1;
    public static readonly int Unequal = 2;
    public static readonly int Above = 3;
    public static readonly int AboveEqual = 4;
    public static readonly int Less = 5;
    public static readonly int LessEqual = 6;
}

public class WDB_Achi
{
    public static readonly int ID;
    public static readonly int Name;
    public static readonly int Desc;
    public static readonly int Category1;
    public static readonly int Category2;
    public static readonly int AwardAchiPoint;
    public static readonly int IconEnable;
    public static readonly int IconDisable;
    /// <summary>
    /// Field initializers run before the static constructor body, so ReqCount is already 3 when the
    /// four arrays are allocated.
    /// </summary>
    public static readonly int ReqCount = 3;
    public static readonly int[] ReqType;
    public static readonly int[] ReqAim;
    public static readonly int[] ReqCon;
    public static readonly int[] ReqValue;

    // 字段索引初始化
    static WDB_Achi()
	{
        ReqType = new int[ReqCount];
        ReqAim = new int[ReqCount];
        ReqCon = new int[ReqCount];
        ReqValue = new int[ReqCount];
        
        WDBData db = CDataMgr.Achi;
        if (db != null)
        {
            db.GetFieldByName("ID", out ID);
            db.GetFieldByName("Name", out Name);
            db.GetFieldByName("Desc", out Desc);
            db.GetFieldByName("Category1", out Category1);
            db.GetFieldByName("Category2", out Category2);
            db.GetFieldByName("AwardAchiPoint", out AwardAchiPoint);
            db.GetFieldByName("IconEnable", out IconEnable);
            db.GetFieldByName("IconDisable", out IconDisable);

            for (int i = 0; i < ReqCount; ++i)
            {
                // Slots are numbered from 1 in column names: i = 0 looks up "ReqType1", i = 2
                // looks up "ReqType3", and the same holds for the aim, condition and value
                // columns.
                db.GetFieldByName(string.Format("ReqType{0:d}", i + 1), out ReqType[i]);
                db.GetFieldByName(string.Format("ReqAim{0:d}", i + 1), out ReqAim[i]);
                db.GetFieldByName(string.Format("ReqCon{0:d}", i + 1), out ReqCon[i]);
                db.GetFieldByName(string.Format("ReqValue{0:d}", i + 1), out ReqValue[i]);
            }
        }
	}
}
