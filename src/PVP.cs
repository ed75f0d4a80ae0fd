/*
 * Keeps the client's PvP tallies and passes PvP, arena and match notifications on to subscribers.
 * Callers hand server data to the Do... methods. Most of them only raise the matching event, but
 * some first update cached state (PvP and arena counts, win/loss tallies, arena records, pending
 * awards), so the getters already hold the values listeners are told about. Init seeds the
 * counters from the enter-game data and should run before they are read. Arena history is held
 * newest-first and capped at four entries, and DoArenaEnded adds to it only after DoArenaRecord
 * has supplied a list.
 */
using System;
using System.Collections.Generic;

using net_protocol;

public class PVP
{
    /// <summary>
    /// Handler signatures, one per event below; each event is raised only by the Do... method of
    /// the same name.
    /// </summary>
    public delegate void OnRoomCreated(int roomId);
    public delegate void OnRoomFastEntered(PBPvpRoom room, List<PBRoomPlayer> players);
    public delegate void OnRoomPlayers(List<PBRoomPlayer> players);
    public delegate void OnRoomOuted(Int64 roleId, Int64 masterId);
	public delegate void OnKickRole(Int64 roleId);
    public delegate void OnRoomList(int index, List<PBPvpRoom> rooms, int roomType);
    public delegate void OnSeatMoved(Int64 roleId, int seat);
    public delegate void OnPlayerReadyed(bool bReady, Int64 roleId);
    public delegate void OnArenaOpened(List<PBArenaPlayer> players);
    public delegate void OnArenaRecord(List<PBArenaRecord> records);
    public delegate void OnArenaEnded(S2CArenaEnded end);
    public delegate void OnConovyWrestEnded(S2CConvoyWrestEnd end);
    public delegate void OnWorldWarPviEnd(S2CWorldWarPviEnd end);
    public delegate void OnMercenaryTrialEnd(S2CMercenaryBattleEnd end);
    public delegate void OnPvpCountChanged(int count);
    public delegate void OnArenaCountChanged(int count);
    public delegate void OnPvpEnterZSZZ();
    public delegate void OnZSZZEnterMatch();
    public delegate void OnZSZZQuitMatch();
    public delegate void OnZSZZMatchSuccess(S2CRoomPvpMatchSuccess data);
    public delegate void OnLadderQuitMatch();
    public delegate void OnLadderEnterMatch();
    public delegate void OnLadderMatchSuccess(S2CRoomPvpMatchSuccess data);
    public delegate void OnPvpInfoChanged(PBPvpInfo info);
    public delegate void OnEnterPvpPractice();
	
    public delegate void OnSevenPvpChange(int state, SevenPKEndData datas);
    public delegate void OnSevenPvpEnd();
    public delegate void OnSevenPvpQuickEnd();
    public delegate void OnSevenPvpQuickEnter();
    public delegate void OnSevenPvpQuickStart();

    public event OnRoomCreated RoomCreated;
    public event OnRoomFastEntered RoomFastEntered;
    public event OnRoomPlayers RoomPlayers;
    public event OnRoomOuted RoomOuted;
	public event OnKickRole KickRole;
    public event OnRoomList RoomList;
    public event OnSeatMoved SeatMoved;
    public event OnPlayerReadyed PlayerReadyed;
    public event OnArenaOpened ArenaOpened;
    public event OnArenaRecord ArenaRecord;
    public event OnArenaEnded ArenaEnded;
    public event OnConovyWrestEnded ConovyWrestEnded;
    public event OnWorldWarPviEnd WorldWarPviEnd;
    public event OnMercenaryTrialEnd MercenaryTrialEnd;
    public event OnPvpCountChanged PvpCountChanged;
    public event OnArenaCountChanged ArenaCountChanged;
    public event OnPvpEnterZSZZ PvpEnterZSZZ;
    public event OnZSZZEnterMatch ZSZZEnterMatch;
    public event OnZSZZQuitMatch ZSZZQuitMatch;
    public event OnZSZZMatchSuccess ZSZZMatchSuccess;
    public event OnLadderQuitMatch LadderQuitMatch;
    public event OnLadderEnterMatch LadderEnterMatch;
    public event OnLadderMatchSuccess LadderMatchSuccess;
    public event OnPvpInfoChanged PvpInfoChanged;
    public event OnEnterPvpPractice EnterPvpPractice;
    public event OnSevenPvpChange SevenPvpChange;
    public event OnSevenPvpEnd SevenPvpEnd;
    public event OnSevenPvpQuickEnd SevenPvpQuickEnd;
    public event OnSevenPvpQuickEnter SevenPvpQuickEnter;
    public event OnSevenPvpQuickStart SevenPvpQuickStart;
    /// <summary>
    /// Cap on stored arena records, applied both when a full list arrives and when a single new
    /// result is added.
    /// </summary>
    private const int m_MaxArenaRecord = 4;
    /// <summary>
    /// Stays null until DoArenaRecord runs; Records returns this same list object, so callers see
    /// later trims and inserts.
    /// </summary>
    private List<PBArenaRecord> m_Records = null;
    /// <summary>
    /// Awards from the latest arena, convoy or world-war end that carried any; a new nonempty list
    /// replaces the old one rather than merging with it.
    /// </summary>
    private List<PBAward> m_AsyncAwards = null;
    private int m_PvpCount = 0;
    private int m_ArenaCount = 0;
    private int m_PvpWinCount = 0;
    private int m_PvpLostCount = 0;
    /// <summary>
    /// Starts at -1 and changes only through the Prestige setter; Init does not load it.
    /// </summary>
    private int m_Prestige = -1;
    // 记录擂台赛战场类型
    public PVP_RoomType RoomTP = PVP_RoomType.TP_Pvp;
    /// <summary>
    /// Reads the win and lose counts from data.pvp_info without a null check, so a missing pvp_info
    /// throws here; records, awards and prestige are left as they were.
    /// </summary>
    public void Init(S2CEnterData data)
    {
        m_PvpCount = data.pvp_count;
        m_ArenaCount = data.arena_count;
        m_PvpWinCount = data.pvp_info.win_count;
        m_PvpLostCount = data.pvp_info.lose_count;
    }
    /// <summary>
    /// Every Do... method checks for subscribers first, because invoking an event with no handlers
    /// would throw a NullReferenceException.
    /// </summary>
    public void DoRoomCreated(int roomId)
    {
        if (RoomCreated != null)
            RoomCreated(roomId);
    }
    public void DoRoomFastEntered(PBPvpRoom room, List<PBRoomPlayer> players)
    {
        if (RoomFastEntered != null)
            RoomFastEntered(room, players);
    }
    public void DoRoomPlayers(List<PBRoomPlayer> players)
    {
        if (RoomPlayers != null)
            RoomPlayers(players);
    }
    public void DoRoomOuted(Int64 roleId, Int64 masterId)
    {
        if (RoomOuted != null)
            RoomOuted(roleId, masterId);
    }
	public void DoKickRole(Int64 roleId)
	{
		if (KickRole != null)
			KickRole(roleId);
	}
    public void DoRoomList(int index, List<PBPvpRoom> rooms, int roomType)
    {
        if (RoomList != null)
            RoomList(index, rooms, roomType);
    }
    public void DoSeatMoved(Int64 roleId, int seat)
    {
        if (SeatMoved != null)
            SeatMoved(roleId, seat);
    }
    public void DoPlayerReadyed(bool bReady, Int64 roleId)
    {
        if (PlayerReadyed != null)
            PlayerReadyed(bReady, roleId);

    }
    public void DoArenaOpened(List<PBArenaPlayer> players)
    {
        if (ArenaOpened != null)
            ArenaOpened(players);
    }
    public List<PBArenaRecord> Records
    {
        get { return m_Records; }
    }
    /// <summary>
    /// Keeps the caller's list object and edits it in place; a null list throws at Count.
    /// </summary>
    public void DoArenaRecord(List<PBArenaRecord> records)
    {
        m_Records = records;
        if (m_Records.Count > m_MaxArenaRecord)
        {
            // Trims from the front, keeping the last four entries: with 6 records, RemoveRange(0,
            // 2) drops indexes 0 and 1.
            m_Records.RemoveRange(0, m_Records.Count - m_MaxArenaRecord);
        }
        // After the trim, Reverse puts the last received entry at index 0, the same newest-first
        // order DoArenaEnded relies on.
        m_Records.Reverse();

        // records and m_Records are the same object, so handlers get the already trimmed and
        // reversed list.
        if (ArenaRecord != null)
            ArenaRecord(records);
    }
    /// <summary>
    /// If no record list has been received, this returns early, so no record is added, pending
    /// awards stay unchanged and ArenaEnded is not raised.
    /// </summary>
    public void DoArenaEnded(S2CArenaEnded end)
    {
        if (m_Records == null)
            return;

        PBArenaRecord ar = new PBArenaRecord();
        ar.adversary = end.adversary;
        ar.order = end.order;
        ar.type = end.result;
        ar.before_order = end.before_order;
        // Inserting at index 0 keeps the list newest-first.
        m_Records.Insert(0, ar);
        // Trims from the end, dropping the oldest: 4 stored plus 1 inserted gives 5, and
        // RemoveRange(4, 1) removes the last entry.
        if (m_Records.Count > m_MaxArenaRecord)
        {
            m_Records.RemoveRange(m_MaxArenaRecord, m_Records.Count - m_MaxArenaRecord);
        }
        // An end message with a null or empty award list leaves the earlier pending awards in
        // place.
        if (end.awards != null && end.awards.Count > 0)
            m_AsyncAwards = end.awards;

        if (ArenaEnded != null)
            ArenaEnded(end);
    }
    public void DoConovyWrestEnded(S2CConvoyWrestEnd end)
    {
        if (end.awards != null && end.awards.Count > 0)
            m_AsyncAwards = end.awards;
        if (ConovyWrestEnded != null)
            ConovyWrestEnded(end);
    }
    public void DoWorldWarPviEnd(S2CWorldWarPviEnd end)
    {
        if (end.awards != null && end.awards.Count > 0)
            m_AsyncAwards = end.awards;
        if (WorldWarPviEnd != null)
            WorldWarPviEnd(end);
    }
    /// <summary>
    /// Unlike the arena, convoy and world-war end handlers, this one does not touch AsyncAwards.
    /// </summary>
    public void DoMercenaryTrialEnd(S2CMercenaryBattleEnd end)
    {
        if (MercenaryTrialEnd != null)
            MercenaryTrialEnd(end);
    }
    /// <summary>
    /// The setter lets callers replace or clear the pending awards directly.
    /// </summary>
    public List<PBAward> AsyncAwards
    {
        get { return m_AsyncAwards; }
        set { m_AsyncAwards = value; }
    }
    public int PvpCount
    {
        get { return m_PvpCount; }
    }
    public void DoPvpCountChanged(int count)
    {
        m_PvpCount = count;
        if (PvpCountChanged != null)
            PvpCountChanged(count);
    }
    /// <summary>
    /// The setter changes the count without raising ArenaCountChanged; only DoArenaCountChanged
    /// notifies listeners.
    /// </summary>
    public int ArenaCount
    {
        get { return m_ArenaCount; }
        set { m_ArenaCount = value; }
    }
    public void DoArenaCountChanged(int count)
    {
        m_ArenaCount = count;
        if (ArenaCountChanged != null)
            ArenaCountChanged(count);
    }
    public void DoPvpEnterZSZZ()
    {
        if (PvpEnterZSZZ != null)
            PvpEnterZSZZ();
    }
    public void DoZSZZEnterMatch()
    {
        if (ZSZZEnterMatch != null)
            ZSZZEnterMatch();
    }
    public void DoZSZZQuitMatch()
    {
        if (ZSZZQuitMatch != null)
            ZSZZQuitMatch();
    }
    public void DoZSZZMatchSuccess(S2CRoomPvpMatchSuccess data)
    {
        if (ZSZZMatchSuccess != null)
            ZSZZMatchSuccess(data);
    }
    public void DoLadderQuitMatch()
    {
        if (LadderQuitMatch != null)
            LadderQuitMatch();
    }
    public void DoLadderEnterMatch()
    {
        if (LadderEnterMatch != null)
            LadderEnterMatch();
    }
    public void DoLadderMatchSuccess(S2CRoomPvpMatchSuccess data)
    {
        if (LadderMatchSuccess != null)
            LadderMatchSuccess(data);
    }
    public int PvpWinCount
    {
        get { return m_PvpWinCount; }
    }
    public int PvpLostCount
    {
        get { return m_PvpLostCount; }
    }
    /// <summary>
    /// Both tallies are overwritten from the message, not incremented.
    /// </summary>
    public void DoPvpInfoChanged(PBPvpInfo info)
    {
        m_PvpWinCount = info.win_count;
        m_PvpLostCount = info.lose_count;
        if (PvpInfoChanged != null)
            PvpInfoChanged(info);
    }
    /// <summary>
    /// A plain stored value with no change event.
    /// </summary>
    public int Prestige
    {
        get { return m_Prestige; }
        set { m_Prestige = value; }
    }
    public void DoEnterPvpPractice()
    {
        if (EnterPvpPractice != null)
            EnterPvpPractice();
    }
    /// <summary>
    /// The state and the end data are passed to handlers unchanged.
    /// </summary>
    public void DoSevenPvpChange(int state, SevenPKEndData datas)
    {
        if (null != SevenPvpChange)
        {
            SevenPvpChange(state, datas);
        }
    }
    public void DoSevenPvpEnd()
    {
        if (SevenPvpEnd != null)
        {
            SevenPvpEnd();
        }
    }
    public void DoOnSevenPvpQuickEnd()
    {
        if (null != SevenPvpQuickEnd)
        {
            SevenPvpQuickEnd();
        }
    }

    public void DoOnSevenPvpQuickEnter()
    {
        if (null != SevenPvpQuickEnter)
        {
            SevenPvpQuickEnter();
        }
    }

    public void DoOnSevenPvpQuickStart()
    {
        if (null != SevenPvpQuickStart)
        {
            SevenPvpQuickStart();
        }
    }
 

}
