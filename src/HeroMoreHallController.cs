/*
 * Shows the hall panel: the local player's profile and a list of rooms for the current battle type
 * and PveMoreType. While enabled, it listens for room list replies. It asks the server for a fresh
 * list on enable and then every three seconds from Update, and it acts as the data source for
 * PVEMoreRoomTableView. Clicking a row sends an enter-room request. The room view itself is shown
 * by HeroMoreController once the server confirms entry.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class HeroMoreHallController : MonoBehaviour, ILKUITableViewDataSourceInterface
{
    public UITexture RoleImg;
    public UILabel Lbl_RoleName;
    public UILabel lbl_RoleLevel;
    public UILabel Lbl_RoleNobility;
    public UILabel Lbl_RolePrestige;
    public UILabel Lbl_RoleWin;
    public UILabel m_Title;    

    #region Uibind
    public PVEMoreRoomTableView roomTableView;
    public GameObject RoomPrefab;
    #endregion

    private RoomItemControl m_cRoomItem;
    private float m_fBeginTime;
    /// <summary>
    /// Seconds between room list requests. Update compares Time.time against m_fBeginTime, so a
    /// request at 10.0 allows the next one at 13.0 or later.
    /// </summary>
    private float m_fSendTime = 3;

    private List<net_protocol.PBRooom> mRoomList = new List<net_protocol.PBRooom>();

    void OnDestroy()
    {
        mRoomList.Clear();
        mRoomList = null;
        m_cRoomItem = null;
    }
    void Start()
    {
        InitUI();
    }

    void OnEnable()
    {
        Singleton<Client>.Instance.GetPveMoreRoomList += OnGetPveMoreRoomList;        

        // Empties the list and reloads so old rows are not shown, then requests a new list. The
        // first reply after this takes the full ReloadData path.
        mRoomList.Clear();
        roomTableView.dataSource = this;
        roomTableView.ReloadData();
        GetRoomList();
        StartCoroutine(WaitToEnterRoom());
    }
 
    /// <summary>
    /// Resumes on the next frame, then uses a room invite cached on the Client to join directly. It
    /// acts only for room type 305 while in castle mode, and only when the type and id are not
    /// negative. The cache is cleared after sending, so each invite is acted on once.
    /// </summary>
    IEnumerator WaitToEnterRoom()
    {
        yield return 5;

        if (this == null || this.gameObject == null || Singleton<Client>.Instance.mCacheActivityChatMsg == null)
        {
            yield break;
        }

        if (Singleton<Client>.Instance.mCacheActivityChatMsg.room_type < 0 || Singleton<Client>.Instance.mCacheActivityChatMsg.room_id < 0)
        {
            yield break;
        }
        if (Singleton<Client>.Instance.mCacheActivityChatMsg.room_type == 305 && Client.PveMoreSceneMgr.CurrBattleTp == BattleTypes.BT_CASTLE)
        {
            CClientSendMessage.SendEnterRoom(Singleton<Client>.Instance.mCacheActivityChatMsg.room_id, Client.CurrentScene.PveMoreType, Singleton<Client>.Instance.mCacheActivityChatMsg.scene_id);
            Singleton<Client>.Instance.mCacheActivityChatMsg = null;
        }
    }
    void OnDisable()
    {
        Singleton<Client>.Instance.GetPveMoreRoomList -= OnGetPveMoreRoomList;        
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.time - m_fBeginTime >= m_fSendTime)
        {
            GetRoomList();
        }
    }

    private void InitUI()
    {
        Lbl_RoleName.text = Client.ClientRole.name;
        lbl_RoleLevel.text = "Lv" + Client.ClientRole.level.ToString();
        // The [rrggbb]...[-] pairs are NGUI color markup. This label shows combat power under text
        // E_CT_4028.
        Lbl_RoleNobility.text = string.Format("[bbb1da]{0}[-]", CDataMgr.GetText(EClientText.E_CT_4028) + " : ") + string.Format("[fff8e7]{0}[-]", Client.CurPlayerBattleAttr.combat_power);
        Lbl_RolePrestige.text = string.Format("[bbb1da]{0}[-][fff8e7]{1}[-]", CDataMgr.GetText(EClientText.E_CT_6005) + " : ", Client.ClientRole.prestige);

        // The prestige label is filled above but then hidden.
        GameObjectOperator.SetGameObjectUnActive(Lbl_RolePrestige);
        Lbl_RoleWin.text = CDataMgr.GetText(EClientText.E_CT_4028) + " : " + 20;
        if (RoleImg != null)
        {
            // The head icon comes from the Players table row for the role's profession. If no row
            // is found, the texture is left unchanged.
            WDBSheetLine line = CDataMgr.Players.GetData(Client.GetPlayerByProfession(Client.ClientRole.occupation));
            if (line != null)
            {
                string icon = line.GetData<string>(PlayerTableFiled.HeadImg);
                RoleImg.material = Singleton<TextureMgr>.Instance.GetMaterialPath(icon, RoleImg, TextureMgr.TextureResizeType.ResizeBasedOnWidth);
            }
        }
    }
    private void GetRoomList()
    {
        // m_fBeginTime moves only when the table view allows a request, so while it refuses,
        // Update tries again every frame.
        if (roomTableView.CanRequestNewList())
        {
            CClientSendMessage.SendGetRoomList((int)Client.PveMoreSceneMgr.CurrBattleTp, Client.CurrentScene.PveMoreType);
            m_fBeginTime = Time.time;
        }
    }

    void OnGetPveMoreRoomList(net_protocol.S2CRoooms data)
    {
        if (data == null)
            return;
        bool bRefresh = false;
        // An empty previous list means a first fill, which reloads every row. Later replies
        // refresh the table at its current index instead.
        if (mRoomList == null || mRoomList.Count == 0)
        {
            bRefresh = true;
        }
        mRoomList = data.rooms;
        if (bRefresh)
        {
            roomTableView.ReloadData();
        }
        else
        {
            roomTableView.UpdateTableViewAtCurrentIndex();
        }
    }

    void OnclickItemHandler(RoomItemControl cRoomItem)
    {
        // A room whose scene level is above the player's level shows a tip with the required level
        // and is not selected.
        if (cRoomItem != null && Client.ClientRole.level < cRoomItem.SceneLevel)
        {
            Client.DoTishiCentre(0, string.Format(CDataMgr.GetText(EClientText.E_CT_2018), cRoomItem.SceneLevel), 2);
            return;
        }        
        if (m_cRoomItem != null)
        {
            m_cRoomItem.Selected = false;
        }
        m_cRoomItem = cRoomItem;
        m_cRoomItem.Selected = true;
        if (m_cRoomItem != null)
        {
            // The room id is parsed from the text of the row's id label.
            CClientSendMessage.SendEnterRoom(Convert.ToInt32(m_cRoomItem.UIID.text), Client.CurrentScene.PveMoreType, m_cRoomItem.GetSceneId());
        }
    }

    #region ILKUITableViewDataSourceInterface
    public LKUITableViewCell TableViewCellAtIndexPath(LKUITableView tableView, int index)
    {
        // Reuses a hidden cell marked RoomItem, or else instantiates RoomPrefab. A prefab without
        // an LKUITableViewCell is destroyed, and null is returned.
        LKUITableViewCell cell = tableView.GetUnactivedCell("RoomItem");
        if (cell == null)
        {
            GameObject obj = (GameObject)GameObject.Instantiate(RoomPrefab);
            cell = obj.GetComponent<LKUITableViewCell>();
            if (cell == null)
            {
                GameObject.Destroy(obj);
                cell = null;
            }
        }
        if (cell != null)
        {
            RoomItemControl control = cell.GetComponent<RoomItemControl>();
            control.SetData(mRoomList[index], OnclickItemHandler);
        }
        return cell;
    }
    public int NumberOfRowsForTableView(LKUITableView tableView)
    {
        // The row count follows the latest server list.
        return mRoomList.Count;
    }
    #endregion
}
