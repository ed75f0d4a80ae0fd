/*
 * Holds the local player's PvP room state: whether they own the room, whether they are ready, the
 * scene id, the mode type, the room name and the player list. Players returns the stored list
 * itself, so edits by callers change the roster. Clear resets ownership, readiness and the list,
 * but keeps the scene id, type and room name.
 */
using System;
using System.Collections.Generic;

public class PVPManager
{
    private List<PVPRoomPlayer> m_Players = new List<PVPRoomPlayer>();
    private bool m_bMaster = false;
    private int m_curSceneId = 0;
    private bool m_bReady = false;
    private int m_PvpType = 0;
    //大乱斗房间名字
    private string m_strRoomName;

    public bool IsMaster
    {
        get { return m_bMaster; }
        set { m_bMaster = value; }
    }
    public int CurSceneId
    {
        get { return m_curSceneId; }
        set { m_curSceneId = value; }
    }
    public bool IsReady
    {
        get { return m_bReady; }
        set { m_bReady = value; }
    }
    public int Type
    {
        get { return m_PvpType; }
        set { m_PvpType = value; }
    }
    public string RoomName
    {
        get { return m_strRoomName; }
        set { m_strRoomName = value; }
    }
    public List<PVPRoomPlayer> Players
    {
        get { return m_Players; }
    }

    public void Clear()
    {
        m_bMaster = false;
        m_bReady = false;
        m_Players.Clear();
    }
}
