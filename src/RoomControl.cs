/*
 * Drives the multiplayer PVE room panel: it fills seat controls from server room data, tracks
 * which seat belongs to the local role and whether that role is the room master, and sends seat
 * and start requests back. Display and DisplayCreate reset the seats and set m_CurrSeat and
 * m_bRoomer. RoomSeatOperate and OperateRoomSeat apply later per-seat updates and refresh the
 * button label from that state. Between Start and OnDestroy it listens for room ping notifications
 * and every three seconds sends its own ping and shows it locally. Seat indices from the server
 * map directly to positions in CRoomSeats.
 */
using UnityEngine;
using net_protocol;

public class RoomControl : MonoBehaviour
{
    public UILabel ButtonLabel;
    public RoomSeatControl[] CRoomSeats;

    public GameObject BeginButton;
    public UITalkButton TalkButton;
    /// <summary>
    /// The seat showing the local role; null until a display call finds it, and cleared when the
    /// panel is hidden or destroyed.
    /// </summary>
    private RoomSeatControl m_CurrSeat =null;

    /// <summary>
    /// True when the local role is the room master; it selects between the start request and the
    /// ready toggle in OnClickBegin, and picks the label text.
    /// </summary>
    bool m_bRoomer = false;
    int m_iRoomId = 0;
    int m_iSceneId = 0;

    /// <summary>
    /// 有关文本
    /// </summary>
    string[] mPingText = null;

    /// <summary>
    /// The subscription made here is removed in OnDestroy, which also cancels the repeating call;
    /// the first call runs after one second, then every three seconds.
    /// </summary>
    void Start()
    {
        Client.Instance.RoomPingNotify += OnRoomPingNotify;
        InvokeRepeating("ChangeSelfText", 1.0f, 3.0f);
    }

    private void OnRoomPingNotify(long roleid, int time)
    {
        PVPPing.changeText(CRoomSeats, roleid, time);
    }

    /// <summary>
    /// Sends the local ping twice, once as a room broadcast and once as a player ping message, then
    /// applies the same value to the seat display locally.
    /// </summary>
    private void ChangeSelfText()
    {
        UsPingNotify notify;
        notify.time = Client.Instance.netPing;
        notify.role_id = Client.ClientRole.role_id;

        Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_ROOM_BROADCAST, NetOpcodes_S2CEnum.S2C_ROOOM_PING_NOTIFY, UsStructTo.StructToBytes(notify));


        PBInt pbping = new PBInt();
        pbping.int_value = Client.Instance.netPing;

        Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_PLAYER_PING_TIME, pbping);
        OnRoomPingNotify(Client.ClientRole.role_id, Client.Instance.netPing);
    }

    void OnDestroy()
    {
        Client.Instance.RoomPingNotify -= OnRoomPingNotify;
        CancelInvoke("ChangeSelfText");
        m_CurrSeat = null;
    }

    /// <summary>
    /// Role flags are reset before the message is read, so a null message or a room id of 0 or less
    /// leaves m_bRoomer false and m_CurrSeat null without showing the panel. Seat i of room_seats
    /// fills CRoomSeats[i]; server seats beyond the array length are skipped.
    /// </summary>
    public void Display(S2CPveEnterRoom enterRoom)
    {
        m_bRoomer = false;
        m_CurrSeat = null;
        if( enterRoom != null )
        {
            m_iRoomId = enterRoom.room_id;
            if (m_iRoomId > 0)
            {
                Visible = true;
                if (CRoomSeats != null)
                {
                    // Every seat and its RoleId are cleared first, so a seat missing from the
                    // message does not keep a previous occupant.
                    foreach (RoomSeatControl seat in CRoomSeats)
                    {
                        if (seat != null)
                        {
                            seat.DisplayPlayerOperate(this, false, false);
                            seat.RoleId = 0;
                        }
                    }
                }
                if (enterRoom.room_seats != null )
                {
                    for (int i = 0; i < enterRoom.room_seats.Count; i++)
                    {
                        PBPveRoomSeat rbSeat = enterRoom.room_seats[i];
                        if (rbSeat != null)
                        {
                            if (i < CRoomSeats.Length)
                            {
                                RoomSeatControl seat = CRoomSeats[i];
                                // When the local role is found, its seat and index are recorded in
                                // m_CurrSeat and Client.Instance.PveRoomIndex. The master flag can
                                // only switch m_bRoomer on here, since it was reset at the start.
                                if (rbSeat.player != null && rbSeat.player.role_id == Client.ClientRole.role_id)
                                {
                                    if (rbSeat.isMaster == 1)
                                    {
                                        m_bRoomer = true;
                                    }
                                    m_CurrSeat = seat;
                                    Client.Instance.PveRoomIndex = i;
                                }
                                seat.Display(this, rbSeat);
                            }
                        }
                    }
                }
                SetButtonLabel();
                SetTalkButton();
            }
        }
    }

    /// <summary>
    /// Linear search by reference. Returns -1 for a null seat, a null array or a seat not in the
    /// array, and that -1 is then passed on in seat messages.
    /// </summary>
    public int GetIndexSeat(RoomSeatControl seat)
    {
        if( seat != null && CRoomSeats != null )
        {
            for (int i = 0; i < CRoomSeats.Length; i++)
            {
                if (CRoomSeats[i] == seat)
                {
                    return i;
                }
            }
        }
        return -1;
    }
    
    /// <summary>
    /// Used when the local role creates a room: it becomes master, seat 0 shows the creator and the
    /// label gets the master text. A roomId of 0 or less is ignored.
    /// </summary>
    public void DisplayCreate(int sceneid , int roomId)
    {
        if (roomId > 0)
        {
            m_bRoomer = true;
            m_iRoomId = roomId;
            m_iSceneId = sceneid;
            Visible = true;
            m_CurrSeat = null;
            if (CRoomSeats != null)
            {
                foreach (RoomSeatControl seat in CRoomSeats)
                {
                    if (seat != null)
                    {
                        seat.DisplayPlayerOperate(this, false, false);
                    }
                }
                if (CRoomSeats.Length > 0)
                {
                    CRoomSeats[0].DisplayCreater(this);
                    if (BeginButton != null)
                    {
                        BeginButton.SetActive(m_bRoomer);
                    }
                    if (ButtonLabel != null)
                    {
                        ButtonLabel.text = CDataMgr.GetText(EClientText.E_CT_30031);
                    }
                }
            }
            SetTalkButton();
        }
        
    }

    /// <summary>
    /// The master always gets the master text. Otherwise the label follows the local seat: ready
    /// shows one text and not-ready another. Any other status, or no local seat, leaves the label
    /// unchanged.
    /// </summary>
    public void SetButtonLabel()
    {
        if (ButtonLabel != null )
        {
            if (m_bRoomer)
            {
                ButtonLabel.text = CDataMgr.GetText(EClientText.E_CT_30031);
            }
            else if (m_CurrSeat != null)
            {
                if (m_CurrSeat.Status == (int)RoomSeatFlag.ROOMSEAT_READY)
                {
                    ButtonLabel.text = CDataMgr.GetText(EClientText.E_CT_5);
                }
                else if (m_CurrSeat.Status == (int)RoomSeatFlag.ROOMSEAT_NONREADY)
                {
                    ButtonLabel.text = CDataMgr.GetText(EClientText.E_CT_4016);
                }
            }
        }
    }
	/// <summary>
	/// Rooms the seat operate.
	/// 显示房间的状态
	/// </summary>
	/// <param name="roomSeat">Room seat.</param>
	public void RoomSeatOperate(PBPveRoomSeat roomSeat)
    {
        // order indexes the seat array, and out-of-range orders are ignored. For the local role,
        // m_bRoomer is reset and then set from isMaster, so a master change in either direction is
        // picked up.
        if (roomSeat != null && CRoomSeats != null)
        {
            if (roomSeat.order >= 0 && roomSeat.order < CRoomSeats.Length)
            {
                RoomSeatControl seat = CRoomSeats[roomSeat.order];
                if (roomSeat.player != null && roomSeat.player.role_id == Client.ClientRole.role_id)
                {
                    m_CurrSeat = seat;
                    m_bRoomer = false;
                    if (roomSeat.isMaster == 1)
                    {
                        m_bRoomer = true;
                    }
                }
                seat.Display(this, roomSeat);
                SetButtonLabel();
            }
        }
    }
	/// <summary>
	/// 服务器给客户端发送的改变消息
	/// </summary>
	/// <param name="seatId">Seat identifier.</param>
	/// <param name="state">State.</param>
    public bool OperateRoomSeat(int seatId, int state)
    {
        // Closed and can-invite states clear the seat's display. The method returns true only when
        // the seat's RoleId still equals the local role after that update. Any other state is
        // stored as Status, shows the ready icon only for ready, and refreshes the label.
        if (CRoomSeats != null)
        {
            if (seatId >= 0 && seatId < CRoomSeats.Length)
            {
                RoomSeatControl seat = CRoomSeats[seatId];
                if( seat != null )
                {
                    if (state == (int)RoomSeatFlag.ROOMSEAT_CLOSED || state == (int)RoomSeatFlag.ROOMSEAT_CAN_INVITE)
                    {
                        if (state == (int)RoomSeatFlag.ROOMSEAT_CLOSED)
                        {
                            seat.SetClose(true);
                        }
                        else
                        {
                            seat.DisplayPlayerOperate(this, false, false);
                        }
                        if (seat.RoleId == Client.ClientRole.role_id)
                        {
                            return true;
                        }
                    }
                    else
                    {
                        seat.Status = state;
                        seat.UIReadyImg.gameObject.SetActive(state == (int)RoomSeatFlag.ROOMSEAT_READY);
                        SetButtonLabel();
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Only the master acts. A click cycles the seat: an occupied open seat is emptied, an empty
    /// open seat is closed and a closed seat is reopened. Each step sets Status through SetClose.
    /// </summary>
    public void OnRoomSeatClose(RoomSeatControl roomSeat)
    {
        if (m_bRoomer && roomSeat != null)
        {
            if (roomSeat.Status != (int)RoomSeatFlag.ROOMSEAT_CLOSED)
            {
                if (roomSeat.RoleId > 0)
                {
                    roomSeat.DisplayPlayerOperate(this, false, false);
                }
                else
                {
                    roomSeat.DisplayPlayerOperate(this, false, true);
                }
            }
            else
            {
                roomSeat.SetClose(false);
            }
            // The status sent is the one SetClose just set, so this must follow the display
            // change; RoleId is cleared only after sending.
            CClientSendMessage.SendPveOperateRoomSeat(m_iRoomId, GetIndexSeat(roomSeat), roomSeat.Status);
            roomSeat.RoleId = 0;
        }
    }

    /// <summary>
    /// Scene and session flags are cleared on both paths. The master sends a start request. Anyone
    /// else toggles their own seat between not-ready and ready, updates the icon and label, then
    /// sends the new status.
    /// </summary>
    public void OnClickBegin()
    {
        Client.CurrentScene.IsPveMoreServer = false;
        Client.CurrentScene.IsTower = false;
        Client.Instance.PveLocalSessionID = 0;
        Client.Instance.PveSessionID = 0;
        if (m_bRoomer)
        {
            CClientSendMessage.SendPveMoreRoomStart(m_iRoomId);
        }
        else
        {
            if (m_CurrSeat != null)
            {
                if (m_CurrSeat.Status == (int)RoomSeatFlag.ROOMSEAT_NONREADY)
                {
                    m_CurrSeat.Status = (int)RoomSeatFlag.ROOMSEAT_READY;
                }
                else if (m_CurrSeat.Status == (int)RoomSeatFlag.ROOMSEAT_READY)
                {
                    m_CurrSeat.Status = (int)RoomSeatFlag.ROOMSEAT_NONREADY;
                }
                m_CurrSeat.UIReadyImg.gameObject.SetActive( m_CurrSeat.Status == (int)RoomSeatFlag.ROOMSEAT_READY);

            }
            SetButtonLabel();
            if (m_CurrSeat != null)
            {
                CClientSendMessage.SendPveOperateRoomSeat(m_iRoomId, GetIndexSeat(m_CurrSeat), m_CurrSeat.Status);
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
    /// <summary>
    /// Hiding also drops m_CurrSeat, so the local seat must be found again by a display call.
    /// </summary>
    public bool Visible
    {
        get
        {
            return this.gameObject.active;
        }
        set
        {
            this.gameObject.SetActive(value);
            if (!value)
            {
                m_CurrSeat = null;
            }
        }
    }

    /// <summary>
    /// Only the master gets the talk button set up, with the room chat channel, scene and room ids;
    /// for anyone else it is hidden.
    /// </summary>
    void SetTalkButton()
    {
        if (m_bRoomer)
        {
            TalkButton.InitTalkInfo((int)EChatChanel.E_Chat_MP_Room, m_iSceneId, m_iRoomId);
        }
        else
        {
            TalkButton.gameObject.SetActive(false);
        }
    }
}
