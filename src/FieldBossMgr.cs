/*
 * Holds field boss state: the boss ID, session, scene line, players by ID, and a line-change
 * cooldown whose setter notifies the client.
 */
using net_protocol;
using System.Collections.Generic;

public class FieldBossMgr
{
    public int BossId;

    public long BossSessionId;

    public Dictionary<long, PlayerAttr> PlayerDic = new Dictionary<long, PlayerAttr>();

    private int mChangeLineCD;

    public int SceneLineId;

    ///换线cd（小于0表示免费）
    public int ChangeLineCD 
    {
        get { return mChangeLineCD; }
        set
        {
            mChangeLineCD = value;
            Client.DoFieldBossChangeLineCDChange(mChangeLineCD);
        } 
    }

    public void Clear()
    {
        PlayerDic.Clear();

        this.BossSessionId = BossId = SceneLineId = 0;
        // Writing the field directly resets the cooldown without sending the notification that the
        // setter would.
        mChangeLineCD = 0;
    }
}
