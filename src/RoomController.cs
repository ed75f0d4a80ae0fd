/*
 * Runs the room screen for a multi-seat room. Display rebuilds every seat from the server's player
 * list and records whether the local role is the owner and which seat it holds; DisplayCreate does
 * the same for a room the local role has just created. Those two fields drive SetButtonLabel and
 * OnClickBegin: the owner starts the game, and other players toggle ready. OperateRoomSeat and
 * KickPlayer apply later seat changes, and OnRoomSeatClose lets the owner kick, close or reopen a
 * seat. A repeating timer broadcasts the local ping for as long as the screen exists.
 */
using UnityEngine;
using net_protocol;

/// <summary>
/// 房间界面控制器
/// </summary>
public class RoomController : MonoBehaviour
{
    public GameObject BeginButton;
    public UILabel ButtonLabel;
    public RoomSeatController[] CRoomSeats;
    /// <summary>
    /// The local role's seat, found by Display. It is null until then and whenever the screen is
    /// hidden.
    /// </summary>
    private RoomSeatController m_CurrSeat;

    string[] mPingText;

    private bool m_bRoomer = false;//表示自己是否为房主
    private int m_iRoomId = 0;
    private void Start()
    {
        Singleton<Client>.Instance.RoomPingNotify += OnRoomPingNotify;
        // Starts after 1 s and repeats every 3 s, until OnDestroy cancels it by the same method
        // name.
        InvokeRepeating("ChangeSelfText", 1, 3);
    }

    void OnRoomPingNotify(long roleid, int time)
    {
        // Used both for pings received from the room and for the local role's own value.
        PVPPing.changeText(CRoomSeats, roleid, time);
    }

    void ChangeSelfText()
    {
        UsPingNotify ping;
        ping.time = Singleton<Client>.Instance.netPing;
        ping.role_id = Client.ClientRole.role_id;

        // Broadcasts the local ping struct to the rest of the room.
        Client.NetWork.SendNetMessage(
            NetOpcodes_C2SEnum.C2S_ROOM_BROADCAST,
            NetOpcodes_S2CEnum.S2C_ROOOM_PING_NOTIFY,
            UsStructTo.StructToBytes(ping));


        PBInt pingNotify = new PBInt();
        pingNotify.int_value = Singleton<Client>.Instance.netPing;
        // Also reports the same ping time to the server as the player's own.
        Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_PLAYER_PING_TIME, pingNotify);

        // Shows the local value on the player's own seat at once.
        this.OnRoomPingNotify(Client.ClientRole.role_id, Singleton<Client>.Instance.netPing);
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.RoomPingNotify -= OnRoomPingNotify;
        CancelInvoke("ChangeSelfText");
        m_CurrSeat = null;
    }

    public void Display(S2CRooomPlayers Players)
    {
        // Owner flag and seat are reset first. If a reply lacks the local player, both stay
        // cleared, and a non-owner's button label is left as it was.
        m_bRoomer = false;
        m_CurrSeat = null;
        if (Players != null)
        {
            m_iRoomId = Players.room.id;
            // A room id of 0 or less leaves the screen untouched, apart from the reset fields.
            if (m_iRoomId > 0)
            {
                Visible = true;
                if (CRoomSeats != null)
                {
                    foreach (RoomSeatController seat in CRoomSeats)
                    {
                        if (seat != null)
                        {
                            // Every seat is cleared before players are placed, so seats of players
                            // who have left end up empty.
                            seat.DisplayPlayerOperate(this, false);
                            seat.RoleId = 0;
                        }
                    }
                }
                if (Players.players != null)
                {
                    for (int i = 0; i < Players.players.Count; i++)
                    {
                        PBRooomPlayer roomPlayer = Players.players[i];
                        if (roomPlayer != null && i < CRoomSeats.Length && roomPlayer.seat >= 0)
                        {
                            // Players are placed by their own seat number, not by their position
                            // in the list.
                            RoomSeatController seat = CRoomSeats[roomPlayer.seat];
                            //自己
                            if (roomPlayer.player != null && roomPlayer.player.role_id == Client.ClientRole.role_id)
                            {
                                if (roomPlayer.isMaster == 1)
                                {
                                    m_bRoomer = true;
                                }
                                seat.Status = roomPlayer.state;
                                //记录当前玩家位置
                                m_CurrSeat = seat;
                                // PveRoomIndex gets the player's position in the list, which can
                                // differ from the seat number.
                                Singleton<Client>.Instance.PveRoomIndex = i;
                            }
                            seat.Display(this, roomPlayer);
                        }
                    }
                    //多人PVE，根据城堡等级设置关闭位置
                    if (Players.room.seat_state != null)
                    {
                        for (int i = 0; i < Players.room.seat_state.Count; i++)
                        {
                            int state = Players.room.seat_state[i];
                            // A seat state of 1 closes that seat; any other value leaves the seat
                            // as set above.
                            if (state == 1)
                            {
                                CRoomSeats[i].SetClose(true);
                            }
                        }
                    }
                }
                SetButtonLabel();
            }
        }
    }

    
    public int GetIndexSeat(RoomSeatController seat)
    {
        if (seat != null && CRoomSeats != null)
        {
            for (int i = 0; i < CRoomSeats.Length; i++)
            {
                if (CRoomSeats[i] == seat)
                {
                    return i;
                }
            }
        }
        // Returns -1 when the seat is null, not in CRoomSeats, or CRoomSeats is null.
        // OnRoomSeatClose sends this index to the server.
        return -1;
    }

    /// <summary>
    /// 显示当前房间自己为房主
    /// </summary>
    /// <param name="roomId"></param>
    public void DisplayCreate(int roomId)
    {
        if (roomId > 0)
        {
            // The creator is always the owner, so only seat 0 is filled and the start text is set
            // directly.
            m_bRoomer = true;
            m_iRoomId = roomId;
            Visible = true;
            m_CurrSeat = null;

            if (CRoomSeats != null)
            {
                foreach (RoomSeatController seat in CRoomSeats)
                {
                    if (seat != null)
                    {
                        seat.DisplayPlayerOperate(this, false);
                    }
                }
                if (CRoomSeats.Length > 0)
                {
                    CRoomSeats[0].DisplayCreater(this);
                    if (BeginButton != null)
                    {
                        BeginButton.SetActive(m_bRoomer);//房主是开始按钮
                    }
                    if (ButtonLabel != null)
                    {
                        ButtonLabel.text = CDataMgr.GetText(EClientText.E_CT_4015);//"开始"
                    }
                }
            }
        }
    }

    /// <summary>
    /// 设置开始按钮文本
    /// </summary>
    public void SetButtonLabel()
    {
        if (ButtonLabel != null)
        {
            // For non-owners the label follows the seat's status. A status other than the two
            // ready values leaves the label unchanged, and so does a missing seat.
            if (m_bRoomer)
            {
                ButtonLabel.text = CDataMgr.GetText(EClientText.E_CT_4015);//"开始"
            }
            else if (m_CurrSeat != null)
            {
                if (m_CurrSeat.Status == EStatus.E_STATUS_READY)
                {
                    ButtonLabel.text = CDataMgr.GetText(EClientText.E_CT_5);//"准备"
                }
                else if (m_CurrSeat.Status == EStatus.E_STATUS_NO_READY)
                {
                    ButtonLabel.text = CDataMgr.GetText(EClientText.E_CT_4016);//"取消准备"
                }
            }
        }
    }


    /// <summary>
    /// 操作一个房间位置
    /// </summary>
    /// <returns>状态是否发生变化true</returns>
    public bool OperateRoomSeat(int seatId, int state)
    {
        if (CRoomSeats != null && seatId >= 0 && seatId < CRoomSeats.Length)
        {
            RoomSeatController roomSeat = CRoomSeats[seatId];
            if (roomSeat != null)
            {
                //离开，关闭，去掉玩家sprite
                if (state == EStatus.E_STATUS_ROOM_CLOSED || state == EStatus.E_STATUS_ROOM_ATACK)
                {
                    if (state == EStatus.E_STATUS_ROOM_CLOSED)
                    {
                        roomSeat.SetClose(true);
                    }
                    else
                    {
                        roomSeat.DisplayPlayerOperate(this, false);
                    }
                    // Returns true only when the emptied seat held the local role, which tells the
                    // caller that the local player was the one removed.
                    if (roomSeat.RoleId == Client.ClientRole.role_id)
                    {
                        return true;
                    }
                }
                else
                {
                    // Any other state is stored, and the ready image shows only for the ready
                    // state.
                    roomSeat.Status = state;
                    roomSeat.UIReadyImg.gameObject.SetActive(state == EStatus.E_STATUS_READY);
                    SetButtonLabel();
                }
            }
        }
        return false;
    }
    /// <summary>
    /// 操作房间，开启与关闭
    /// </summary>
    /// <param name="roomSeat"></param>
    public void OnRoomSeatClose(RoomSeatController roomSeat)
    {
        // Only the owner may act on seats. Each branch updates the seat locally and then tells the
        // server.
        if (m_bRoomer && roomSeat != null)
        {
            if (roomSeat.Status != EStatus.E_STATUS_ROOM_CLOSED)
            {
                // An occupied seat is emptied and its player kicked; an empty seat is closed with
                // state 1.
                if (roomSeat.RoleId > 0)
                {
                    roomSeat.DisplayPlayerOperate(this, false);
                    CClientSendMessage.SendKickPlayer(roomSeat.RoleId);
                }
                else
                {
                    roomSeat.DisplayPlayerOperate(this, false, true);
                    CClientSendMessage.SendRoomSeatOpearter(GetIndexSeat(roomSeat), 1);
                }
            }
            else
            {
                // A closed seat is reopened with state 0.
                roomSeat.SetClose(false);
                CClientSendMessage.SendRoomSeatOpearter(GetIndexSeat(roomSeat), 0);
            }
            // RoleId is cleared in every branch, so the seat counts as empty afterwards.
            roomSeat.RoleId = 0;
        }
    }

    public void OnClickBegin()
    {
        // These scene flags and session ids are reset for both the owner and other players before
        // anything else happens.
        Client.CurrentScene.IsPveMoreServer = false;// 我要玩PVE，标记为个人游戏
        Client.CurrentScene.IsTower = true;
        Singleton<Client>.Instance.PveLocalSessionID = 0;
        Singleton<Client>.Instance.PveSessionID = 0;

        if (m_bRoomer)
        {
            // The owner only asks the server to start; the owner's seat status does not change.
            Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_ROOOM_START_GAME);
        }
        else
        {
            if (m_CurrSeat != null)
            {
                // Toggles between not-ready and ready; for example, not-ready becomes ready and
                // the ready image appears. Any other status stays as it is and is resent
                // unchanged.
                if (m_CurrSeat.Status == EStatus.E_STATUS_NO_READY)
                {
                    m_CurrSeat.Status = EStatus.E_STATUS_READY;
                }
                else if (m_CurrSeat.Status == EStatus.E_STATUS_READY)
                {
                    m_CurrSeat.Status = EStatus.E_STATUS_NO_READY;
                }
                m_CurrSeat.UIReadyImg.gameObject.SetActive(m_CurrSeat.Status == EStatus.E_STATUS_READY);
            }
            SetButtonLabel();
            // The ready status is only sent when Display has found the local player.
            if (m_CurrSeat != null)
            {
                CClientSendMessage.SendRoomReady(m_CurrSeat.Status);
            }
        }
    }

    public void KickPlayer(long roleid)
    {
        foreach (RoomSeatController seat in CRoomSeats)
        {
            // Only the first seat holding this role id is cleared.
            if (seat != null && seat.RoleId == roleid)
            {
                seat.DisplayPlayerOperate(this, false);
                seat.RoleId = 0;
                break;
            }
        }
    }

    public int CurrRoomId
    {
        get
        {
            return m_iRoomId;
        }
    }

    public bool Visible
    {
        get
        {
            return gameObject.active;
        }
        set
        {
            gameObject.SetActive(value);
            if (!value)
            {
                // Clearing the seat on hide keeps SetButtonLabel and OnClickBegin from acting on a
                // stale seat until Display runs again.
                m_CurrSeat = null;
            }
        }
    }
}
