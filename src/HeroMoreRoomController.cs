/*
 * Shows the room panel: a row of seat widgets, owner or ready controls, and ping readouts. Seats
 * are built once in OnEnable from PveMoreType. They are filled by RefreshSeat from server seat
 * lists, or by SetMaster right after the local player creates a room. Both methods set bRoomer,
 * which decides what seat clicks and the begin button do. Every three seconds the panel broadcasts
 * the local ping to the room and shows it on the local seat, while RoomPingNotify shows other
 * players' pings. The integer constant classes at the end hold the UI, room and seat states these
 * controllers compare against.
 */
using System.Collections.Generic;

using UnityEngine;

public class HeroMoreRoomController : MonoBehaviour
{
    public GameObject BeginButton;
    public UITalkButton TalkButton;
    public UILabel ButtonLabel;

    public Transform SeatParent;    
    //-----------房间---------
    #region Uibind
    public GameObject RoomSeatPrefab;
    #endregion

    /// <summary>
    /// True when the local player owns the room. It is set by RefreshSeat from isMaster and by
    /// SetMaster.
    /// </summary>
    private bool bRoomer;
    private int mRoomId;
    private int mSceneId;
    private int mRoomPlayerCount;

    private List<HeroRoomSeatController> mSeatList = new List<HeroRoomSeatController>();

    public int RoomId
    {
        get { return mRoomId; }
    }

    void Start()
    {
        Singleton<Client>.Instance.RoomPingNotify += OnRoomPingNotify;
        InvokeRepeating("ChangeSelfText", 1f, 3f);
    }
    void OnEnable()
    {
        // Seats persist across disables and are built only the first time. PveMoreType 1 gives 4
        // seats and type 4 gives 2. Any other type keeps the current count, which starts at 0.
        if (mSeatList.Count == 0)
        {
            if (Client.CurrentScene.PveMoreType == 1)
            {
                mRoomPlayerCount = 4;
            }
            if (Client.CurrentScene.PveMoreType == 4)
            {
                mRoomPlayerCount = 2;
            }
            for (int i = 0; i < mRoomPlayerCount; i++)
            {
                CeateSeat(i);
            }
        }

    }
    void OnRoomPingNotify(long roleid, int time)
    {
        PVPPing.changeText(mSeatList, roleid, time);
    }
    /// <summary>
    /// Sends the local ping both as a room broadcast struct and as a player ping message, then
    /// applies it to the local seat directly.
    /// </summary>
    void ChangeSelfText()
    {
        UsPingNotify us;
        us.time = Singleton<Client>.Instance.netPing;
        us.role_id = Client.ClientRole.role_id;
        Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_ROOM_BROADCAST, NetOpcodes_S2CEnum.S2C_ROOOM_PING_NOTIFY, UsStructTo.StructToBytes(us));
        net_protocol.PBInt pTime = new net_protocol.PBInt();
        pTime.int_value = Singleton<Client>.Instance.netPing;
        Client.NetWork.SendNetMessage<net_protocol.PBInt>(NetOpcodes_C2SEnum.C2S_PLAYER_PING_TIME, pTime);
        OnRoomPingNotify(Client.ClientRole.role_id, Singleton<Client>.Instance.netPing);
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.RoomPingNotify -= OnRoomPingNotify;
        CancelInvoke("ChangeSelfText");
        mSeatList.Clear();
        mSeatList = null;
    }


    #region 房间
    void CeateSeat(int index)
    {
        // Stops if the component, its seat parent or the seat prefab is gone.
        if (this == null || this.gameObject == null || this.SeatParent == null || this.SeatParent.gameObject == null || this.RoomSeatPrefab == null)
            return;

        GameObject seatGo = NGUITools.AddChild(SeatParent.gameObject, RoomSeatPrefab);
        if (seatGo != null)
        {
            if (mRoomPlayerCount == 4)
            {
                // Four seats sit 220 apart around 0, at x = -330, -110, 110 and 330. Two seats sit
                // at x = -200 and 200.
                seatGo.transform.localPosition = new Vector3(-330 + 220 * index, -10, 0);
            }
            else if (mRoomPlayerCount == 2)
            {
                seatGo.transform.localPosition = new Vector3(-200 + 400 * index, -10, 0);
            }

            seatGo.transform.localScale = Vector3.one;
            HeroRoomSeatController ctr = seatGo.GetComponent<HeroRoomSeatController>();
            if (ctr != null)
            {
                ctr.DisplayPlayerOperate(false, false);
                // The handler indexes mSeatList by seat number, which lines up because seats are
                // added in creation order. Only the owner acts. An open seat with a player kicks
                // that player. An empty open seat is closed with operation 1, and a closed seat is
                // reopened with operation 0. The seat's local RoleId is then cleared until the
                // next RefreshSeat.
                ctr.SetClickHandle(index, delegate(int seat)
                {
                    if (bRoomer)
                    {
                        if (mSeatList[seat].Status != ERoomSeatStatus.E_CLOSE)
                        {
                            if (mSeatList[seat].RoleId > 0)
                            {
                                mSeatList[seat].DisplayPlayerOperate(false, false);
                                CClientSendMessage.SendKickPlayer(mSeatList[seat].RoleId);
                            }
                            else
                            {
                                mSeatList[seat].DisplayPlayerOperate(false, true);
                                CClientSendMessage.SendRoomSeatOpearter(seat, 1);
                            }
                        }
                        else
                        {
                            mSeatList[seat].SetClose(false);
                            CClientSendMessage.SendRoomSeatOpearter(seat, 0);
                        }
                        mSeatList[seat].RoleId = 0;
                    }
                });
                mSeatList.Add(ctr);
            }
        }
    }

    public void RefreshSeat(net_protocol.S2CRooomPlayers Players)
    {
        // Rebuilds all seat state from the server message. Every seat is cleared first, then each
        // seat index takes the player whose seat number equals it. Players whose seat numbers fall
        // outside the seat list are not shown.
        mSceneId = Players.room.secen_id;
        mRoomId = Players.room.id;
        bRoomer = false;
        for (int i = 0; i < mSeatList.Count; i++)
        {
            mSeatList[i].DisplayPlayerOperate(false, false);
            mSeatList[i].RoleId = 0;
        }
        for (int i = 0; i < mSeatList.Count; i++)
        {
            foreach (net_protocol.PBRooomPlayer player in Players.players)
            {
                if (player.seat == i)
                {
                    // Ownership is granted only when the local player's own entry has isMaster 1.
                    // Otherwise bRoomer stays false from the reset above.
                    if (player.player.role_id == Client.ClientRole.role_id)
                    {
                        if (player.isMaster == 1)
                        {
                            bRoomer = true;
                        }
                    }
                    mSeatList[i].SetData(player);
                    break;
                }
            }
        }
        if (Players.room.seat_state != null)
        {
            // A seat_state entry of 1 closes the seat at that index. The entries are read straight
            // into mSeatList, so seat_state must not be longer than the seat list.
            for (int i = 0; i < Players.room.seat_state.Count; i++)
            {
                if (Players.room.seat_state[i] == 1)
                {
                    mSeatList[i].SetClose(true);
                }
            }
        }
        SetButtonLabel();
        SetTalkButton();
    }

    private void SetTalkButton()
    {
        // The owner gets the talk button set up with type 4 and this scene and room. Other players
        // have it hidden.
        if (bRoomer)
        {
            TalkButton.InitTalkInfo(4, mSceneId, mRoomId);
        }
        else
        {
            TalkButton.gameObject.SetActive(false);
        }
    }

    private void SetButtonLabel()
    {
        if (ButtonLabel != null)
        {
            // The owner sees the start text. Others see the text for their own seat's status, and
            // a status other than ready or unready leaves the text as it was.
            if (bRoomer)
            {
                ButtonLabel.text = CDataMgr.GetText(EClientText.E_CT_4015);
            }
            else
            {
                for (int i = 0; i < mSeatList.Count; i++)
                {
                    if (mSeatList[i].RoleId == Client.ClientRole.role_id)
                    {
                        if (mSeatList[i].Status == ERoomSeatStatus.E_READY)
                        {
                            ButtonLabel.text = CDataMgr.GetText(EClientText.E_CT_5);
                        }
                        else if (mSeatList[i].Status == ERoomSeatStatus.E_UNREADY)
                        {
                            ButtonLabel.text = CDataMgr.GetText(EClientText.E_CT_4016);
                        }
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Called after the local player creates a room. The creator is placed in seat 0, so the seat
    /// list must not be empty here.
    /// </summary>
    public void SetMaster(net_protocol.PBRooom data)
    {
        mRoomId = data.id;
        mSceneId = data.secen_id;
        bRoomer = true;
        mSeatList[0].SetRoleMaster();
        for (int i = 1; i < mSeatList.Count; i++)
        {
            mSeatList[i].DisplayPlayerOperate(false, false);
        }
        SetTalkButton();
        ButtonLabel.text = CDataMgr.GetText(EClientText.E_CT_4015);
    }

    public void KickPlayer(long roleId)
    {
        // Clears only the operate display of the first seat holding that role. Its RoleId stays
        // until the next RefreshSeat.
        for (int i = 0; i < mSeatList.Count; i++)
        {
            if (mSeatList[i].RoleId == roleId)
            {
                mSeatList[i].DisplayPlayerOperate(false, false);
                break;
            }
        }
    }

    void OnClickBegin()
    {
        // Stores this room's scene and room ids and zeroes the PVE session ids on both the owner
        // path and the member path.
        Client.CurrentScene.IsPveMoreServer = false;
        Singleton<Client>.Instance.PveLocalSessionID = 0;
        Singleton<Client>.Instance.PveSessionID = 0;
        Client.CurrentScene.ID = mSceneId;
        Client.CurrentScene.RoomId = mRoomId;
        Client.PveMoreSceneMgr.CurrBattleSceneId = mSceneId;
        Client.PveMoreSceneMgr.CurrBattleRoomId = mRoomId;
        if (bRoomer)
        {
            // The owner's start request depends on PveMoreType. Type 1 uses SendPveMoreRoomStart
            // with the room id; other types send an empty start message.
            if (Client.CurrentScene.PveMoreType == 1)
            {
                CClientSendMessage.SendPveMoreRoomStart(mRoomId);
            }
            else
            {
                Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_ROOOM_START_GAME);
            }
        }
        else
        {
            for (int i = 0; i < mSeatList.Count; i++)
            {
                if (mSeatList[i].RoleId == Client.ClientRole.role_id)
                {
                    // A member's click toggles between unready and ready, so 0 becomes 1 and 1
                    // becomes 0. Any other status is left as it is but is still sent to the server
                    // with SendRoomReady.
                    if (mSeatList[i].Status == ERoomSeatStatus.E_UNREADY)
                    {
                        mSeatList[i].Status = ERoomSeatStatus.E_READY;
                    }
                    else if (mSeatList[i].Status == ERoomSeatStatus.E_READY)
                    {
                        mSeatList[i].Status = ERoomSeatStatus.E_UNREADY;
                    }
                    mSeatList[i].UIReadyImg.gameObject.SetActive(mSeatList[i].Status == ERoomSeatStatus.E_READY);
                    SetButtonLabel();
                    CClientSendMessage.SendRoomReady(mSeatList[i].Status);
                    break;
                }
            }
        }
    }
    #endregion
}

/// <summary>
/// UI states stored in PveMoreSceneMgr.CurrState. E_START_GAME has no case in
/// HeroMoreController.InitUI.
/// </summary>
public class EPVEMoreUIStatus
{
    public const int E_DA_TING = 1;
    public const int E_CREATE = 2;
    public const int E_ROOM = 3;
    public const int E_START_GAME = 4;
}

public class EPVERoomStatus
{
    public const int ROOM_STATE_OPEN = 1;    //开放
    public const int ROOM_STATE_CLOSED = 2;  //关闭
    public const int ROOM_STATE_FULL = 3;    //满
    public const int ROOM_STATE_LOAD = 4;    //装载
    public const int ROOM_STATE_FIGHT = 5;   //战斗
    public const int ROOM_STATE_FIGHT_END = 6;  //战斗结束
    public const int ROOM_STATE_AWARD = 7;      //发奖励
}
/// <summary>
/// Seat statuses. 0 and 1 are toggled by the begin button. E_CLOSE stops the owner's click from
/// kicking a player or closing the seat.
/// </summary>
public class ERoomSeatStatus
{
    public const int E_UNREADY = 0;
    public const int E_READY = 1;
    public const int E_OPEN = 4;
    public const int E_CLOSE = 5;
}
