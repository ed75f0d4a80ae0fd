/*
 * Holds the client's view of one gang battle and the timers, life values, ranges and award data
 * around it. InitGangBattle stores the server snapshot, sorts its participants by gang id and
 * derives the local camp from that order. It then loads the ranges, builds the CPlayInfo map,
 * starts the phase timer and reads the kill count. AddPlayer, RemovePlayer, SetPlayerCount,
 * SetState and SetPvpEnd then patch that same snapshot in place, and UnInit drops it. Many methods
 * reach state through Client.GangMgr rather than this, so they act on this object's data only when
 * it is that instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// 帮派系统
public class GangSystemManager
{
    /// <summary>
    /// Stays -1 until set. It keys the GangTower table rows used for positions, ranges and start
    /// time.
    /// </summary>
    private int mGangID = -1;
    private DateTime mBeginTime;			    // 开始时间
    private DateTime m_EndTime;			        // 结束时间
    private net_protocol.S2CGangBattle mGangBattle;         // 帮派战数据
    private Range mOldRange;                           // 旧范围
    private Range mNewRange;                           // 当前的新范围 
    private int m_iCamp = -1;			    // 第几方 0或1
    private ENUM_BATTLE_STATE mBattleState;	    // 当前战斗状态
    private ENUM_ENTERGANGBATTLE mEnterGangBattleType = ENUM_ENTERGANGBATTLE.ENUM_ENTERGANGBATTLE_NONE;   // 进入方式
    private bool m_bRecieveCoolDown = false;		// 收到过冷却时间的消息
    private UnityEngine.Vector3 m_vCityPos;       // 进入帮派战之前主角的位置
    /// <summary>
    /// Keyed by role_id. Entries are added by UpdatePlayerInfo, removed by RemovePlayer and cleared
    /// by UnInit.
    /// </summary>
    protected Dictionary<Int64, CPlayInfo> mPlayerInfos = new Dictionary<System.Int64, CPlayInfo>();

    private int mKillCount = 0;

    // 玩家附身的\敌人的生命值
    private Int64 mLife = 0;
    /// <summary>
    /// Life captured by SetLife; GetLifePer and GetOldLifePer divide by it.
    /// </summary>
    private Int64 mOldLife = 0;

    // PVP胜利方式
    private int mWinType = -1;
    // 0 生命值高 未扣塔次数高 1 生命值高 2 未扣塔次数高 3 击杀计数高

    // 房间信息
    private List<net_protocol.PBRoomPlayer> mRoomPlayerList = new List<net_protocol.PBRoomPlayer>();

    // 战斗结算
    private bool m_bRecieveAwardMsg = false;            // 收到帮派战结算信息
    private bool m_bShowAwardUI = false;                // 显示了帮派战结束时的UI

    private net_protocol.S2CGangBattleAward mGangBattleAward;	// 帮派战结算

    public GangSystemManager()
    {

    }

    public int GangID
    {
        get { return mGangID; }
        set { mGangID = value; }
    }

    public DateTime BeginTime
    {
        get { return mBeginTime; }
        set { mBeginTime = value; }
    }

    public DateTime EndTime
    {
        get { return m_EndTime; }
        set { m_EndTime = value; }
    }

    public net_protocol.S2CGangBattle GangBattle
    {
        get { return mGangBattle; }
        set { mGangBattle = value; }
    }

    public int Camp
    {
        get { return m_iCamp; }
        set { m_iCamp = value; }
    }

    public Range OldRange
    {
        get { return mOldRange; }
        set { mOldRange = value; }
    }

    public Range NewRange
    {
        get { return mNewRange; }
        set { mNewRange = value; }
    }

    public ENUM_BATTLE_STATE BattleState
    {
        get { return mBattleState; }
        set { mBattleState = value; }
    }

    public bool RecieveCoolDown
    {
        get { return m_bRecieveCoolDown; }
        set { m_bRecieveCoolDown = value; }
    }

    public Dictionary<Int64, CPlayInfo> PlayerInfos
    {
        get { return mPlayerInfos; }
        set { mPlayerInfos = value; }
    }

    public UnityEngine.Vector3 CityPos
    {
        get { return m_vCityPos; }
        set { m_vCityPos = value; }
    }

    public ENUM_ENTERGANGBATTLE EnterGangBattleType
    {
        get { return mEnterGangBattleType; }
        set { mEnterGangBattleType = value; }
    }

    public int KillCount 
    {
        get { return mKillCount; }
        set { mKillCount = value; }
    }

    /// <summary>
    /// Orders participants by ascending gang_id, so every client sees the same list order. For
    /// gangs 7 and 3 the sort puts 3 first, which makes it camp 0.
    /// </summary>
    private static int CompareFunc(net_protocol.PBGangBattleParticipant a, net_protocol.PBGangBattleParticipant b)
    {
        if (a.gang.gang_id < b.gang.gang_id)
        {
            return -1;
        }
        else if (a.gang.gang_id > b.gang.gang_id)
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }

    public void InitGangBattle(net_protocol.S2CGangBattle battle)
    {
        mGangBattle = battle;
        mGangBattle.participants.Sort(CompareFunc);
        // Camp is the local role's index in the sorted list. It must be set before InitRange,
        // which picks the range column by camp. UpdatePlayerInfo needs mGangBattle assigned
        // because CPlayInfo looks players up through it.
        m_iCamp = GetCamp(Client.ClientRole.role_id);
        // 初始化New和OldRange 
        InitRange();
        // 构造玩家状态列表
        UpdatePlayerInfo();

        // Fewer than two participants only logs a warning; setup still continues.
        if (mGangBattle.participants.Count < 2)
        {
            Debug.LogWarning("GangBattle cout error");
        }

        // The server's state integer is cast directly to ENUM_BATTLE_STATE.
        mBattleState = (ENUM_BATTLE_STATE)mGangBattle.state;
        // Only the countdown and started phases restart the timer, each from now with its own
        // duration. Other states keep the previous BeginTime and EndTime.
        if (mGangBattle.state == (int)ENUM_BATTLE_STATE.ENUM_BATTLE_STATE_FIGHT_COUNTDOWN)
        {
            StartTime(battle.fightCountDownTime);
        }
        if (mGangBattle.state == (int)ENUM_BATTLE_STATE.ENUM_BATTLE_STATE_START)
        {
            StartTime(battle.fightTime);
        }

        net_protocol.PBGangBattlePlayer pla = GetBattlePlayer(Client.ClientRole.role_id);
        if (pla != null)
        {
            mKillCount = pla.kill_count;
        }
    }

    /// <summary>
    /// Adds a CPlayInfo only for role ids not yet in the map, so existing entries and their timers
    /// survive repeated calls from AddPlayer.
    /// </summary>
    public void UpdatePlayerInfo()
    {
        if (mGangBattle == null)
        {
            return;
        }

        for (int i = 0; i < mGangBattle.participants.Count; i++)
        {
            for (int j = 0; j < mGangBattle.participants[i].players.Count; j++)
            {
                Int64 sessionid = mGangBattle.participants[i].players[j].player.role_id;

                if (!Client.GangMgr.PlayerInfos.ContainsKey(sessionid))
                {
                    CPlayInfo info = null;
                    ENUM_PLAYER_STATE state = (ENUM_PLAYER_STATE)mGangBattle.participants[i].players[j].player.state;

                    // The local role gets 0 seconds and others get -1, so every new entry starts
                    // with its free time already expired.
                    if (sessionid == Client.ClientRole.role_id)
                    {
                        info = new CPlayInfo(sessionid, state, DateTime.UtcNow, 0);
                    }
                    else
                    {
                        info = new CPlayInfo(sessionid, state, DateTime.UtcNow, -1);
                    }

                    Client.GangMgr.PlayerInfos.Add(sessionid, info);
                }
            }
        }
    }

    // 有新人进入
    public void AddPlayer(net_protocol.PBGangBattlePlayer pbp)
    {
        if (mGangBattle == null)
        {
            return;
        }

        for (int j = 0; j < mGangBattle.participants.Count; j++)
        {
            // The player joins the first participant whose gang_id matches. With no match the
            // snapshot is left as it was and UpdatePlayerInfo adds no entry for that player.
            if (mGangBattle.participants[j].gang.gang_id == pbp.player.gang_id)
            {
                mGangBattle.participants[j].players.Add(pbp);
                break;
            }
        }
        UpdatePlayerInfo();
    }

    // 有人离开
    public void RemovePlayer(net_protocol.PlayerAttr pbp)
    {
        if (mGangBattle == null)
        {
            return;
        }

        for (int i = 0; i < mGangBattle.participants.Count; i++)
        {
            for (int j = 0; j < mGangBattle.participants[i].players.Count; j++)
            {
                if (mGangBattle.participants[i].players[j].player.role_id == pbp.role_id)
                {
                    mGangBattle.participants[i].players.RemoveAt(j);
                    // This break leaves only the inner loop, so every participant is still
                    // searched and at most one matching entry is removed from each.
                    break;
                }
            }
        }

        // 清空信息
        if (Client.GangMgr.PlayerInfos.ContainsKey(pbp.role_id))
        {
            Client.GangMgr.PlayerInfos[pbp.role_id] = null;
            Client.GangMgr.PlayerInfos.Remove(pbp.role_id);
        }

        // When the leaving role is the local one, UnInit drops the snapshot, camp and player map.
        if (Client.ClientRole.role_id == pbp.role_id)
        {
            // 自己要退出了
            Client.GangMgr.UnInit();
        }
    }

    public void SetPlayerCount(net_protocol.S2CGangBattlePlayerCount pcount)
    {
        if (mGangBattle == null)
        {
            return;
        }

        // 更新人数
        for (int i = 0; i < pcount.player_count.Count; i++)
        {
            for (int j = 0; j < mGangBattle.participants.Count; j++)
            {
                // Counts with a gang_id absent from the snapshot are ignored.
                if (pcount.player_count[i].gang_id == mGangBattle.participants[j].gang.gang_id)
                {
                    mGangBattle.participants[j].leftCount = pcount.player_count[i].left_count;
                    mGangBattle.participants[j].totalCount = pcount.player_count[i].total_count;
                }
            }
        }
    }

    /// <summary>
    /// Returns the attribute block of the first player with this role_id in participant order. It
    /// returns null when no battle is loaded or nothing matches. GetBattlePlayer and GetLPAttr
    /// return the surrounding PBGangBattlePlayer instead.
    /// </summary>
    public net_protocol.PlayerAttr GetPlayer(Int64 role_id)
    {
        if (mGangBattle == null)
        {
            return null;
        }

        for (int i = 0; i < mGangBattle.participants.Count; i++)
        {
            for (int j = 0; j < mGangBattle.participants[i].players.Count; j++)
            {
                if (mGangBattle.participants[i].players[j].player.role_id == role_id)
                {
                    return mGangBattle.participants[i].players[j].player;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// The returned object is the one stored in the snapshot, so CPlayInfo.Player and SetState work
    /// on the same data.
    /// </summary>
    public net_protocol.PBGangBattlePlayer GetBattlePlayer(Int64 role_id)
    {
        if (mGangBattle == null)
        {
            return null;
        }

        for (int i = 0; i < mGangBattle.participants.Count; i++)
        {
            for (int j = 0; j < mGangBattle.participants[i].players.Count; j++)
            {
                if (mGangBattle.participants[i].players[j].player.role_id == role_id)
                {
                    return mGangBattle.participants[i].players[j];
                }
            }
        }

        return null;
    }

    public net_protocol.PBGangBattleParticipant GetParticipant(Int64 gang)
    {
        if (mGangBattle == null)
        {
            return null;
        }

        foreach (net_protocol.PBGangBattleParticipant p in mGangBattle.participants)
        {
            if (p.gang.gang_id == gang)
            {
                return p;
            }
        }

        return null;
    }

    private net_protocol.PBGangBattlePlayer GetLPAttr(Int64 roleid)
    {
        if (mGangBattle == null)
        {
            return null;
        }

        for (int i = 0; i < mGangBattle.participants.Count; i++)
        {
            net_protocol.PBGangBattleParticipant BP = mGangBattle.participants[i];
            for (int j = 0; j < BP.players.Count; j++)
            {
                net_protocol.PBGangBattlePlayer PLA = BP.players[j];
                if (PLA.player.role_id == roleid)
                {
                    return PLA;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the participant's index in the sorted list, which is 0 or 1 when there are two
    /// gangs. It returns -1 when the role or the battle is absent.
    /// </summary>
    public int GetCamp(Int64 sessionid)
    {
        if (mGangBattle == null)
        {
            return -1;
        }

        // 0或1
        for (int i = 0; i < mGangBattle.participants.Count; i++)
        {
            net_protocol.PBGangBattleParticipant BP = mGangBattle.participants[i];
            for (int j = 0; j < BP.players.Count; j++)
            {
                net_protocol.PBGangBattlePlayer PLA = BP.players[j];
                if (PLA.player.role_id == sessionid)
                {
                    return i;
                }
            }
        }

        return -1;
    }

    public Int64 Life
    {
        get { return mLife; }
        set { mLife = value; }
    }

    public int WinType
    {
        get { return mWinType; }
        set { mWinType = value; }
    }

    public Int64 OldLife
    {
        get { return mOldLife; }
        set { mOldLife = value; }
    }

    /// <summary>
    /// Float ratio of current to captured life: 300 of 1200 gives 0.25. With OldLife 0 the float
    /// division yields infinity or NaN instead of throwing.
    /// </summary>
    public float GetLifePer()
    {
        // 当前生命值百分比
        return (mLife * 1.0f) / (mOldLife * 1.0f);
    }

    /// <summary>
    /// Gives 1 whenever OldLife is nonzero and NaN when it is 0.
    /// </summary>
    public float GetOldLifePer()
    {
        // 进来时生命值百分比
        return (mOldLife * 1.0f) / (mOldLife * 1.0f);
    }

    /// <summary>
    /// The timer runs secs from now in UTC; GetFreeTime and GetLeftTime count down against EndTime.
    /// </summary>
    public void StartTime(Int64 secs)
    {
        BeginTime = DateTime.UtcNow;
        EndTime = DateTime.UtcNow.AddSeconds(secs);
    }

    /// <summary>
    /// Formats the remaining span as hours, minutes and seconds, dropping whole days: 3725 seconds
    /// gives 01:02:05. After EndTime the parts turn negative.
    /// </summary>
    public string GetFreeTime()
    {
        TimeSpan span = EndTime - DateTime.UtcNow;
        return string.Format("{0:D2}:{1:D2}:{2:D2}", span.Hours, span.Minutes, span.Seconds);
    }

    /// <summary>
    /// Same countdown as raw seconds, negative once EndTime has passed.
    /// </summary>
    public double GetLeftTime()
    {
        return (EndTime - DateTime.UtcNow).TotalSeconds;
    }

    /// <summary>
    /// Reads the spawn column for camp 0 or camp 1 from the GangTower row of GangID. Any other camp
    /// yields the origin, and z is always 0 here.
    /// </summary>
    public UnityEngine.Vector3 GetInitPos(int camp)
    {
        int x = 0, y = 0;

        if (camp == 0)
        {
            x = CDataMgr.GangTower.GetData<int>(Client.GangMgr.GangID, WDB_GangTower.A_Pos_X);
            y = CDataMgr.GangTower.GetData<int>(Client.GangMgr.GangID, WDB_GangTower.A_Pos_Y);
        }
        else if (camp == 1)
        {
            x = CDataMgr.GangTower.GetData<int>(Client.GangMgr.GangID, WDB_GangTower.B_Pos_X);
            y = CDataMgr.GangTower.GetData<int>(Client.GangMgr.GangID, WDB_GangTower.B_Pos_Y);
        }

        return new UnityEngine.Vector3((float)x, (float)y, 0);
    }

    public void SetInitPos()
    {
        // The city position is saved only when the entry type is NONE, so any other entry type
        // keeps the position saved earlier.
        if (Client.GangMgr.EnterGangBattleType == ENUM_ENTERGANGBATTLE.ENUM_ENTERGANGBATTLE_NONE)
        {
            // 进入帮派战之前玩家的位置
            CityPos = Client.ClientPos;
        }

        // The role is moved to its camp's spawn point when the entry type is NONE, or after PVP
        // when WinType is 0. The current z is kept.
        if (Client.GangMgr.EnterGangBattleType == ENUM_ENTERGANGBATTLE.ENUM_ENTERGANGBATTLE_NONE
            || (Client.GangMgr.EnterGangBattleType == ENUM_ENTERGANGBATTLE.ENUM_ENTERGANGBATTLE_PVP && Client.GangMgr.WinType == 0))
        {
            // 重新设置主角的位置
            UnityEngine.Vector3 vCenter = GetInitPos(Client.GangMgr.Camp);
            Client.ClientPos = new UnityEngine.Vector3(vCenter.x, vCenter.y, Client.ClientPos.z);
        }
    }

    public void InitRange()
    {
        string rangestr = null;

        if (Client.GangMgr.Camp == 0)
        {
            rangestr = CDataMgr.GangTower.GetData<string>(Client.GangMgr.GangID, WDB_GangTower.A_Range);
        }
        else if (Client.GangMgr.Camp == 1)
        {
            rangestr = CDataMgr.GangTower.GetData<string>(Client.GangMgr.GangID, WDB_GangTower.B_Range);
        }
        else
        {
            // A role in neither camp keeps the wider range as its new range too.
            rangestr = CDataMgr.GangTower.GetData<string>(Client.GangMgr.GangID, WDB_GangTower.Real_Range);
        }

        // Range strings hold two integers joined by 'T', so "30T40" becomes Range(30, 40). A null
        // string, a missing part or a non-number throws.
        string[] rangeParts = rangestr.Split('T');
        int r = Convert.ToInt32(rangeParts[0]);
        int p = Convert.ToInt32(rangeParts[1]);

        mNewRange = new Range(r, p);

        // The old range always comes from Real_Range, whatever the camp.
        rangestr = CDataMgr.GangTower.GetData<string>(Client.GangMgr.GangID, WDB_GangTower.Real_Range);
        rangeParts = rangestr.Split('T');
        r = Convert.ToInt32(rangeParts[0]);
        p = Convert.ToInt32(rangeParts[1]);

        mOldRange = new Range(r, p);
    }

    public void SetLife()
    {
        int mod_id = Client.GetPlayerByProfession(Client.ClientRole.occupation);

        // The model is only checked for null. Life is set to the snapshot value and copied to
        // OldLife only when both the model and the local player exist; otherwise both stay
        // unchanged.
        ModelPlayer mdl = CityControl.CreatePlayerModel(mod_id);
        net_protocol.PBGangBattlePlayer player_info = Client.GangMgr.GetLPAttr(Client.ClientRole.role_id);

        if (mdl != null && player_info != null)
        {
            mLife = player_info.life;
            mOldLife = mLife;
        }
    }

    /// <summary>
    /// Resets camp, win type, cooldown flag, snapshot, player map and battle state. Timers, ranges,
    /// life, kill count, room list, award data and city position keep their values.
    /// </summary>
    public void UnInit()
    {
        m_iCamp = -1;
        mWinType = -1;
        m_bRecieveCoolDown = false;
        mGangBattle = null;
        mPlayerInfos.Clear();
        this.BattleState = ENUM_BATTLE_STATE.ENUM_BATTLE_STATE_NONE;
    }

    /// <summary>
    /// Copies a state update into the snapshot, where CanBattle reads it through CPlayInfo. Roles
    /// not in the snapshot are ignored.
    /// </summary>
    public void SetState(net_protocol.PlayerAttr player)
    {
        net_protocol.PBGangBattlePlayer p = GetBattlePlayer(player.role_id);
        if (p != null)
        {
            p.player.state = player.state;
        }
    }

    /// <summary>
    /// Winners are searched before losers, and the first record with the local role_id is copied.
    /// If the local role is not in the snapshot, the method returns before the gang counts are
    /// updated as well.
    /// </summary>
    public void SetPvpEnd(net_protocol.S2CGangBattlePvpEnd end)
    {
        bool set = false;
        net_protocol.PBGangBattlePlayer self = GetBattlePlayer(Client.ClientRole.role_id);
        if (self == null)
        {
            return;
        }

        // 更新一下胜利方人物的未扣塔次数
        foreach (net_protocol.PBGangBattlePlayer win in end.win_player)
        {
            if (win.player.role_id == Client.ClientRole.role_id && self != null)
            {
                self.left_count = win.left_count;
                self.life = win.life;
                self.total_count = win.total_count;
                mKillCount = win.kill_count;
                set = true;
                break;
            }
        }

        if (set == false)
        {
            // 更新一下失败方人物的未扣塔次数
            foreach (net_protocol.PBGangBattlePlayer lose in end.lose_player)
            {
                if (lose.player.role_id == Client.ClientRole.role_id && self != null)
                {
                    self.left_count = lose.left_count;
                    self.life = lose.life;
                    self.total_count = lose.total_count;
                    mKillCount = lose.kill_count;
                    set = true;
                    break;
                }
            }
        }

        // 更新人数
        foreach (net_protocol.PBGangBattlePlayerCount entry in end.player_count.player_count)
        {
            // Each count entry updates the participant with the same gang_id; unmatched ids are
            // skipped.
            net_protocol.PBGangBattleParticipant p = GetParticipant(entry.gang_id);
            if (p != null)
            {
                p.leftCount = entry.left_count;
                p.totalCount = entry.total_count;
            }
        }
    }

    public List<net_protocol.PBRoomPlayer> RoomPlayerList
    {
        get { return mRoomPlayerList; }
        set { mRoomPlayerList = value; }
    }

    /// <summary>
    /// Linear search of the room list; returns the first match or null.
    /// </summary>
    public net_protocol.PBRoomPlayer GetRoomPlayer(Int64 roleid)
    {
        foreach (net_protocol.PBRoomPlayer player in mRoomPlayerList)
        {
            if (player.player.role_id == roleid)
            {
                return player;
            }
        }

        return null;
    }

    public string GetBattleStartTime()
    {
        // Returns the table text unchanged, without parsing.
        string time = CDataMgr.GangTower.GetData<string>(Client.GangMgr.GangID, WDB_GangTower.BattleTimeS);

        return time;
    }

    public bool RecieveAwardMsg
    {
        get { return m_bRecieveAwardMsg; }
        set { m_bRecieveAwardMsg = value; }
    }

    public bool ShowAwardUI
    {
        get { return m_bShowAwardUI; }
        set { m_bShowAwardUI = value; }
    }

    public net_protocol.S2CGangBattleAward GangBattleAward
    {
        get { return mGangBattleAward; }
        set { mGangBattleAward = value; }
    }

    /// <summary>
    /// Resets the settlement flags and data so a later award message starts fresh.
    /// </summary>
    public void ClearAward()
    {
        m_bRecieveAwardMsg = false;
        m_bShowAwardUI = false;
        mGangBattleAward = null;
    }
}
