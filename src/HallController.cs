/*
 * Drives the room hall screen. DisplayHall stores the room scene controller, fills the role's
 * name, level, rank, prestige, win and portrait widgets, shows the panel and asks the server for
 * the room list. While the panel is enabled, Update asks for the list again every 3000 ms of
 * server time. The reply goes to SetRoomList, which reuses or creates one item per room id through
 * AddRoom and GetCRoomItem and selects the first item in the list. Clicking an item runs
 * OnclickItemHandler, which checks the unlock level, moves the selection and sends the enter-room
 * request.
 */
using System.Collections.Generic;
using UnityEngine;
using net_protocol;
using System;

public class HallController : MonoBehaviour
{
    public UILabel RoleName;
    public UILabel RoleLevel;
    public UILabel RoleNobility;
    public UILabel RolePrestige;
    public UILabel RoleWin;
    public UISprite RoleImg;
    public GameObject RoomPrefab;
    public Transform RoomListGird;
    public UIGrid m_uiGrid;

    //房间列表
    private List<RoomItemController> m_RoomList;

    public string[] ImgNames;

    private RoomSceneController RoomScenC;
    /// <summary>
    /// The item that currently shows as selected. SetRoomList sets it to the first list item, and
    /// OnclickItemHandler swaps it so that only one item is highlighted.
    /// </summary>
    private RoomItemController m_cRoomItem;

    void Start()
    {
        if (RoomListGird != null)
        {
            m_uiGrid = RoomListGird.gameObject.GetComponent<UIGrid>();
        }
    }

    void OnDestroy()
    {
        RoomScenC = null;
        m_cRoomItem = null;
        if (m_RoomList != null)
            m_RoomList.Clear();
        m_uiGrid = null;
    }


    /// <summary>
    /// Server time in ms of the last list request. Starting at 0 makes the first Update send a
    /// request at once, as soon as a scene id is known.
    /// </summary>
    private long m_lBeginTime = 0;
    private long m_lSendTime = 3000;
    void Update()
    {
        // GetRoomList only stamps m_lBeginTime when it actually sends. So while RoomScenC is unset
        // or its TowerSceneId is not positive, this check passes every frame and GetRoomList
        // returns early.
        if ((Client.GetServerTimeMills() - m_lBeginTime) >= m_lSendTime)
        {
            GetRoomList();
        }
    }
    void OnEnable()
    {
        GetRoomList();
    }

    public void GetRoomList()
    {
        // Nothing is sent without a scene with a positive TowerSceneId, because the list is
        // requested per scene.
        if (RoomScenC != null && RoomScenC.TowerSceneId > 0)
        {
            CClientSendMessage.SendGetRoomList(RoomScenC.TowerSceneId);
            m_lBeginTime = Client.GetServerTimeMills();
        }
    }


    public void DisplayHall(RoomSceneController room)
    {
        RoomScenC = room;
        SetName(Client.ClientRole.name);
        SetLevel(Client.ClientRole.level);
        SetNobility(Client.ClientRole.prestige);
        SetPrestige(Client.ClientRole.prestige);
        SetWin(20);
        SetImg(Client.ClientRole.occupation);
        Visible = true;
        //去除界面闪烁问题
        GetRoomList();
    }



    public void SetRoomList(S2CRoooms roomList)
    {
        if (roomList != null)
        {
            int count = 0;
            foreach (PBRooom room in roomList.rooms)
            {
                if (room != null)
                {

                    // Items are matched by room id, so a repeated reply refreshes the same item
                    // rather than adding another. Rooms missing from a new reply keep their
                    // earlier item state until ClearRoomList hides them.
                    RoomItemController roomItem = AddRoom(room);
                    if (roomItem != null)
                    {
                        count++;
                        //当前选中
                        if (m_RoomList.IndexOf(roomItem) == 0)
                        {
                            // DisplayItem has just cleared the highlight. The item at list
                            // position 0, the first one ever created, is reselected whenever its
                            // room appears in a reply, whatever the order of rooms in that reply.
                            roomItem.Selected = true;
                            m_cRoomItem = roomItem;
                        }
                    }
                }
            }
            if (m_uiGrid != null)
            {
                // Asks the NGUI grid to lay out its children again, so new or reused items are
                // arranged.
                m_uiGrid.repositionNow = true;
            }
        }
    }
    /// <summary>
    /// 添加房间
    /// </summary>
    /// <param name="room"></param>
    /// <returns></returns>
    public RoomItemController AddRoom(PBRooom room)
    {
        if (room != null)
        {
            // GetCRoomItem returns the existing item for this id, or a fresh one still carrying
            // the prefab's labels. DisplayItem must run on a fresh item before it can be found by
            // id later.
            RoomItemController roomItem = GetCRoomItem(room.id);
            if (roomItem != null)
            {
                roomItem.DisplayItem(room, OnclickItemHandler);
                return roomItem;
            }
        }
        return null;
    }

    public void ClearRoomList()
    {
        if (m_RoomList != null)
        {
            // Items are only hidden, never destroyed here, so GetCRoomItem can reuse them by id.
            foreach (RoomItemController roomItem in m_RoomList)
            {
                roomItem.Visible = false;
            }
        }
    }
    /// <summary>
    /// 获取可用的房间Item(GO)
    /// </summary>
    /// <returns></returns>
    public RoomItemController GetCRoomItem(int id)
    {
        if (m_RoomList == null)
        {
            m_RoomList = new List<RoomItemController>();
        }
        if (m_RoomList != null)
        {
            foreach (RoomItemController roomItem in m_RoomList)
            {
                // Items are looked up by their displayed id text; for example, room 12 matches an
                // item whose UIID label reads "12". The search runs over all items, hidden ones
                // included.
                if (roomItem.UIID.text == id.ToString())
                {
                    return roomItem;
                }
            }
        }
        if (RoomPrefab != null)
        {
            Transform tran = RoomPrefab.transform;
            // The copy is created at the prefab's position with this object's rotation, then moved
            // under the grid.
            GameObject go = Instantiate(RoomPrefab, tran.position, transform.rotation) as GameObject;
            RoomItemController item = go.GetComponent<RoomItemController>();
            UIDragObject uiDragObj = go.GetComponent<UIDragObject>();
            // Dragging an item drags the grid transform, so the whole list scrolls together.
            uiDragObj.target = RoomListGird;

            item.transform.parent = RoomListGird;
            // Reapplies the prefab's scale after reparenting under the grid.
            item.transform.localScale = tran.localScale;
            m_RoomList.Add(item);
            if (m_uiGrid != null)
            {
                m_uiGrid.repositionNow = true;
            }
            return item;
        }

        // Returns null when no prefab is assigned, and AddRoom then skips the room.
        return null;
    }

    private void OnclickItemHandler(RoomItemController cRoomItem)
    {
        // If the room's scene unlock level is above the role's level, the code only shows a
        // formatted message with that level. Selection, scene status and the server are left
        // untouched.
        if (cRoomItem != null && Client.ClientRole.level < cRoomItem.SceneLevel)
        {
            string text = string.Format(CDataMgr.GetText(EClientText.E_CT_2018), cRoomItem.SceneLevel);
            Client.DoTishiCentre(0, text, 2);
            return;
        }
        if (m_cRoomItem != null)
        {
            m_cRoomItem.Selected = false;
        }
        m_cRoomItem = cRoomItem;
        m_cRoomItem.Selected = true;

        if (RoomScenC != null)
        {
            RoomScenC.Status = 3;
        }
        if (m_cRoomItem != null)
        {
            // The room id is parsed back from the id label. Convert.ToInt32 throws FormatException
            // if that text is not a number.
            CClientSendMessage.SendEnterRoom(Convert.ToInt32(m_cRoomItem.UIID.text), 3, m_cRoomItem.GetSceneId());
        }
    }
    /// <summary>
    /// 删除房间
    /// </summary>
    /// <param name="roomId"></param>
    public void RemoveRoomItem(int roomId)
    {
        if (roomId > 0 && m_RoomList != null)
        {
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
        }
    }
    public void SetName(string name)
    {
        if (RoleName != null)
        {
            RoleName.text = name;
        }
    }
    public void SetLevel(int level)
    {
        if (RoleLevel != null)
        {
            // Shows "Lv12" for level 12.
            RoleLevel.text = "Lv" + level.ToString();
        }
    }
    /// <summary>
    /// 骑士阶级
    /// </summary>
    /// <param name="nobility"></param>
    public void SetNobility(int nobility)
    {
        if (RoleNobility != null)
        {
            // The rank text is the knight table lookup for the given value, after a localized
            // caption.
            RoleNobility.text = CDataMgr.GetText(EClientText.E_CT_6002) + " : " + WDB_KnightField.GetKnight(nobility);
        }
    }
    public void SetPrestige(int prestige)
    {
        if (RolePrestige != null)
        {
            RolePrestige.text = CDataMgr.GetText(EClientText.E_CT_6005) + " : " + prestige.ToString();
        }
    }

    public void SetWin(int win)
    {
        if (RoleWin != null)
        {
            RoleWin.text = CDataMgr.GetText(EClientText.E_CT_4028) + " : " + win.ToString();//"胜局:"
        }
    }

    public void SetImg(int profession)
    {
        // A profession outside 0..ImgNames.Length-1 leaves the current sprite unchanged. For
        // example, with three names, 3 and -1 are both ignored.
        if (ImgNames != null && ImgNames.Length > profession && profession >= 0)
        {
            if (RoleImg != null)
            {
                RoleImg.spriteName = ImgNames[profession];
            }
        }
    }
}
