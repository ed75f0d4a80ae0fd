/// <summary>
/// Resolves four column indices of CDataMgr.GodGongMing. GetGodAttr uses them to find the row for a
/// god and level and turn its stored attribute into a fraction.
/// </summary>
public class WDB_GodGongMing
{
    public static readonly int ID;
    public static readonly int GodsNum;
    public static readonly int GodsLevel;
    public static readonly int GodsAttri;

    public WDB_GodGongMing() { }

    static WDB_GodGongMing()
    {
        WDBData data = CDataMgr.GodGongMing;
        if (data != null)
        {
            data.GetFieldByName("ID", out ID);
            data.GetFieldByName("GodsNum", out GodsNum);
            data.GetFieldByName("GodsLevel", out GodsLevel);
            data.GetFieldByName("GodsAttri", out GodsAttri);
        }
    }

    public static float GetGodAttr(int godID, int soulLevel)
    {
        float res = 0f;
        int count = CDataMgr.GodGongMing.GetRecordCount();
        for (int i = 0; i < count; ++i)
        {
            var line = CDataMgr.GodGongMing.GetDataByNumber(i);
            if (line != null)
            {
                int cmpID = line.GetData<int>(WDB_GodGongMing.GodsNum);
                int cmpLv = line.GetData<int>(WDB_GodGongMing.GodsLevel);
                // Both GodsNum and GodsLevel must match; the first such row wins, and the break
                // stops the scan.
                if (cmpID == godID && soulLevel == cmpLv)
                {
                    int tmp = line.GetData<int>(WDB_GodGongMing.GodsAttri);
                    // The stored integer is divided by 10000, so 2500 becomes 0.25f. With no
                    // matching row the result stays 0f.
                    res = tmp / 10000f;
                    break;
                }
            }
        }

        return res;
    }
}
