/*
 * Tracks one gang-battle participant's timer and decides whether that participant can be fought.
 * The constructor looks up the shared PBGangBattlePlayer through Client.GangMgr, so the battle
 * snapshot must already be loaded. State changes written into that snapshot object are what
 * GetState and CanBattle later read.
 */
using System;
using UnityEngine;

public class CPlayInfo
{
    public Int64 SessionID;
    public net_protocol.PBGangBattlePlayer Player;
    public DateTime BeginTime;
    public DateTime EndTime;

    public CPlayInfo(Int64 seid, ENUM_PLAYER_STATE state, DateTime bt, int secs)
    {
        SessionID = seid;
        Player = Client.GangMgr.GetBattlePlayer(SessionID);
        BeginTime = bt;
        // EndTime is BeginTime plus secs. UpdatePlayerInfo passes 0 or -1, so GetFreeTime is
        // already at or below zero.
        EndTime = BeginTime.AddSeconds(secs);
    }

    public void SetData(ENUM_PLAYER_STATE state, DateTime bt, int secs)
    {
        SetState(state);
        BeginTime = bt;
        EndTime = BeginTime.AddSeconds(secs);
    }

    public double GetFreeTime()
    {
        return (EndTime - DateTime.UtcNow).TotalSeconds;
    }

    public ENUM_PLAYER_STATE GetState()
    {
        return (ENUM_PLAYER_STATE)Player.player.state;
    }

    public void SetState(ENUM_PLAYER_STATE state)
    {
        if (Player != null && Player.player != null)
        {
            Player.player.state = (int)state;
        }
    }

    /// <summary>
    /// For the local role, NOENEMY and SOUL allow battle only once the timer has run out. For
    /// anyone else only the normal state counts.
    /// </summary>
    public bool CanBattle()
    {
        bool rel = false;

        if (Player == null || Player.player == null)
        {
            return rel;
        }

        if (Client.ClientRole.role_id == SessionID)
        {
            // 自己
            if (GetState() == ENUM_PLAYER_STATE.ENUM_PLAYER_STATE_NORAML)
            {
                rel = true;
            }
            else if (GetState() == ENUM_PLAYER_STATE.ENUM_PLAYER_STATE_NOENEMY
                || GetState() == ENUM_PLAYER_STATE.ENUM_PLAYER_STATE_SOUL)
            {
                if (GetFreeTime() <= 0)
                {
                    rel = true;
                }
            }
        }
        else
        {
            // 别人,附身状态不算
            if (GetState() == ENUM_PLAYER_STATE.ENUM_PLAYER_STATE_NORAML)
            {
                rel = true;
            }
        }

        return rel;
    }
}
