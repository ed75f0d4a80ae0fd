/// <summary>
/// Fetches the ID, Name and Icon handles of CDataMgr.PokerRewardIcon once; these fields are not
/// readonly, so other code can overwrite them later.
/// </summary>
public static class WDB_RewardIconAndName
{
	public static int ID;
	public static int Name;
	public static int Icon;

    static WDB_RewardIconAndName()
    {
        WDBData data = CDataMgr.PokerRewardIcon;
        if (data == null)
            return;

        data.GetFieldByName("ID", out ID);
        data.GetFieldByName("Name", out Name);
        data.GetFieldByName("Icon", out Icon);
    }
}
