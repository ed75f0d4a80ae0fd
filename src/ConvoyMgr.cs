using net_protocol;

/// <summary>
/// The convoy: the convoy under way, its star, the experience it gave and how its last battle
/// ended (GroupPVPResult).
/// </summary>
public class ConvoyMgr
{
    public S2CConvoyInfo CurrentInfo;
    public int CurConvoyStar;
    public int ExpGet;
    public int BattleResult;

    /// <summary>
    /// The given column of the ArmsConvoyReward row for a level and a star, or 0 when no row
    /// covers them.
    /// </summary>
    public int GetArmsConvoyRewardData(int level, int star, int field)
    {
        WDBData data = CDataMgr.ArmsConvoyReward;
        for (int i = 0; data != null && i < data.GetRecordCount(); i++)
        {
            WDBSheetLine line = data.GetDataByNumber(i);
            if (line.GetData<int>(WDB_ArmsConvoyReward.LevelMin) <= level && level <= line.GetData<int>(WDB_ArmsConvoyReward.LevelMax)
                && line.GetData<int>(WDB_ArmsConvoyReward.Quality) == star)
            {
                return line.GetData<int>(field);
            }
        }
        return 0;
    }
}
