/// <summary>
/// Holds the column indices of the Mercenary_Encourage table: id, encourage state, flight level,
/// replacement money type and amount, and the add_pro and min_pro rates. They are filled once by
/// the static constructor on first use, and stay 0 if CDataMgr.Mercenary_Encourage is null at that
/// time.
/// </summary>
public class WDB_Mercenary_Encourage
{
    public static readonly int ID;                                  // 附加表ID
    public static readonly int Encourage;                           // 鼓舞、沉睡等状态
    public static readonly int FlghtLv;                             // 飞行等级
    public static readonly int MoneyType;                           // 替换金钱类型
    public static readonly int MoneyNum;                            // 替换金钱数量
    public static readonly int add_pro;                            // 增长倍率
    public static readonly int min_pro;

    static WDB_Mercenary_Encourage()
    {
        WDBData data = CDataMgr.Mercenary_Encourage;
        if (data == null)
            return;
        data.GetFieldByName("ID", out ID);
        data.GetFieldByName("Encourage", out Encourage);
        data.GetFieldByName("FlghtLv", out FlghtLv);
        data.GetFieldByName("MoneyType", out MoneyType);
        data.GetFieldByName("MoneyNum", out MoneyNum);
        data.GetFieldByName("add_pro", out add_pro);
        data.GetFieldByName("min_pro", out min_pro);
    }
}
