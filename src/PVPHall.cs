/*
 * Runs the PVP hall screen. Enabling it fills the role labels, shows or hides the count and
 * practice controls for the current room type, and requests that type's room list. Update asks for
 * the list again every m_fRefreshTime seconds. It also rebuilds the grid from whatever list
 * OnRoomList stored since the previous frame, then discards that list. The hall also prices and
 * requests extra PVP attempts through a message box, and opens an honor shop that it creates on
 * first use.
 */
using UnityEngine;
using System.Collections.Generic;
using net_protocol;


public class PVPHall : MonoBehaviour
{
    /// <summary>
    /// 刷新延时
    /// </summary>
    public float m_fRefreshTime = 10.0f;

    /// <summary>
    /// 每次更新时间
    /// </summary>
    private float m_fCurrentTime;
    /// <summary>
    /// 房间预制
    /// </summary>
    public GameObject m_RoomPrefab;
    /// <summary>
    /// 布局
    /// </summary>
    public UIGrid m_UIGrid;
    /// <summary>
    /// pvp房间对象
    /// </summary>
    public PVPRoom pvpRoom;


    public UILabel m_RoleName;              //角色名字
    public UILabel m_RoleLevel;             //角色等级
    public UILabel m_RoleNobility;          //角色爵位
    public UILabel m_RolePKCount;           //角色战斗次数
    public UITexture m_RoleSprite;         //角色头像
    public GameObject VipAddNumBtn;
    public GameObject PvpPracticeBtn;

    private string texPath;

    void Awake()
    {
        m_RoleName.text = Client.ClientRole.name;
        // Paired with the removal in OnDestroy so the handler is not left on Client.Pvp after this
        // object is gone.
        Client.Pvp.EnterPvpPractice += OnEnterPvpPractice;
    }

    void OnDisable()
    {

    }

    void OnDestroy()
    {
        Client.Pvp.EnterPvpPractice -= OnEnterPvpPractice;

        if (m_HonorShop!=null)
        {
            GameObject.Destroy(m_HonorShop);
            m_HonorShop = null;
        }
    }

    void OnEnable()
    {
        if (m_RoleSprite != null)
        {
            WDBSheetLine line = CDataMgr.Players.GetData(Client.GetPlayerByProfession(Client.ClientRole.occupation));
            if (line != null)
            {
                texPath = line.GetData<string>(PlayerTableFiled.HeadImg);
                m_RoleSprite.material = Singleton<TextureMgr>.Instance.GetMaterialPath(texPath, m_RoleSprite, TextureMgr.TextureResizeType.ResizeBasedOnOrigin);
            }
        }
        m_RoleLevel.text = "Lv" + Client.ClientRole.level.ToString();
        m_RoleNobility.text = string.Format(CDataMgr.GetText(EClientText.E_CT_4005), Client.ClientRole.honor);
        m_RolePKCount.text = string.Format(CDataMgr.GetText(EClientText.E_CT_4007), Client.Pvp.PvpCount);

        

        // Applies the visibility for the current room type and requests the list at once rather
        // than waiting for the refresh timer.
        OnEnterPvpPractice();

        m_Generator.SetTitle(30202);
    }

    void OnEnterPvpPractice()
    {
        if (Client.Pvp.RoomTP == PVP_RoomType.TP_Pvp_Practice)
        {
            m_RolePKCount.gameObject.SetActive(false);
            VipAddNumBtn.SetActive(false);
            PvpPracticeBtn.SetActive(false);
        }
        else
        {
            m_RolePKCount.gameObject.SetActive(true);
            VipAddNumBtn.SetActive(true);
            PvpPracticeBtn.SetActive(true);
        }
        CClientSendMessage.SendPvpRoomList(0, Client.Pvp.RoomTP);
    }

    void OnClose()
    {
        NGUITools.RemoveChild(m_UIGrid.transform);
    }

    public void OnRoomList(int index, List<PBPvpRoom> rooms, int roomType)
    {
        // While any room item reports a press, the whole incoming list is dropped so the grid is
        // not rebuilt under the press; a later periodic request brings a fresh list.
        for (int i = 0; i < m_UIGrid.transform.childCount; ++i)
        {
            PVPRoomItem item = m_UIGrid.transform.GetChild(i).gameObject.GetComponent<PVPRoomItem>();
            if (item.IsPress())
            {
                return;
            }
        }
        // Lists for a room type other than the current one are ignored; a matching list is only
        // stored here and applied in Update.
        if (roomType == (int)Client.Pvp.RoomTP)
        {
            m_IsNeedUpdateRoomList = true;
            m_rooms = rooms;
        }
    }

    private bool m_IsNeedUpdateRoomList;
    private List<PBPvpRoom> m_rooms;

    private void AsyncUpdateRoomList()
    {
        if (m_IsNeedUpdateRoomList && m_rooms != null)
        {
            // Children are removed immediately so the Reposition call below lays out only the new
            // items.
            NGUITools.RemoveChildImmediate(m_UIGrid.transform);

            foreach (PBPvpRoom room in m_rooms)
            {
                GameObject actObject = Instantiate(m_RoomPrefab) as GameObject;
                PVPRoomItem roomItem = actObject.GetComponent<PVPRoomItem>();
                roomItem.Init(pvpRoom, room.id, room.name, room.playerCount, room.size, room.level, room.state, m_UIGrid.transform);
            }
            m_UIGrid.Reposition();
        }
    }

    void Update()
    {
        m_fCurrentTime += Time.deltaTime;
        if (m_fCurrentTime >= m_fRefreshTime)
        {
            m_fCurrentTime = 0.0f;
            CClientSendMessage.SendPvpRoomList(0, Client.Pvp.RoomTP);
        }

        AsyncUpdateRoomList();
        // Cleared every frame whether or not a rebuild ran, so each stored list is applied at most
        // once.
        m_IsNeedUpdateRoomList = false;
        m_rooms = null;
    }

    public void ForceRequestRoomList()
    {
        // Restarting the timer keeps the next automatic request a full interval after this one.
        m_fCurrentTime = 0.0f;
        CClientSendMessage.SendPvpRoomList(0, Client.Pvp.RoomTP);
    }

    void AddPvpCount()
    {
        // Nothing is shown when the VIP check refuses another purchase.
        if (Client.VipMgr.CanBuyPvp())
        {
            MessageBox messageBox = new MessageBox();
            // The price rises by 5 for every 3 purchases made today: after 7 buys, integer
            // division gives 7 / 3 = 2, so (2 + 1) * 5 = 15; the next step caps it at 200.
            int totalCost = (Client.QueryDayCountByType(DayCountEnum.DC_PVP_COUNT_BUY) / 3 + 1) * 5;
            totalCost = totalCost > 200 ? 200 : totalCost;
            string strContent = string.Format(CDataMgr.GetText(EClientText.E_CT_6004), totalCost);
            messageBox.Show(strContent, gameObject, gameObject);
        }
    }

    public void OnPvpCountChanged(int count)
    {
        // Rebuilds the label from Client.Pvp.PvpCount in the same format that OnEnable uses.
        m_RolePKCount.text = string.Format(CDataMgr.GetText(EClientText.E_CT_4007), Client.Pvp.PvpCount);
    }

    void OnMessageBoxClickOK()
    {
        CClientSendMessage.SendPvpAddCount();
    }
    void OnPvpZSZZBtn()
    {
        Client.Pvp.DoPvpEnterZSZZ();
    }

    public BackgroundGenerator m_Generator;

    GameObject m_HonorShop;
    void OpenShop() 
    {
        // Created once as a child of the hall; later opens only reactivate it, and OnDestroy
        // destroys it.
        if (m_HonorShop == null)
        {
            m_HonorShop = NGUITools.AddChild(gameObject, Resources.Load(UIPrefabDummy.GetUIPrefabPath("HeroPvp/HonorShopUI")) as GameObject);
        }
        else
        {
            m_HonorShop.SetActive(true);
        }
        
    }
}
