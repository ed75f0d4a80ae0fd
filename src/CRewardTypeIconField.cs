/// <summary>
/// Column indices of the RewardTypeIcon table, whose rows are read by position.
/// </summary>
public class CRewardTypeIconField
{
    public static readonly int I_ID;
    public static readonly int I_Icon;

    static CRewardTypeIconField()
    {
        WDBData data = CDataMgr.RewardTypeIcon;
        if (data != null)
        {
            data.GetFieldByName("ID", out I_ID);
            data.GetFieldByName("Icon", out I_Icon);
        }
    }
}
