/*
 * Drives a multiplayer PVE lobby screen. On wake it sets the battle type, registers a static
 * instance, shows the hall and caches the scene configs for battle id 500. Server messages for the
 * room list, creating, entering, seat changes and start are routed to the hall, room and create
 * sub-controllers. The integer Status records the active stage: 1 is the hall, 2 is choosing a
 * scene, 3 is inside a room and 4 is game started. Seat messages are acted on only while Status is
 * 3. Closing either leaves the room for the hall or loads the GameHall level.
 */
using UnityEngine;
using System.Collections.Generic;

public class PVEMoreControl : MonoBehaviour
{
    public CreateControl createControl;
    public RoomControl roomControl;
    public HallControl hallControl;
    //控制background的TitleImage显示
    public GameObject m_TitleGo;
    public UILabel Label;
    public TishiCentreUIController TipsCentre;

    /// <summary>
    /// Scene models cached by AddGameScene. The list is created on the first add and cleared in
    /// OnDestroy.
    /// </summary>
    private List<ModelGameScene> m_lMGameScenes;
    public int BattalId;
    
    private GameObject mSceneChooseUI;

    /// <summary>
    /// Stage value read by OnClose and the seat handlers. It is set to 1 by Awake and CloseRoom, 2
    /// by OnCreateRoom, 3 on entering or creating a room, and 4 by RoomStart.
    /// </summary>
    public int Status;
   
    public static PVEMoreControl mSelf = null;

    void Awake()
    {
        Client.PveMoreSceneMgr.CurrBattleTp = BattleTypes.BT_PVEMore;
        // Only the first instance is stored; a later instance does not replace it while the field
        // is set.
        if (mSelf == null)
        {
            mSelf = this;
        }
        Status = 1;
        if (hallControl != null)
        {
            // The label stays hidden in the hall and is shown with the room id once a room is
            // entered or created.
            Label.gameObject.SetActive(false);
            hallControl.DisplayHall(this);
        }

        // Removed again in OnDestroy so the destroyed component is not called on disconnect.
        Singleton<Client>.Instance.NetDisconnect += (this.CloseOnDisconnect);

        // here, need to load the all sences with battlid 500
        loadAsset(500);
    }

    void Start()
    {
        Singleton<Client>.Instance.TishiCentreDisplay += OnTishiCentreDisplay;
    }

    void Update()
    {
        if (Singleton<Client>.Instance != null)
        {
            // Pumps the client's per-frame processing from this scene's update loop.
            Singleton<Client>.Instance.Update();
        }
    }

    void OnDisable()
    {
        Singleton<Client>.Instance.TishiCentreDisplay -= OnTishiCentreDisplay;
        // Clears the PVE battle type set in Awake once the screen is disabled.
        Client.PveMoreSceneMgr.CurrBattleTp = BattleTypes.BT_None; 
    }

    // 销毁界面命令
    void OnDestroy()
    {
        if (m_lMGameScenes != null)
        {
            m_lMGameScenes.Clear();
        }
        mSelf = null;

        Singleton<Client>.Instance.NetDisconnect -= (this.CloseOnDisconnect);
    }

    private void OnTishiCentreDisplay(int text_id, string text, int color)
    {
    }

    public void AddRoomList(net_protocol.S2CPveRoomList roomList)
    {
        if (hallControl != null && roomList != null)
        {
            hallControl.SetRoomList(roomList.rooms);
        }
    }

    public void AddGameScene(int id)
    {
        if (id > 0 && CDataMgr.GameScene != null)
        {
            // Looks up the row by scene id; ids of zero or less and ids with no row add nothing.
            WDBSheetLine line = CDataMgr.GameScene.GetData(id);
            if (line != null)
            {
                AddGameScene(line);
            }
        }
    }

    public void AddGameScene(WDBSheetLine line)
    {
        if (m_lMGameScenes == null)
        {
            m_lMGameScenes = new List<ModelGameScene>();
        }
        if (CDataMgr.GameScene != null && line != null)
        {
            // A new model is added on every call without checking SceneID. GetMGameScene searches
            // the list first, so it only adds on a miss.
            ModelGameScene mGameScene = new ModelGameScene();
            mGameScene.LoadConfig(CDataMgr.GameScene, line);
            m_lMGameScenes.Add(mGameScene);
        }
    }

    public ModelGameScene GetMGameScene(int id)
    {
        if (id > 0 && m_lMGameScenes != null)
        {
            foreach (ModelGameScene mGameScene in m_lMGameScenes)
            {
                if (mGameScene.SceneID == id)
                {
                    return mGameScene;
                }
            }
            // On a cache miss the row is loaded from the table and the list is searched again. The
            // method returns null if the id is not positive or the table has no such row.
            AddGameScene(id);
            foreach (ModelGameScene mGameScene in m_lMGameScenes)
            {
                if (mGameScene.SceneID == id)
                {
                    return mGameScene;
                }
            }
        }
        return null;
    }

    public void EnterRoom(net_protocol.S2CPveEnterRoom enterRoom)
    {
        if (enterRoom != null)
        {
            Status = 3;
            if (hallControl != null)
            {
                hallControl.Visible = false;
            }
            Helper.SetGameObjVisible(m_TitleGo, true);
            if (Label != null)
            {
                // The text is a localized prefix followed by the room id; for room 17 it reads as
                // that prefix plus "17".
                Label.text = CDataMgr.GetText(EClientText.E_CT_8715) + enterRoom.room_id.ToString();
                Label.gameObject.SetActive(true);
            }
            roomControl.Display(enterRoom);
        }
    }

    public void CreateRoom(net_protocol.S2CPveCreateRoom createRoom)
    {
        if (createRoom != null)
        {
            // The scene chooser opened by OnCreateRoom is removed once the server confirms
            // creation.
            DestroySceneChooseUI();
            if (createControl != null)
            {
                createControl.Visible = false;
            }
            Status = 3;
            if (hallControl != null)
            {
                // Builds a local entry so the hall list shows the new room without waiting for a
                // new room list. It has 4 seats and 1 player, the creator.
                net_protocol.PBRooom room = new net_protocol.PBRooom();
                room.id = createRoom.room_id;
                room.name = createRoom.room_name;
                room.secen_id = createRoom.scene_id;
                room.state = 2;
                room.size = 4;
                room.playerCount = 1;
                hallControl.AddRoom(room);
                hallControl.Visible = false;
            }
            Helper.SetGameObjVisible(m_TitleGo, true);
            if (Label != null)
            {
                Label.text = CDataMgr.GetText(EClientText.E_CT_8715) + createRoom.room_id.ToString();
                Label.gameObject.SetActive(true);
            }
            roomControl.DisplayCreate(createRoom.scene_id, createRoom.room_id);
        }
    }

    public void EnterRoomSeat(net_protocol.S2CPveEnterRoomSeat enterRoomSeat)
    {
        // Seat updates are ignored unless the player is inside a room.
        if (enterRoomSeat != null && Status == 3)
        {
            roomControl.RoomSeatOperate(enterRoomSeat.room_seat);
        }
    }

    public void OperateRoomSeat(net_protocol.S2CPveOperateRoomSeat operateRoomSeat)
    {
        if (operateRoomSeat != null && Status == 3)
        {
            // When the room controller reports true for this seat change, the view returns to the
            // hall.
            if (roomControl.OperateRoomSeat(operateRoomSeat.seat_id, operateRoomSeat.state))
            {
                CloseRoom();
            }
        }
    }

    public void RoomStart(net_protocol.S2CPveRoomStart roomStart)
    {
        if (roomStart != null && hallControl != null)
        {
            DestroySceneChooseUI();
            Status = 4;
            // Player attributes are stored on the client before the game scene is entered.
            Client.PlayerList = roomStart.player_attrs;
            Client.CurrentScene.EnterPveMoreGame(roomStart.room_id, roomStart.scene_id);
        }
    }



    // load the all scenes config file with battleId
    public void loadAsset(int battleId)
    {
        if (battleId > 0 && CDataMgr.GameScene != null)
        {
            BattalId = battleId;
            // Rows are scanned in table order, and each row whose BattleType equals battleId
            // becomes a scene model.
            int nNumber = CDataMgr.GameScene.GetRecordCount();
            if (nNumber > 0)
            {
                int nBattleType = 0;
                // If the table has no BattleType field, nothing is loaded, though BattalId is
                // already set.
                if (CDataMgr.GameScene.GetFieldByName("BattleType", out nBattleType))
                {
                    //配置表中BattleType的次序和前面的battalId有条件限制
                    bool isFirst = false;
                    int index = 0;
                    for (int i = 0; i < nNumber; i++)
                    {
                        WDBSheetLine line = CDataMgr.GameScene.GetDataByNumber(i);
                        int lineBattalId = System.Convert.ToInt32(line.GetData(nBattleType));
                        if (lineBattalId == battleId)
                        {
                            AddGameScene(line);
                            isFirst = true;
                            ++index;
                        }
                        else
                        {
                            // Matching rows are expected to be contiguous, so the first
                            // non-matching row after a match ends the scan. For BattleType values
                            // 100, 500, 500, 600, 500 with battleId 500, rows 1 and 2 are added
                            // and the scan stops at row 3, so row 4 is never reached.
                            if (isFirst)
                            {
                                break;
                            }
                        }
                    }
                }
            }
        }
    }


    // the operation for create a gameScene
    private void OnCreateRoom()
    {

        print("create room......");
        Status = 2;
        // The chooser is created once; repeated calls while it exists only reset Status.
        if (mSceneChooseUI == null)
        {
            mSceneChooseUI = NGUITools.AddChildByPath("HeroSceneChoose/SceneChooseUI", gameObject);
            mSceneChooseUI.transform.localPosition = new Vector3(0f, 0f, -3f);
        }
    }
    
    // Destroy the select a gameScene
    private void DestroySceneChooseUI()
    {
        if (mSceneChooseUI != null)
        {
            Destroy(mSceneChooseUI);
        }
    }

    private void OnClose()
    {
        // In a room, the server is told to leave when a room id is set, and the view returns to
        // the hall. In the hall or any other stage, the GameHall level is loaded.
        switch (Status)
        {
            case 1:
                Singleton<Client>.Instance.AsyncLoadLevel("GameHall", EClientState.E_CS_Hall);
                break;
            case 3:
                if(roomControl.CurrRoomId > 0)
                {
                    CClientSendMessage.SendPveLeaveRoom(roomControl.CurrRoomId);
                }
                CloseRoom();
                break;
            default:
                Singleton<Client>.Instance.AsyncLoadLevel("GameHall", EClientState.E_CS_Hall);
                break;
        }
    }
    

    private void CloseRoom()
    {
        // Returns to the hall stage locally: the hall is shown and the room view and room label
        // are hidden.
        Status = 1;
        hallControl.Visible = true;
        roomControl.Visible = false;
        Label.gameObject.SetActive(false);
    }

    /// <summary>
    /// call by battle after end
    /// </summary>
    private void EndHandler(int status)
    {
        // Only status 3 changes the view here, by hiding the hall; other values just update
        // Status.
        Status = status;
        switch (Status)
        {
            case 3:
                if (hallControl != null)
                {
                    hallControl.Visible = false;
                }
                break;
        }
    }

    void CloseOnDisconnect()
    {
        // Opens the disconnect UI and then asks Unity to unload assets that are no longer
        // referenced.
        Client.DoOpenUI(null, "disconnect");
        Resources.UnloadUnusedAssets();
    }
}
