/*
 * Plain holder for offline time, action count and the hang reward list.
 */
using System.Collections.Generic;

public class OfflineRecord
{
    //离线总时间
    public int totaltime = 0;

    //离线动作次数
    public int reqaction = 0;

    //奖励
    public List<net_protocol.PBHangAward> m_OfflineAward;

    public OfflineRecord()
    {
    }
}
