/*
 * Drives a limited-time shop panel. On enable it calls Client.DoLimitMarketOpen, and its
 * LimitMarketOpen handler sends an empty show request. The server reply arrives through
 * OnSetLimitmarketData, which caches it, builds one tab per distinct item type and clicks the
 * first tab. Selecting a tab filters the cache to that type, rebuilds the item cells in a
 * two-column grid and rebuilds the scrolling purchase-notice list from the award records. The
 * cached reply and the current type string are shared between these steps. Once a type is set,
 * later replies skip tab creation and only refresh that type.
 */
using UnityEngine;
using System.Collections.Generic;

public class LimitMarketUI : MonoBehaviour
{
    public GameObject mCellParent;
    public GameObject MsgParent;//滚动公告parent
    public GameObject PreBtn;
    public GameObject NextBtn;
    public GameObject mPagePrefab;
    public GameObject mItemCellPrefab;
    /// <summary>
    /// Keyed by shop item id; only the first cell created for an id is tracked here.
    /// </summary>
    private Dictionary<int, MarketItemCell> mItemCells = new Dictionary<int, MarketItemCell>();
    public UILabel Lbl_Time;

    /// <summary>
    /// Grid origin and spacing: a cell's x is posX + offsetX * (index % 2) and its y is posY -
    /// offsetY * (index / 2).
    /// </summary>
    public int posX;
    public int posY;
    public int offsetX;
    public int offsetY;

    private int mMaxPageItem = 6;

    private int totalPage;
    private int page;

    private Vector3 targetPos = Vector3.zero;

    /// <summary>
    /// Also sets the vertical slot of the next notice line created.
    /// </summary>
    private int mCurMsgCount;			//当前列表中显示数量

    Vector3 prgParentPos = Vector3.zero;

    /// <summary>
    /// Set on every enable so the next scroll moves past all overflowing lines at once instead of
    /// one line.
    /// </summary>
    private bool bFirstOpen;
    /// <summary>
    /// Start position of the item grid, restored whenever a tab is selected.
    /// </summary>
    private Vector3 orgPos;

    private net_protocol.S2COffshopShow mCacheLimiteData;//缓存限时商城数据
    private net_protocol.S2COffshopShow mSelectCacheLimiteData;
    string mCellType = string.Empty;//界面显示类型
    string selectType;
    public UILineFlowLayout mTapParent;
    public GameObject TabPrefab;

    void Awake()
    {
        // Baseline for the notice scroll target, captured before any tween moves the parent.
        targetPos = MsgParent.transform.localPosition;
        prgParentPos = targetPos;
        // Each subscription here is removed in OnDestroy so the Client singleton keeps no handler
        // on a destroyed panel.
        Singleton<Client>.Instance.LimitMarketOpen += LimitMarketOpen;
        Singleton<Client>.Instance.SetLimitmarketData += OnSetLimitmarketData;
        Singleton<Client>.Instance.LimitMarketBuy += OnLimitMarketBuy;
        orgPos = mCellParent.transform.localPosition;
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.LimitMarketOpen -= LimitMarketOpen;
        Singleton<Client>.Instance.SetLimitmarketData -= OnSetLimitmarketData;
        Singleton<Client>.Instance.LimitMarketBuy -= OnLimitMarketBuy;
        mItemCells.Clear();
        mItemCells = null;
    }

    void OnEnable()
    {
        bFirstOpen = true;
        Client.DoLimitMarketOpen(13);
    }

    void OnClose()
    {
        GameObjectOperator.SetGameObjectUnActive(this.gameObject);
    }
    void OnDisable()
    {
        
        
    }

    void RequestListData()
    {
        // The argument is ignored by LimitMarketOpen.
        LimitMarketOpen(4);
    }

    void LimitMarketOpen(int type)
    {
        // The type argument is not used; the request carries no body.
        Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_OFFSHOP_SHOW);
    }

    /// <summary>
    /// The index is treated as an item id and shown under the local role's name, then the list
    /// scrolls.
    /// </summary>
    void OnLimitMarketBuy(int index)
    {
        CItem msg = new CItem();
        msg.Init(index, 0, 0, string.Empty, null);
        CreateMsgList(Client.ClientRole.name, msg);
        mCurMsgCount++;
        ModifyMsgListPos();
    }

    private void OnSetLimitmarketData(net_protocol.S2COffshopShow data)
    {
        // A tab is already chosen, so the new reply replaces the cache and redraws that tab
        // without rebuilding the tabs.
        if (!string.IsNullOrEmpty(mCellType))
        {
            mCacheLimiteData = data;
            RefreshType(mCellType);
            return;
        }

        // An empty listing leaves the cache and tabs untouched.
        if (data == null || data.shopItem == null || data.shopItem.Count < 1)
            return;

        mCacheLimiteData = data;
        List<string> type = new List<string>();
        // Distinct types are kept in first-appearance order, e.g. items typed A, B, A, C give tabs
        // A, B, C.
        for (int i = 0; i < data.shopItem.Count; i++)
        {
            if (!type.Contains(data.shopItem[i].type))
                type.Add(data.shopItem[i].type);
        }
        mTapParent.childrens.Clear();
        for (int i = 0; i < type.Count; i++)
        {
            GameObject obj = NGUITools.AddChild(mTapParent.gameObject, TabPrefab);
            GameObjectOperator.SetGameObjectActive(obj);
            UIRadioButton radio = obj.GetComponent<UIRadioButton>();
            radio.user_data = type[i];
            // The radio button is configured to deliver its type string to OnSelectType on this
            // panel.
            radio.user_data_recvs = new GameObject[] { this.gameObject };
            radio.user_data_send_name = "OnSelectType";
            obj.GetComponentInChildren<UILabel>().text = type[i];
            mTapParent.AddChild(obj, false);
        }
        mTapParent.mRefreshCount++;
        if (mTapParent.childrens.Count > 0)
        {
            // Clicking the first tab selects its type, so the panel shows items without user
            // input.
            mTapParent.childrens[0].tran.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        }
    }

    void OnSelectType(string type)
    {
        // Scrolls the grid back to its start so a new tab is not shown part-way down.
        mCellParent.transform.localPosition = orgPos;
        RefreshType(type);

    }

    private void RefreshType(string type)
    {
        mCellType = type;
        // Header fields and the matching items go into a fresh message, so the cache stays
        // complete for other tabs.
        net_protocol.S2COffshopShow select = new net_protocol.S2COffshopShow();
        select.awardList = mCacheLimiteData.awardList;
        select.beginTime = mCacheLimiteData.beginTime;
        select.lastTime = mCacheLimiteData.lastTime;
        select.promoId = mCacheLimiteData.promoId;
        for (int i = 0; i < mCacheLimiteData.shopItem.Count; i++)
        {
            if (type.Equals(mCacheLimiteData.shopItem[i].type))
                select.shopItem.Add(mCacheLimiteData.shopItem[i]);
        }
        RefreshData(select);
    }

    private void RefreshData(net_protocol.S2COffshopShow data)
    {
        // An empty filtered set leaves the previous cells on screen.
        if (data == null || data.shopItem == null || data.shopItem.Count < 1)
            return;

        // All tracked cells are destroyed and the dictionary emptied, so CreateList rebuilds the
        // grid.
        foreach (KeyValuePair<int, MarketItemCell> item in mItemCells)
        {
            Destroy(item.Value.gameObject);
        }
        mItemCells.Clear();
        if (mItemCells.Count == 0)
        {
            CreateList(data);
        }
        else
        {
            RefreshUI(data);
        }
        // Notices are rebuilt only when the reply has award records.
        if (data.awardList != null && data.awardList.awardRecord != null && data.awardList.awardRecord.Count > 0)
        {
            RefreshMsgList(data.awardList.awardRecord);
        }
        InitPageBtnstate();
    }

    void RefreshMsgList(List<net_protocol.S2COffshopAward> data)
    {
        if (MsgParent.transform.childCount > 0)
        {
            NGUITools.RemoveChild(MsgParent.transform);
        }
        // Reset so the rebuilt lines start again at the top slot.
        mCurMsgCount = 0;
        for (int i = 0; i < data.Count; i++)
        {
            CItem msg = new CItem();
            msg.Init(data[i].itemId, 0, 0, string.Empty, null);
            CreateMsgList(data[i].roleName, msg);
            mCurMsgCount++;
        }
    }

    void ModifyMsgListPos()
    {
        // Eight lines fit before scrolling. Example: the first call after enable with 11 lines
        // raises y by 50 * 3 = 150; later calls raise it by 50.
        if (mCurMsgCount > 8)
        {
            Vector3 pos = targetPos;
            if (bFirstOpen)
            {
                targetPos = new Vector3(pos.x, pos.y + 50 * (mCurMsgCount - 8), pos.z);
                bFirstOpen = false;
            }
            else
            {
                targetPos = new Vector3(pos.x, pos.y + 50, pos.z);
            }
            // Caps the scroll so the parent never moves above y = 285.
            if (targetPos.y > 285)
            {
                targetPos.y = 285;
            }
            TweenPosition.Begin(MsgParent, 1f, targetPos);
        }
    }

    void CreateMsgList(string name, CItem item)
    {
        GameObject limit = (GameObject)Resources.Load("Prefab/UI/LimitMsgCell", typeof(GameObject));
        GameObject curCell = NGUITools.AddChild(MsgParent, limit);
        curCell.transform.parent = MsgParent.transform;
        curCell.transform.localPosition = new Vector3(curCell.transform.localPosition.x, -mCurMsgCount * 50 - 25, -5);
        curCell.transform.localScale = new Vector3(1, 1, 1);
        // Dragging any line drags the whole notice list.
        curCell.GetComponent<UIDragObject>().target = MsgParent.transform;
        LimitMsgCellController ctrl = curCell.GetComponent<LimitMsgCellController>();
        string txt = name + " " + CDataMgr.GetText(EClientText.E_CT_7145) + item.GetColorName();
        ctrl.SetData(txt);
    }

    private  void SendBuyMsgToServer(int shopItemId)
    {
        net_protocol.PBInt pbInt = new net_protocol.PBInt();
        pbInt.int_value = shopItemId;
        Client.NetWork.SendNetMessage<net_protocol.PBInt>(NetOpcodes_C2SEnum.C2S_OFFSHOP_BUY, pbInt);
    }

    private string GetTimeStr(int time, bool bPre)
    {
        string result = string.Empty;
        // time is treated as seconds at 10,000,000 ticks each. The long literal makes the
        // multiplication 64-bit, so large second counts do not overflow int.
        long ticks = time * 10000000L;
        long addticks = WPPlugin.GetTimeZoneTick() + ticks;
        System.DateTime now = new System.DateTime(addticks);
        if (bPre)
        {
            // The begin form is the localized year, month and day, then the red "HH:mm~" wrapped
            // in NGUI colour markup, e.g. 9:05 gives "09:05~".
            result = string.Format("{0:s}{1:s}{2:s}   ", now.Year + CDataMgr.GetText(EClientText.E_CT_7147), now.Month + CDataMgr.GetText(EClientText.E_CT_7148), now.Day + CDataMgr.GetText(EClientText.E_CT_7149))
                + string.Format("[{0:s}]{1:s}{2:s}", "ff0000", string.Format("{0:d2}:{1:d2}~", now.Hour, now.Minute), "[-]");
        }
        else
        {
            // The end form is only the red "HH:mm".
            result = string.Format("[{0:s}]{1:s}{2:s}", "ff0000", string.Format("{0:d2}:{1:d2}", now.Hour, now.Minute), "[-]");
        }

        return result;
    }

    void CreateList(net_protocol.S2COffshopShow data)
    {
        foreach (KeyValuePair<int, MarketItemCell> item in mItemCells)
        {
            if (item.Value != null)
            {
                Destroy(item.Value.gameObject);
            }
        }
        mItemCells.Clear();
        // The label shows the begin string followed by the end string.
        Lbl_Time.text = GetTimeStr(data.beginTime, true) + GetTimeStr(data.lastTime, false);
        int index = 0;

        for (int i = 0; i < data.shopItem.Count; i++)
        {
            GameObject obj = NGUITools.AddChild(mCellParent, mItemCellPrefab);
            GameObjectOperator.SetGameObjectActive(obj);
            // Example: index 3 lands in column 1, row 1, at (posX + offsetX, posY - offsetY).
            obj.transform.localPosition = new Vector3(posX + offsetX * (index % 2), posY - offsetY * (index / 2));
            MarketItemCell cell = obj.GetComponent<MarketItemCell>();
            cell.SetCellData(data.shopItem[i].itemId, data.shopItem[i].costType, data.shopItem[i].cost, data.shopItem[i].store, data.shopItem[i].bought_count, data.shopItem[i].limited_role);
            if (mItemCells.Count > 0)
            {
                if (!mItemCells.ContainsKey(data.shopItem[i].itemId))
                    mItemCells.Add(data.shopItem[i].itemId, cell);
            }
            else
            {
                mItemCells.Add(data.shopItem[i].itemId, cell);
            }
            index++;
        }
    }

    void RefreshUI(net_protocol.S2COffshopShow data)
    {
        foreach (net_protocol.S2COffshopItem item in data.shopItem)
        {
            // Only cells already tracked by item id are updated; other items are ignored.
            if (mItemCells.ContainsKey(item.itemId))
                mItemCells[item.itemId].SetCellData(item.itemId, item.costType, item.cost, item.store, item.bought_count, item.limited_role);
        }
    }

    void InitPageBtnstate()
    {
        PreBtn.SetActive(true);
        NextBtn.SetActive(true);
        // Clamps page to the range 0 to totalPage - 1. When totalPage is 0, page ends at -1.
        if (page <= 0)
        {
            PreBtn.SetActive(false);
            page = 0;
        }

        if (page >= totalPage - 1)
        {
            NextBtn.SetActive(false);
            page = totalPage - 1;
        }
        GameObjectOperator.SetGameObjectUnActive(PreBtn);
        GameObjectOperator.SetGameObjectUnActive(NextBtn);
    }

    void OnTurnPage(int lastPage)
    {
        // The reported page becomes current before the buttons are re-evaluated.
        page = lastPage;
        InitPageBtnstate();
    }

}
