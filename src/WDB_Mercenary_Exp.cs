/// <summary>
/// Holds the Grade and Experience column indices of the Mercenary_Exp table, resolved once on first
/// use.
/// </summary>
public class WDB_Mercenary_Exp
{
    public static readonly int Grade;							    // 等级
    public static readonly int Experience;	                        // 经验

    static WDB_Mercenary_Exp()
    {
        WDBData data = CDataMgr.Mercenary_Exp;
        if (data == null)
            return;
        data.GetFieldByName("Grade", out Grade);
        data.GetFieldByName("Experience", out Experience);
    }
}
