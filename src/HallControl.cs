/*
 * Runs the multiplayer room lobby: it shows the player's name, level, win label and portrait and
 * keeps a room list behind a recycled table view. It sends enter-room requests from a typed id, a
 * clicked row or a cached chat invite. DisplayHall must supply the PVEMoreControl first, since
 * GetRoomList sends nothing without it. Room data arrives through SetRoomList and AddRoom, and the
 * table view pulls rows back through the two data-source methods. Update asks for the list again
 * whenever m_fSendTime seconds have passed since the last request that was actually sent.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using net_protocol;


public class HallControl : MonoBehaviour, ILKUITableViewDataSourceInterface
{
    public UILabel RoleName;
    public UILabel RoleLevel;
    public UILabel RoleWin;
    public UITexture RoleImg;

    public UILabel RoomInput;
    public string[] ImgNames;
    public GameObject RoomPrefab;

    public GameObject m_TitleGo;

    private PVEMoreControl m_cPveMore;

    private RoomItemControl m_cRoomItem;
    /// <summary>
    /// Time of the last sent list request. With m_fSendTime of 3, a request sent at 10 s allows the
    /// next one at 13 s.
    /// </summary>
    private float m_fBeginTime = 0f;
    private float m_fSendTime = 3f;

    public PVEMoreRoomTableView roomTableView;

    private List<PBRooom> mRoomDataList = new List<PBRooom>();

    void OnDestroy()
    {
        m_cPveMore = null;
        m_cRoomItem = null;
    }

    void Update()
    {
        // m_fBeginTime only advances when a request is sent. Once the interval has passed, this
        // therefore calls GetRoomList every frame until its conditions allow a send.
        if (Time.time - m_fBeginTime >= m_fSendTime)
        {
            GetRoomList();
        }
    }

    void OnEnable()
    {
        // Each opening starts with an empty list and an empty table, then asks for fresh data.
        if (mRoomDataList.Count != 0)
        {
            mRoomDataList.Clear();
        }
        m_TitleGo.SetActive(false);
        roomTableView.dataSource = this;
        roomTableView.ReloadData();
        GetRoomList();

        StartCoroutine(WaitToEnterRoom());
    }

    IEnumerator WaitToEnterRoom()
    {
        // Yielding a plain number waits one frame before the cached invite is checked.
        yield return 5;

        // Stops if this component was destroyed in the meantime, or if there is no cached message
        // with a non-negative room type and id.
        if (this == null || gameObject == null || Singleton<Client>.Instance.mCacheActivityChatMsg == null || Singleton<Client>.Instance.mCacheActivityChatMsg.room_type < 0 || Singleton<Client>.Instance.mCacheActivityChatMsg.room_id < 0)
        {
            yield break;
        }

        // Only room type 201, and only while the current battle type is BT_PVEMore, triggers
        // entry. The cache is then cleared so the invite is used once, while other room types stay
        // cached.
        if (Singleton<Client>.Instance.mCacheActivityChatMsg.room_type == 201 && Client.PveMoreSceneMgr.CurrBattleTp == BattleTypes.BT_PVEMore)
        {
            CClientSendMessage.SendPveMoreEnterRoom(Singleton<Client>.Instance.mCacheActivityChatMsg.room_id);
            Singleton<Client>.Instance.mCacheActivityChatMsg = null;
        }
    }

    void OnEnterRoom() // 进入房间按钮
    {
        int roomId;
        // Non-numeric input shows a prompt instead of sending a request.
        if (int.TryParse(RoomInput.text, out roomId))
        {
            CClientSendMessage.SendPveMoreEnterRoom(roomId);
        }
        else
        {
            Client.DoTishiCentreSimple(47216, 1);
        }
    }

    public void GetRoomList()
    {
        // A request needs a positive BattalId and a table view that allows a new list.
        if (m_cPveMore != null && m_cPveMore.BattalId > 0 && roomTableView.CanRequestNewList())
        {
            CClientSendMessage.SendPveGetRoomList(m_cPveMore.BattalId);
            m_fBeginTime = Time.time;
        }
    }

    public void DisplayHall(PVEMoreControl cPveMore)
    {
        m_cPveMore = cPveMore;
        SetName(Client.ClientRole.name);
        SetLevel(Client.ClientRole.level);
        SetNobility(Client.ClientRole.prestige);
        SetPrestige(Client.ClientRole.prestige);
        SetWin(20);
        SetImg(Client.ClientRole.occupation);
        Visible = true;

        GetRoomList();
    }

    public void SetRoomList(List<PBRooom> roomList)
    {
        if (roomList != null)
        {
            bool reload = false;
            // A full reload happens only when the old list was empty; otherwise the visible rows
            // are refreshed at the current index. The caller's list reference is stored as it is.
            if (mRoomDataList == null || mRoomDataList.Count == 0)
            {
                reload = true;
            }
            mRoomDataList = roomList;
            if (reload)
            {
                roomTableView.ReloadData();
            }
            else
            {
                roomTableView.UpdateTableViewAtCurrentIndex();
            }
        }
    }

    public void AddRoom(PBRooom room)
    {
        if (room != null)
        {
            // The table gets one cell added at its end, so the row count keeps matching the list.
            mRoomDataList.Add(room);
            roomTableView.InsertCellAtLast();
        }
    }

    public void ClearRoomList()
    {
    }

    /// <summary>
    /// 必须是在 pve more activity 操作的时候公告点击对应的房间操作
    /// </summary>
    /// <param name="id"></param>
    public RoomItemControl GetCRoomItem(int id)
    {
        // Searches the rooms in order by id. Returns null when no room matches or when the table
        // view gives no cell for that index.
        int index = -1;
        for (int i = 0, count = mRoomDataList.Count; i < count; i++)
        {
            PBRooom room = mRoomDataList[i];
            if (room.id == id)
            {
                index = i;
                break;
            }
        }

        if (index >= 0)
        {
            LKUITableViewCell cell = roomTableView.GetCellAtIndex(index);
            if (cell != null)
            {
                RoomItemControl item = cell.GetComponent<RoomItemControl>();
                return item;
            }
        }
        return null;
    }

    private void OnclickItemHandler(RoomItemControl cRoomItem) // 加入房间按钮事件
    {
        // The level check returns before the selection changes.
        if (cRoomItem != null) // 跳转下级页面
        {
            if (Client.ClientRole.level < cRoomItem.SceneLevel)
            {
                Client.DoTishiCentre(0, string.Format(CDataMgr.GetText(EClientText.E_CT_2018), cRoomItem.SceneLevel), 2);
                return;
            }
        }
        // The previous row is deselected before the new one is selected, so only one row shows as
        // selected.
        if (m_cRoomItem != null)
        {
            m_cRoomItem.Selected = false;
            m_cRoomItem = null;
        }
        m_cRoomItem = cRoomItem;
        if (m_cRoomItem != null)
            m_cRoomItem.Selected = true;
        if (m_cPveMore != null)
        {
            m_cPveMore.Status = (int)HallStatus.Hall_GamePage;
        }
        if (m_cRoomItem != null)
        {
            // The room id is read from the row's id label. Convert.ToInt32 throws on non-numeric
            // text and returns 0 for null.
            CClientSendMessage.SendPveMoreEnterRoom(Convert.ToInt32(m_cRoomItem.UIID.text));
        }
    }

    public void RemoveRoomItem(int roomId)
    {
    }

    public bool Visible
    {
        get { return gameObject.activeSelf; }
        set { gameObject.SetActive(value); }
    }

    public void SetName(string name)
    {
        if (RoleName != null)
            RoleName.text = name;
    }

    public void SetLevel(int level)
    {
        if (RoleLevel != null)
            RoleLevel.text = "Lv" + level;
    }

    public void SetNobility(int nobility)
    {

    }

    public void SetPrestige(int prestige)
    {

    }

    public void SetWin(int win)
    {
        if (RoleWin != null)
            RoleWin.text = CDataMgr.GetText(EClientText.E_CT_4028) + " : " + win;
    }

    public void SetImg(int profession)
    {
        if (RoleImg != null)
        {
            // Maps the profession to a player row, then loads a width-sized material from that
            // row's head image name.
            WDBSheetLine itemPlayer = CDataMgr.Players.GetData(Client.GetPlayerByProfession(profession));

            if (itemPlayer != null)
            {
                string name = itemPlayer.GetData<string>(PlayerTableFiled.HeadImg);
                RoleImg.material = Singleton<TextureMgr>.Instance.GetMaterialPath(name, RoleImg, TextureMgr.TextureResizeType.ResizeBasedOnWidth, false, ".png", null);
            }
        }
    }

    #region ILKUITableViewDataSourceInterface

    public LKUITableViewCell TableViewCellAtIndexPath(LKUITableView tableView, int index)
    {
        // An inactive "RoomItem" cell is reused when one is available, before a new one is
        // instantiated.
        LKUITableViewCell lkui = tableView.GetUnactivedCell("RoomItem");
        if (lkui == null)
        {
            GameObject go = Instantiate(RoomPrefab) as GameObject;
            lkui = go.GetComponent<LKUITableViewCell>();
            // A prefab copy without a cell component is destroyed, and null is returned.
            if (lkui == null)
            {
                Destroy(go);
                lkui = null;
            }
        }

        if (lkui != null)
        {
            RoomItemControl item = lkui.GetComponent<RoomItemControl>();
            // The index must fall inside mRoomDataList. Each row is bound to OnclickItemHandler.
            item.DisplayItem(mRoomDataList[index], OnclickItemHandler);
        }

        return lkui;
    }

    public int NumberOfRowsForTableView(LKUITableView tableView)
    {
        // The row count follows mRoomDataList, which SetRoomList and AddRoom keep in step with the
        // table.
        return mRoomDataList.Count;
    }
    #endregion

}
