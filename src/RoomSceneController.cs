//房间类界面
using System;
using System.Collections.Generic;
using System.Timers;
using net_protocol;
using UnityEngine;

/// <summary>
/// Screen for picking a tower stage and the multiplayer rooms in it. Status holds one of the
/// Client.ROOM_STATUS_* values and decides what OnClose does.
/// </summary>
public class RoomSceneController : MonoBehaviour
{
    public RoomController roomControl;
    public HallController hallControl;
    public UILabel Label;
    public TishiCentreUIController TipsCentre;

    public UILabel countlabel;

    private List<ModelGameScene> m_lMGameScenes;

    public int TowerSceneId;

    private int m_iorderId;
    public int Status = 0;

    void Awake()
    {
        // Start in scene selection so that OnClose leaves to TowerScene until a room is created or
        // entered.
        Status = Client.ROOM_STATUS_CHOOSE_SCENE;
        if (hallControl != null)
        {
            Label.gameObject.SetActive(false);
            hallControl.DisplayHall(this);
        }
        Singleton<Client>.Instance.NetDisconnect += CloseOnDisconnect;
        // Preloads every stage row whose BattleType matches the entered tower and records that id
        // in TowerSceneId.
        loadAsset(Client.TowerMgr.TowerEnterID);
    }

    void Start()
    {
        Singleton<Client>.Instance.TishiCentreDisplay += OnTishiCentreDisplay;
    }

    void OnEnable()
    {
        Singleton<Client>.Instance.NetDisconnect -= CloseOnDisconnect;
        Singleton<Client>.Instance.NetDisconnect += CloseOnDisconnect;
        // Falls back to the maximum when the day-count list has no entry for this tower. If there
        // are duplicate entries, the last match wins.
        int maxCount = NetCommon.MAX_PLAY_TOWER_COUNT;
        foreach (PBCount data in Singleton<Client>.Instance.m_HeroDayCountList)
        {
            if (data.id == TowerSceneId)
            {
                maxCount = (data == null ? NetCommon.MAX_PLAY_TOWER_COUNT : data.count);
            }
        }
        countlabel.text = string.Format(CDataMgr.GetText(EClientText.E_CT_4007), maxCount);
    }

    void Update()
    {
        if (Singleton<Client>.Instance != null)
        {
            Singleton<Client>.Instance.Update();
        }
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.TishiCentreDisplay -= OnTishiCentreDisplay;
        // Removes the models this controller cached and clears the static reference so the Client
        // no longer routes room messages here.
        if (m_lMGameScenes != null)
            m_lMGameScenes.Clear();
        Client.RoomSceneControl = null;
    }

    /// <summary>
    /// 提示附加信息
    /// </summary>
    /// <param name="text_id"></param>
    /// <param name="text"></param>
    /// <param name="color"></param>
    void OnTishiCentreDisplay(int text_id, string text, int color)
    {
        if (TipsCentre == null)
            return;
        if (TipsCentre.gameObject.active == false)
        {
            TipsCentre.gameObject.SetActive(true);
        }

        TipsCentre.SetText(text_id, text, color);
    }

    public void AddRoomList(S2CRoooms roomList)
    {
        if (hallControl != null)
        {
            // The hall list is always cleared first, so a null room list leaves it empty.
            hallControl.ClearRoomList();

            if (roomList != null)
            {
                hallControl.SetRoomList(roomList);
            }
        }
    }

    public void AddGameScene(int id)
    {
        if (id <= 0 || CDataMgr.GameScene == null) return;

        WDBSheetLine _line = CDataMgr.GameScene.GetData(id);
        if (_line == null) return;

        AddGameScene(_line);
    }

    public void AddGameScene(WDBSheetLine line)
    {
        if (m_lMGameScenes == null)
            m_lMGameScenes = new List<ModelGameScene>();

        if (CDataMgr.GameScene == null || line == null)
            return;

        ModelGameScene _m = new ModelGameScene();
        _m.LoadConfig(CDataMgr.GameScene, line);
        m_lMGameScenes.Add(_m);
    }

    /// <summary>
    /// Lazy lookup: on a cache miss the stage is loaded from the table once and searched again.
    /// Returns null for ids of zero or less, or for ids the table lacks.
    /// </summary>
    public ModelGameScene GetMGameScene(int id)
    {
        if (id > 0 && m_lMGameScenes != null)
        {
            foreach (ModelGameScene _gameScene in m_lMGameScenes)
            {
                if (_gameScene.SceneID == id)
                {
                    return _gameScene;
                }
            }

            AddGameScene(id);
            foreach (ModelGameScene _gameScene in m_lMGameScenes)
            {
                if (_gameScene.SceneID == id)
                {
                    return _gameScene;
                }
            }
        }

        return null;
    }

    public void EnterRoom(S2CRooomPlayers Players)
    {
        if (Players == null)
        {
            return;
        }
        Status = Client.ROOM_STATUS_READY;
        if (hallControl != null)
        {
            hallControl.Visible = false;
        }
        if (Label != null)
        {
            Label.text = CDataMgr.GetText(EClientText.E_CT_8715) + Players.room.id.ToString();
            Label.gameObject.SetActive(true);
        }
        roomControl.Display(Players);
    }

    /// <summary>
    /// 刷新房间信息
    /// </summary>
    /// <param name="Players"></param>
    public void RefreshState(S2CRooomPlayers Players)
    {
        roomControl.Display(Players);
    }

    /// <summary>
    /// 剔除某玩家
    /// </summary>
    /// <param name="roleid"></param>
    public void KickPlayer(long roleid)
    {
        // Kicking another player removes only that seat. Kicking the local role returns this
        // client to the hall.
        if (roleid != Client.ClientRole.role_id)
        {
            roomControl.KickPlayer(roleid);
        }
        else
        {
            CloseRoom();
        }
    }

    public void CreateRoom(PBRooom _room)
    {
        if (_room != null)    //请求成功
        {
            Status = Client.ROOM_STATUS_READY;

            if (hallControl != null)
            {
                hallControl.AddRoom(_room);
                hallControl.Visible = false;
            }
            if (Label != null)
            {
                Label.text = CDataMgr.GetText(EClientText.E_CT_8715) + _room.id;
                Label.gameObject.SetActive(true);
            }
            roomControl.DisplayCreate(_room.id);
        }
    }

    /// <summary>
    /// 操作房间座位
    /// </summary>
    /// <param name="operateRoomSeat"></param>
    public void OperateRoomSeat(S2CPveOperateRoomSeat operateRoomSeat)
    {
        if (operateRoomSeat == null) return;

        // Seat messages are ignored unless we are waiting inside a room.
        if (Status != Client.ROOM_STATUS_READY)
        {
            return;
        }

        // The room controller returns true when this seat change means we are out of the room.
        if (roomControl.OperateRoomSeat(operateRoomSeat.seat_id, operateRoomSeat.state))
        {
            CloseRoom();
        }
    }

    public void RoomStart(S2CPveRoomStart roomStart)
    {
        if (roomStart == null) return;

        if (hallControl != null)
        {
            RoomItemController tmpItem = hallControl.GetCRoomItem(roomStart.room_id);
            if (tmpItem != null)
            {
                // The game starts only if the room is listed in the hall. Otherwise the message is
                // dropped and Status is left unchanged.
                Status = Client.ROOM_STATUS_START;
                tmpItem.Selected = true;
                tmpItem.SetStatus(EStatus.E_STATUS_ROOM_FIGHT);
                Client.PlayerList = roomStart.player_attrs;
                Client.CurrentScene.EnterPveMoreGame(roomStart.room_id, roomStart.scene_id);
            }
        }

    }

    public void loadAsset(int battleId)
    {
        // Ids of zero or less, or a missing table, load nothing and leave TowerSceneId unchanged.
        if (battleId > 0 && CDataMgr.GameScene != null)
        {
            TowerSceneId = battleId;
            int count = CDataMgr.GameScene.GetRecordCount();
            if (count > 0)
            {
                int key = 0;
                if (CDataMgr.GameScene.GetFieldByName("BattleType", out key))
                {
                    bool isBegin = false;
                    int times = 0;
                    for (int i = 0; i < count; i++)
                    {
                        WDBSheetLine line = CDataMgr.GameScene.GetDataByNumber(i);
                        int type = Convert.ToInt32(line.GetData(key));
                        // This assumes rows of one BattleType sit next to each other. Scanning
                        // stops at the first mismatch after a match, so matching rows further down
                        // are skipped.
                        if (type == battleId)
                        {
                            AddGameScene(line);
                            isBegin = true;
                            times += 1;
                        }
                        else if (isBegin == true)
                        {
                            break;
                        }
                    }
                }
            }
        }
    }

    void OnCreateRoom()
    {
        print("create room......");
        // Status is set before the request goes out, so while the reply is pending OnClose takes
        // the default branch.
        Status = Client.ROOM_STATUS_CREATE;
        CClientSendMessage.SendCreateRoom(0);
    }

    void OnFastEnter()
    {
        CClientSendMessage.SendFastEnter();
    }

    void OnClose()
    {
        switch (Status)
        {
            case Client.ROOM_STATUS_CHOOSE_SCENE:
                Singleton<Client>.Instance.AsyncLoadLevel("TowerScene", EClientState.E_CS_Tower);
                break;
            case Client.ROOM_STATUS_READY:
                // Only tell the server we are leaving if a room id was assigned. The local view is
                // reset either way.
                if (roomControl.CurrRoomId > 0)
                {
                    CClientSendMessage.SendLeaveRoom();
                }
                CloseRoom();
                break;
            default:
                Singleton<Client>.Instance.AsyncLoadLevel("TowerScene", EClientState.E_CS_Tower);
                break;
        }
    }

    void CloseRoom()
    {
        // Returning to scene selection means the next close leaves the tower screen entirely.
        Status = Client.ROOM_STATUS_CHOOSE_SCENE;
        hallControl.Visible = true;
        roomControl.Visible = false;
        Label.gameObject.SetActive(false);
    }

    void EndHandler(int status)
    {
        Status = status;
        switch (Status)
        {
            case Client.ROOM_STATUS_READY:
                if (hallControl != null)
                {
                    hallControl.Visible = false;
                }
                break;
        }
    }

    void OnDisable()
    {
        Singleton<Client>.Instance.NetDisconnect -= CloseOnDisconnect;
    }

    void CloseOnDisconnect()
    {
        // Opens the disconnect UI and then releases assets that are no longer referenced.
        Client.DoOpenUI(null, "disconnect");
        Resources.UnloadUnusedAssets();
    }
}
