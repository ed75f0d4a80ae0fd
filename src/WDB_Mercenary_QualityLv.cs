/// <summary>
/// Holds the column indices of the Mercenary_QualityLv table: id, profession, quality level and
/// name, star, the experience needed to advance, and the Effect and EffectNum columns. The static
/// constructor fills them once on first use, which an instance created through the empty
/// constructor also triggers.
/// </summary>
public class WDB_Mercenary_QualityLv
{
    public static readonly int ID;					                // Id字段
    public static readonly int Profession;			                // 职业
    public static readonly int QualityLv;			                // 品质
    public static readonly int QualityName;	                        // 品质等级名称
    public static readonly int StarLv;	                            // 品质星级
    public static readonly int UpExp;							    // 提升品质所需消耗经验值
    public static readonly int Effect;							    // 属性加成率
    public static readonly int EffectNum;

    public WDB_Mercenary_QualityLv()
    {
    }
    static WDB_Mercenary_QualityLv()
    {
        WDBData data = CDataMgr.Mercenary_QualityLv;
        // Returns with all eight indices at 0 when CDataMgr.Mercenary_QualityLv is null at first
        // use.
        if (data == null)
            return;

        // 通过名称得到Data表中对应源的列标        
        data.GetFieldByName("ID", out ID);
        data.GetFieldByName("Profession", out Profession);
        data.GetFieldByName("QualityLv", out QualityLv);
        data.GetFieldByName("QualityName", out QualityName);
        data.GetFieldByName("StarLv", out StarLv);
        data.GetFieldByName("UpExp", out UpExp);
        data.GetFieldByName("Effect", out Effect);
        data.GetFieldByName("EffectNum", out EffectNum);
    }
}
