/*
 * Holds the client's goddess award state: the daily-award entries from the server, the goddess ids
 * that appear in them, and whether a prayer has been made.
 */
using System.Collections.Generic;
using net_protocol;

public class GoddessManager
{
    private bool m_getAward = false; // 是否可以领取奖励
    public bool CanGetAward
    {
        get { return m_getAward; }
        set { m_getAward = value; }
    }

    public bool isPrayed = false;
    public List<S2CLakessDailyAwards> m_dailyAwards = new List<S2CLakessDailyAwards>();

    private List<int> goddessIDs = new List<int>();

    /// <summary>
    /// Takes the given list as the entry list and rebuilds the id list without duplicates. After
    /// this, HasGoddessData tells whether any entry exists for a goddess.
    /// </summary>
    public void InitAwardData(List<S2CLakessDailyAwards> awards)
    {
        m_dailyAwards.Clear();
        goddessIDs.Clear();
        m_dailyAwards = awards;

        foreach (var daily in m_dailyAwards)
        {
            int gid = daily.lakessId;
            if (!HasGoddessData(gid))
            {
                goddessIDs.Add(gid);
            }
        }
    }

    public bool HasGoddessData(int gid)
    {
        return goddessIDs.Contains(gid);
    }

    /// <summary>
    /// Only marks matching entries as unavailable and leaves get_time as it is.
    /// </summary>
    public void RestAwardData(int gid,int day)
    {
        foreach (var daily in m_dailyAwards)
        {
            if (daily.lakessId == gid && daily.day == day)
            {
                daily.available = 0;
            }
        }
    }
}
