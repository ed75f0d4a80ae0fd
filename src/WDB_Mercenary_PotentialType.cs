/// <summary>
/// Holds the type, description and icon column indices of the Mercenary_PotentialType table,
/// resolved once on first use and left at 0 if the table is null then.
/// </summary>
public class WDB_Mercenary_PotentialType
{
    public static readonly int PotentialType;						    // 类型		
    public static readonly int PotentialTypeDesc;					    // 描述	
    public static readonly int PotentialTypeIcon;

    static WDB_Mercenary_PotentialType()
    {
        WDBData data = CDataMgr.Mercenary_PotentialType;
        if (data == null)
            return;

        data.GetFieldByName("PotentialType", out PotentialType);
        data.GetFieldByName("PotentialTypeDesc", out PotentialTypeDesc);
        data.GetFieldByName("PotentialTypeIcon", out PotentialTypeIcon);
    }
}
