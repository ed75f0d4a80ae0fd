/*
 * Runs the lobby screen for multiplayer PVE rooms. It keeps the shared
 * Client.PveMoreSceneMgr.CurrState value and shows the hall, create or room panel to match it.
 * Server events raised by the Client singleton move that state and pass room data on to
 * HeroMoreRoomController: room entered, room created, player kicked, seats refreshed, daily count
 * changed and disconnect. The subscriptions last from Awake to OnDestroy, so they fire even while
 * this object is disabled. It also calls Client.Update every frame and reports the client ping to
 * the server every three seconds.
 */
using UnityEngine;


public class HeroMoreController : MonoBehaviour
{
    public HeroMoreHallController   HallContro;
    public HeroMoreCreateController CreateContro;
    public HeroMoreRoomController   RoomContro;
    
    public TishiCentreUIController  TipsCentre;
    public GameObject   m_TitleGo;
    public UILabel    Lbl_Title;
    public UILabel    Lbl_DayCount;

    //20151222-----创建好友活动房间UI--start----------
    private GameObject mSceneChooseUI = null;
    //---------创建好友活动房间UI--end--------------

    // Use this for initialization
    void Awake()
	{
        //英雄轮流战
        Client.PveMoreSceneMgr.CurrBattleTp = BattleTypes.BT_CASTLE;
        // Every visit starts in castle battle mode at the hall state. OnEnable and InitUI read
        // these values right after Awake.
        Client.PveMoreSceneMgr.CurrState = EPVEMoreUIStatus.E_DA_TING;

        Singleton<Client>.Instance.NetDisconnect         += CloseOnDisconnect;
        Singleton<Client>.Instance.TishiCentreDisplay    += OnTishiCentreDisplay;
        Singleton<Client>.Instance.EnterPveMoreRoom += OnEnterPveMoreRoom;        
        Singleton<Client>.Instance.CreatePveMoreRoom += OnCreatePveMoreRoom;
        Singleton<Client>.Instance.KickPveRoomPlayer += OnKickPveRoomPlayer;
        Singleton<Client>.Instance.RefreshRoomSeatState += OnRefreshRoomSeatState;        
        Singleton<Client>.Instance.DayCountUpdate += PveMoreDayCountUpdate;
        // Reports netPing every 3 seconds, starting 1 second after Awake. OnDestroy cancels it by
        // the same method name.
        InvokeRepeating("SendPlayerPing", 1f, 3f);
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.NetDisconnect         -= CloseOnDisconnect;
        Singleton<Client>.Instance.TishiCentreDisplay    -= OnTishiCentreDisplay;
        Singleton<Client>.Instance.EnterPveMoreRoom -= OnEnterPveMoreRoom;        
        Singleton<Client>.Instance.CreatePveMoreRoom -= OnCreatePveMoreRoom;
        Singleton<Client>.Instance.KickPveRoomPlayer -= OnKickPveRoomPlayer;
        Singleton<Client>.Instance.RefreshRoomSeatState -= OnRefreshRoomSeatState;        
        Singleton<Client>.Instance.DayCountUpdate -= PveMoreDayCountUpdate;
        // Clears the battle type when this screen is destroyed.
        Client.PveMoreSceneMgr.CurrBattleTp = BattleTypes.BT_None;
        CancelInvoke("SendPlayerPing");
    }

    void OnEnable()
    {
        //今日剩余次数
        if (Client.PveMoreSceneMgr.CurrBattleTp == BattleTypes.BT_PVEMore)
        {
            // Picks the daily counter by battle type. Awake sets BT_CASTLE just before this runs,
            // so the castle counter is shown unless the type was changed in between.
            Lbl_DayCount.text = string.Format(CDataMgr.GetText(10403), Client.QueryDayCountByType(DayCountEnum.PVE_GROUP));
        }
        else
        {
            Lbl_DayCount.text = string.Format(CDataMgr.GetText(10403), Client.QueryDayCountByType(DayCountEnum.PVE_CASTLE_DAY_COUNT));
        }
        InitUI();

    }

    void OnDisable()
    {
    }

    // Update is called once per frame
    void Update()
    {   //未加载Controller，不处于PVP状态下，也继续通信，用于带外聊天。(如果是pvp，在那边继续通信)
        if (Singleton<Client>.Instance != null)
        {
            Singleton<Client>.Instance.Update();
        }
    }

    private void InitUI()
    {
        // Maps the shared state to panel visibility. The hall state shows only the hall and hides
        // the title. The create state keeps the hall visible behind the create panel. The room
        // state shows only the room panel. E_START_GAME and any unknown value reach default and
        // leave the panels unchanged.
        switch (Client.PveMoreSceneMgr.CurrState)
        {
            case EPVEMoreUIStatus.E_DA_TING:
                m_TitleGo.SetActive(false);
                HallContro.gameObject.SetActive(true);
                CreateContro.gameObject.SetActive(false);
                RoomContro.gameObject.SetActive(false);

                break;
            case EPVEMoreUIStatus.E_CREATE:
                HallContro.gameObject.SetActive(true);
                CreateContro.gameObject.SetActive(true);
                RoomContro.gameObject.SetActive(false);
                break;
            case EPVEMoreUIStatus.E_ROOM:
                HallContro.gameObject.SetActive(false);
                CreateContro.gameObject.SetActive(false);
                RoomContro.gameObject.SetActive(true);
                break;
            default:
                break;
        }
    }

    //TIP提示
    void OnTishiCentreDisplay(int text_id, string text, int color)
    {
    }

    void CloseOnDisconnect()
    {
        Client.DoOpenUI(null, "disconnect");
    }

    void OnClose()
    {
        // Back behaviour depends on state. Inside a room, it tells the server it is leaving only
        // if a room id was assigned, then returns to the hall panel. In any other state, it sets
        // PveMoreType to 1 and loads the GameHall scene.
        switch (Client.PveMoreSceneMgr.CurrState)
        {
            case EPVEMoreUIStatus.E_DA_TING:
                Client.CurrentScene.PveMoreType = 1;
                Singleton<Client>.Instance.AsyncLoadLevel("GameHall", EClientState.E_CS_Hall);
                break;
            case EPVEMoreUIStatus.E_ROOM:
                if (RoomContro.RoomId > 0)
                {
                    CClientSendMessage.SendLeaveRoom();
                }
                CloseRoom();
                break;
            default:
                Client.CurrentScene.PveMoreType = 1;
                Singleton<Client>.Instance.AsyncLoadLevel("GameHall", EClientState.E_CS_Hall);
                break;
        }
    }
    //进入房间
    void OnEnterPveMoreRoom(net_protocol.S2CRooomPlayers Players)
    {
        if (Players != null)
        {
            // Switches to the room panel before filling seats. SetActive(true) runs RoomContro's
            // OnEnable at once, which builds the seat list that RefreshSeat fills.
            Client.PveMoreSceneMgr.CurrState = EPVEMoreUIStatus.E_ROOM;
            InitUI();
            m_TitleGo.SetActive(true);
            // The title is the room label text followed by the room id; for example, id 12 appends
            // "12".
            Lbl_Title.text = CDataMgr.GetText(EClientText.E_CT_8715) + Players.room.id.ToString();
            RoomContro.RefreshSeat(Players);
            DestroySceneChooseUI();
        }
    }
    //创建房间
    void OnCreatePveMoreRoom(net_protocol.PBRooom data)
    {
        // Guards against the event arriving after this component has been destroyed.
        if (this == null || this.gameObject == null)
        {
            return;
        }
        if (data == null)
        { return; }
        // Removes the scene choose panel opened by OnCreateRoom, then shows the room with the
        // local player as owner.
        DestroySceneChooseUI();
        Client.PveMoreSceneMgr.CurrState = EPVEMoreUIStatus.E_ROOM;
        InitUI();

        m_TitleGo.SetActive(true);
        Lbl_Title.text = CDataMgr.GetText(EClientText.E_CT_8715) + data.id.ToString();
        RoomContro.SetMaster( data);
    }
    void OnKickPveRoomPlayer(net_protocol.PBLong data)
    {
        // A kick naming someone else only clears that seat. A kick naming the local role sends
        // this screen back to the hall.
        if (data.long_value != Client.ClientRole.role_id)
        {
            RoomContro.KickPlayer(data.long_value);
        }
        else
        {
            CloseRoom();
        }
    }
    void OnRefreshRoomSeatState(net_protocol.S2CRooomPlayers Players)
    {
        if (Players != null)
        {
            RoomContro.RefreshSeat(Players);
        }
    }
    void PveMoreDayCountUpdate(DayCountEnum daycount)
    {
        //今日剩余次数
        if (daycount == DayCountEnum.PVE_GROUP || daycount == DayCountEnum.PVE_CASTLE_DAY_COUNT)
        {
            Lbl_DayCount.text = string.Format(CDataMgr.GetText(10403), Client.QueryDayCountByType(daycount));
        }
    }

    void OnCreateRoom()
    {
        Client.PveMoreSceneMgr.CurrState = EPVEMoreUIStatus.E_CREATE;
        // The scene choose panel is created once and reused while the reference is set. It is
        // added as a child of this object at z -3.
        if (mSceneChooseUI == null)
        {
            mSceneChooseUI = NGUITools.AddChildByPath("HeroSceneChoose/SceneChooseUI", gameObject);
            mSceneChooseUI.transform.localPosition = new Vector3(0, 0, -3f);
        }
    }
    private void DestroySceneChooseUI()
    {
        if (mSceneChooseUI != null)
        {
            Destroy(mSceneChooseUI);
        }
    }
    void CloseRoom()
    {
        Client.PveMoreSceneMgr.CurrState = EPVEMoreUIStatus.E_DA_TING;
        InitUI();
    }
    void SendPlayerPing()
    {
        // Wraps the client's current netPing in a PBInt for the ping message.
        net_protocol.PBInt pTime = new net_protocol.PBInt();
        pTime.int_value = Singleton<Client>.Instance.netPing;
        Client.NetWork.SendNetMessage<net_protocol.PBInt>(NetOpcodes_C2SEnum.C2S_PLAYER_PING_TIME, pTime);
    }

}
