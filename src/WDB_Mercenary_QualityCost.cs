/// <summary>
/// Holds the column indices of the Mercenary_QualityCost table: the quality path, level and star,
/// the quality name, the money type and amount for raising rank, the attribute bonus rate, the
/// quality experience points, the item id and count consumed, and ExcRate. An empty instance
/// constructor exists, but all state is static and is filled once by the static constructor.
/// </summary>
public class WDB_Mercenary_QualityCost
{
    public static readonly int ID;					                // Id字段
    public static readonly int QualityLvWay;	                    // 品质类型
    public static readonly int QualityLv;			                // 品质
    public static readonly int StarLv;	                            // 品质星级
    public static readonly int QualityName;	                        // 品质等级名称
    public static readonly int MoneyType;							// 钱币类型
    public static readonly int Num;							        // 提升品阶消耗钱币数量 
    public static readonly int Crt;							        // 属性加成率
    public static readonly int ProceedQualityExp;					// 提升品质经验点数
    public static readonly int UseItemID;							// 消耗道具ID
    public static readonly int UseItemNum;							// 消耗道具数量
    public static readonly int ExcRate;
    public WDB_Mercenary_QualityCost()
    {
    }
    static WDB_Mercenary_QualityCost()
    {
        WDBData data = CDataMgr.Mercenary_QualityCost;
        // If the table is not loaded when the class is first touched, every index stays 0 and
        // cannot be set afterwards.
        if (data == null)
            return;

        // 通过名称得到Data表中对应源的列标        
        data.GetFieldByName("ID", out ID);
        // Lookups here follow a different order from the field declarations; each field is tied to
        // its column by the name passed, not by position.
        data.GetFieldByName("QualityLvWay", out QualityLvWay);
        data.GetFieldByName("QualityLv", out QualityLv);
        data.GetFieldByName("StarLv", out StarLv);
        data.GetFieldByName("QualityName", out QualityName);
        data.GetFieldByName("UseItemID", out UseItemID);
        data.GetFieldByName("UseItemNum", out UseItemNum);
        data.GetFieldByName("MoneyType", out MoneyType);
        data.GetFieldByName("Num", out Num);
        data.GetFieldByName("Crt", out Crt);
        data.GetFieldByName("ProceedQualityExp", out ProceedQualityExp);
        data.GetFieldByName("ExcRate", out ExcRate);
    }
}
