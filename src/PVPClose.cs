/*
 * Handles the close button of the PVP screens. Depending on which room, match or mode is active,
 * it first tells the server to leave. It then hides the PVP panels and loads the configured level.
 * The checks run in a fixed order: room panel, practice mode, ZSZZ match, ladder match. GoPractice
 * leaves the ZSZZ match view and returns to the individual practice hall.
 */
using UnityEngine;

public class PVPClose : MonoBehaviour {
    public GameObject m_PvpRoom;
    public GameObject m_PvpBack;
    public GameObject m_PvpRoleInfo;
    public GameObject m_PvpHall;
    public GameObject m_PvpAsync;
    public PVPZSZZController mPvpZSZZ;
    public PVPLadderController mPvpLadder;
    public EClientState state;
    public bool async;
    public string levelName;
    
    void OnClose()
    {
        // Inside a room, the player's own entry is matched by role id. A ready player quits, an
        // unready one only leaves the room, and no level is loaded.
        if (m_PvpRoom.activeSelf)
        {
            foreach (PVPRoomPlayer playerInfo in PVPController.mSelf.PvpMgr.Players)
            {
                //监测 是自己
                if (playerInfo.m_Attr != null && playerInfo.m_Attr.role_id == Client.ClientRole.role_id)
                {
                    if (playerInfo.m_bReady)
                    {
                        CClientSendMessage.SendPvpQuit();
                    }
                    else
                    {
                        CClientSendMessage.SendPvpOutRoom();
                    }
                    break;
                }
            }
        }
        else
        {
            // Closing practice only restores the normal room type and re-enters practice. The
            // early return also skips the activity and seven-PK cleanup at the end.
            if (Client.Pvp.RoomTP == PVP_RoomType.TP_Pvp_Practice)
            {
                Client.Pvp.RoomTP = PVP_RoomType.TP_Pvp;
                Client.Pvp.DoEnterPvpPractice();
                return;
            }
            // A pending match is cancelled instead of hiding the panels. LoadLevel still runs
            // after any of these three branches.
            if(mPvpZSZZ.gameObject.activeSelf && mPvpZSZZ.bEnterMatch)
            {
                CClientSendMessage.SendZSZZQuitMatch();
            }
            else if(mPvpLadder.gameObject.activeSelf && mPvpLadder.bEnterMatch)
            {
                CClientSendMessage.SendLadderQuitMatch();
            }
            else
            {
                if (m_PvpBack.activeSelf)
                {
                    m_PvpBack.SetActive(false);
                }
                if (m_PvpRoleInfo.activeSelf)
                {
                    m_PvpRoleInfo.SetActive(false);
                }
                if (m_PvpHall.activeSelf)
                {
                    m_PvpHall.SetActive(false);
                }
                if (m_PvpAsync.activeSelf)
                {
                    m_PvpAsync.SetActive(false);
                }
            }
            LoadLevel();
        }

        // Reached after both room closes and non-practice closes.
        if (ActivityManager.ActivityData != null)
            ActivityManager.ActivityData = null;
        if (Client.PvpSevenMgr.SevenPKState == ENUM_SEVENPK_STATE.Ready)
            CClientSendMessage.SendSevenPKLeaveMessage();
    }
    // 退回个人场
    void GoPractice()
    {
        CClientSendMessage.SendZSZZQuitMatch();
        Client.Pvp.RoomTP = PVP_RoomType.TP_Pvp;
        m_PvpHall.SetActive(true);
        mPvpZSZZ.gameObject.SetActive(false);
        m_PvpRoleInfo.SetActive(true);
        Client.Pvp.DoEnterPvpPractice();
    }

    void LoadLevel()
    {
        // An empty levelName loads nothing. Unused assets are unloaded only after a load call.
        if (!string.IsNullOrEmpty(levelName))
        {
            if (async)
                Client.Instance.AsyncLoadLevel(levelName, state);
            else
               Client.Instance.LoadLevel(levelName, state);
            Resources.UnloadUnusedAssets();
        }
    }
}
