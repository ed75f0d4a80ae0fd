/// <summary>
/// Holds the Mercenary_Potential table's column indices: the potential level, the point cost, and
/// five numbered groups of type, effect and count columns kept in parallel arrays. Creating an
/// instance through the empty constructor still triggers the static constructor that fills them.
/// </summary>
public class WDB_Mercenary_Potential
{
    public static readonly int PotentialLv;							         // 潜力等级
    public static readonly int CostPotentialDot;	                     // 消耗潜力点数
    public static readonly int[] PotentialType;		                     // 培养附加倍率类型
    public static readonly int[] Effect;		                         // 附加倍率值
    public static readonly int[] Num;		                             // 培养接附加倍率次数

    public WDB_Mercenary_Potential()
    {
    }
    static WDB_Mercenary_Potential()
    {
        PotentialType = new int[5];
        Effect = new int[5];
        Num = new int[5];

        WDBData data = CDataMgr.Mercenary_Potential;
        if (data == null)
            return;

        data.GetFieldByName("PotentialLv", out PotentialLv);
        data.GetFieldByName("CostPotentialDot", out CostPotentialDot);
        // The format {0:d} writes the plain index, so entry i maps to PotentialType0 to
        // PotentialType4 and the like; the arrays are allocated before the null check and are
        // never null.
        for (int i = 0; i < 5; ++i)
        {
            data.GetFieldByName(string.Format("PotentialType{0:d}", i), out PotentialType[i]);
            data.GetFieldByName(string.Format("Effect{0:d}", i), out Effect[i]);
            data.GetFieldByName(string.Format("Num{0:d}", i), out Num[i]);
        }
    }
}
