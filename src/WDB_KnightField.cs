/// <summary>
/// 骑士等级表
/// </summary>
public class WDB_KnightField
{
    public static readonly int Id;             //Id字段
    public static readonly int Knight;         //骑士
    public static readonly int Prestige;       //声望

    static WDB_KnightField()
    {
        WDBData data = CDataMgr.Knight;
        if (data == null)
            return;

        data.GetFieldByName("ID", out Id);
        data.GetFieldByName("Knight", out Knight);
        data.GetFieldByName("Prestige", out Prestige);
    }

    /// <summary>
    /// 当前声望值对应的名字
    /// </summary>
    public static string GetKnight(int prestige)
    {
        // Walks rows in order until a row's Prestige threshold exceeds the given value and returns
        // the previous row's Knight. With thresholds 0, 100 and 300, a prestige of 150 stops at
        // row 2 and returns row 1, and exactly 100 also returns row 1. A value below the first
        // threshold returns row 0.
        for (int i = 0; i < CDataMgr.Knight.GetRecordCount(); i++)
        {
            int add = (int)CDataMgr.Knight.GetDataByNumber(i, Prestige);
            if (prestige < add)
            {
                if (i == 0)
                    return (string)CDataMgr.Knight.GetDataByNumber(i, Knight);
                else
                    return (string)CDataMgr.Knight.GetDataByNumber(i - 1, Knight);
            }
        }
        // No threshold exceeded the value, so the last row's name is used; with the example
        // thresholds, 500 gives row 2.
        return (string)CDataMgr.Knight.GetDataByNumber(CDataMgr.Knight.GetRecordCount() - 1, Knight);
    }

    /// <summary>
    /// 当前声望值对应的ID
    /// </summary>
    public static int GetKnightID(int prestige)
    {
        // Same threshold walk as GetKnight, but returns the Id column.
        for (int i = 0; i < CDataMgr.Knight.GetRecordCount(); i++)
        {
            int add = (int)CDataMgr.Knight.GetDataByNumber(i, Prestige);
            if (prestige < add)
            {
                if (i == 0)
                    return (int)CDataMgr.Knight.GetDataByNumber(i, Id);
                else
                    return (int)CDataMgr.Knight.GetDataByNumber(i - 1, Id);
            }
        }
     
            return (int)CDataMgr.Knight.GetDataByNumber(CDataMgr.Knight.GetRecordCount() - 1, Id);
    }
}
