/*
 * Builds and drives a horizontally paged list of combine recipes for one combine type.
 * PutCombineItem is raised by the client event hooked in OnEnable. It stores the type id and
 * manager and calls RefreshUI, which builds one page per ItemCombineData and turns to the first
 * page a frame later. OnTurnPage tracks mCurrentPage and the arrow buttons, and the combine,
 * quick-combine and one-key handlers send compose or merge requests for that page's data, usually
 * after a confirmation box. GemMerge reloads the manager's data and tries to keep the current
 * page.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EquipCombineRightPageController : MonoBehaviour
{
    /// <summary>
    /// Width of one page, used both as the x step between pages and as the drag page size.
    /// </summary>
    private const int CellSize = 423;
    private const int Space = 10;

    public GameObject mNextPageBtn;
    public GameObject mPrePageBtn;
    public GameObject mPagePrefab;
    public GameObject m_GemShopBtn;
    public GameObject m_QuickCombineBtn;
    public UIPageController mPageController;

    private int mCombineId;
    private ItemCombineManager mCombineMgr;
    private List<ItemCombineData> mCombineDataList;
    /// <summary>
    /// Container's starting local position, captured in Awake so RefreshUI can put it back after
    /// drags have moved it.
    /// </summary>
    private Vector3 mOrgPos;
    /// <summary>
    /// Index into mCombineDataList of the page shown; every combine handler reads the data at this
    /// index.
    /// </summary>
    private int mCurrentPage;

    void Awake()
    {
        mOrgPos = mPageController.transform.localPosition;
        mPageController.pages = null;
        mPageController.EventReceiver = gameObject;
    }

    void OnEnable()
    {
        // These subscriptions are paired with the removals in OnDisable, so a disabled page
        // receives no data or merge events.
        Singleton<Client>.Instance.PutCombineItem += PutCombineItem;
        Singleton<Client>.Instance.GemMerge += GemMerge;
        SetBtnState();
    }

    void OnGemShop()
    {
        Client.DoUINodeShow("ShopUI", true);
        Client.DoOpenShop(1);
    }

    /// <summary>
    /// Hides both buttons first, then shows exactly one: the gem shop button when GemStoneUI
    /// reports the gem UI, otherwise the quick-combine button.
    /// </summary>
    void SetBtnState()
    {
        GameObjectOperator.SetGameObjectUnActive(m_GemShopBtn);
        GameObjectOperator.SetGameObjectUnActive(m_QuickCombineBtn);
        if (GemStoneUI.IsInGemUI)
        {
            GameObjectOperator.SetGameObjectActive(m_GemShopBtn);
        }
        else
        {
            GameObjectOperator.SetGameObjectActive(m_QuickCombineBtn);
        }
    }

    void OnDisable()
    {
        Singleton<Client>.Instance.PutCombineItem -= PutCombineItem;
        Singleton<Client>.Instance.GemMerge -= GemMerge;
    }

    /// <summary>
    /// Needs PutCombineItem to have run so mCombineMgr is set. RefreshUI leaves mCurrentPage
    /// unchanged, so lastPage is the page before the reload. If it still falls inside the new list,
    /// e.g. page 2 of 4, the view jumps straight back to it; page 0 or a list that shrank to 2
    /// resets to page 0.
    /// </summary>
    void GemMerge(int gemId)
    {
        mCombineMgr.InitCombineData();
        int lastPage = mCurrentPage;
        RefreshUI(false);
        if (mCurrentPage > 0 && mCurrentPage < mCombineDataList.Count)
        {
            mPageController.SimulatorOnClickTurnPageImmediately(lastPage);
        }
        else
        {
            mPageController.SimulatorOnClickTurnPageImmediately(0);
        }
    }

    /// <summary>
    /// With three pages, page 0 hides previous and shows next, page 2 hides next and shows
    /// previous, and page 1 shows both. A single page hides both. An out-of-range page leaves
    /// mCurrentPage untouched.
    /// </summary>
    void OnTurnPage(int page)
    {
        if (page >= mCombineDataList.Count)
        {
            return;
        }

        mCurrentPage = page;
        if (mCombineDataList.Count == 1)
        {
            GameObjectOperator.SetGameObjectUnActive(mPrePageBtn);
            GameObjectOperator.SetGameObjectUnActive(mNextPageBtn);
            return;
        }

        if (mCurrentPage == 0)
        {
            GameObjectOperator.SetGameObjectUnActive(mPrePageBtn);
            GameObjectOperator.SetGameObjectActive(mNextPageBtn);
        }
        else if (mCurrentPage == mCombineDataList.Count - 1)
        {
            GameObjectOperator.SetGameObjectUnActive(mNextPageBtn);
            GameObjectOperator.SetGameObjectActive(mPrePageBtn);
        }
        else
        {
            GameObjectOperator.SetGameObjectActive(mNextPageBtn);
            GameObjectOperator.SetGameObjectActive(mPrePageBtn);
        }
    }

    void OnNextBtn()
    {
        // Keeps the requested page inside 0..Count-1, so the arrows do nothing at either end.
        if (mCurrentPage + 1 < mCombineDataList.Count)
        {
            mPageController.SimulatorOnClickTurnPageWithoutButton(mCurrentPage + 1);
        }
    }

    void OnPreBtn()
    {
        if (mCurrentPage - 1 >= 0)
        {
            mPageController.SimulatorOnClickTurnPageWithoutButton(mCurrentPage - 1);
        }
    }

    void OnCombineBtn()
    {
        ItemCombineData combineData = mCombineDataList[mCurrentPage];
        // Gem recipes are handed to GemCheckCost and skip the bind check below.
        if (combineData.IsGem)
        {
            combineData.GemCheckCost();
            return;
        }

        int canCombineCount = combineData.GetCountCanCombine(true);
        if (canCombineCount <= 0)
        {
            return;
        }

        ItemIdAndCount cost = combineData.GetCostItemList();
        CContainer mainBag = Client.Inventory.GetMainBag();
        List<CItem> costItems = mainBag.GetItemListByItemId(cost.ItemId);
        // Starts true, so an empty cost item list also sends without asking; any single unbound
        // stack in the main bag brings up the confirmation box first.
        bool allBind = true;
        for (int i = 0; i < costItems.Count; i++)
        {
            if (!costItems[i].m_bBind)
            {
                allBind = false;
                break;
            }
        }

        if (allBind)
        {
            CClientSendMessage.SendComposeItem(combineData.GetNextId(), 1);
        }
        else
        {
            MessageBox.JustShow(CDataMgr.GetText(46219), () =>
            {
                CClientSendMessage.SendComposeItem(combineData.GetNextId(), 1);
            }, null);
        }
    }

    void OnOneKeyCombineBtn()
    {
        // The VIP privilege check gates the whole action; the confirmation text puts the
        // green-coloured type name into a localized format.
        Client.VipMgr.DoPrivilegeAction(WDB_VipField.EquipCompose, () =>
        {
            string typeName = CDataMgr.ItemCombineType.GetData<string>(mCombineId, CItemCombineTypeField.Name);
            typeName = ColorOperation.MakeGreenColor(typeName);
            string format = CDataMgr.GetText(40360);
            string tip = string.Format(format, typeName);
            MessageBox.JustShow(tip, () =>
            {
                CClientSendMessage.SendItemCombineOneKey(mCombineId);
            }, null);
        });
    }

    void OnQuickCombineBtn()
    {
        ItemCombineData combineData = mCombineDataList[mCurrentPage];
        int count = combineData.GetCountCanCombine(true);
        if (count <= 0)
        {
            return;
        }

        string format = CDataMgr.GetText(40361);
        ItemIdAndCount cost = combineData.GetCostItemList();
        CItem costItem = new CItem(combineData.GetItemId(), 0);
        CItem nextItem = new CItem(combineData.GetNextId(), 0);
        // Total cost shown to the player, e.g. 4 possible combines at 3 items each gives 12.
        int costCount = count * cost.ItemCount;
        string tip = string.Format(format, costCount, costItem.GetColorName(), count, nextItem.GetColorName());
        // count and combineData are captured, so the request uses the values computed when the box
        // was opened.
        MessageBox.JustShow(tip, () =>
        {
            if (!combineData.IsGem)
            {
                CClientSendMessage.SendComposeItem(combineData.GetNextId(), count);
            }
            else
            {
                CClientSendMessage.SendGemMerge(combineData.GetNextId(), count, 0);
            }
        }, null);
    }

    /// <summary>
    /// Entry point for new data: stores the combine type id and manager that RefreshUI, GemMerge
    /// and the one-key handler read.
    /// </summary>
    void PutCombineItem(int itemData, ItemCombineManager combineMgr)
    {
        mCombineId = itemData;
        mCombineMgr = combineMgr;
        RefreshUI(true);
    }

    void RefreshUI(bool isTurn = true)
    {
        // Removes the old pages and resets the container position. Any SpringPosition is destroyed
        // so a leftover spring tween does not pull the container away from mOrgPos.
        NGUITools.RemoveChild(mPageController.transform);
        mPageController.transform.localPosition = mOrgPos;
        SpringPosition spring = mPageController.GetComponent<SpringPosition>();
        if (spring != null)
        {
            Destroy(spring);
        }

        List<ItemCombineData> dataList = mCombineMgr.GetItemListByType(mCombineId);
        mCombineDataList = dataList;
        mPageController.pages = new List<GameObject>();
        // One page per recipe. The first page is also registered as pageCell0, and every drag
        // handler gets the full page count and the container as its target.
        for (int i = 0; i < dataList.Count; i++)
        {
            GameObject page = NGUITools.AddChildNotLoseScale(mPageController.gameObject, mPagePrefab);
            if (i == 0)
            {
                mPageController.pageCell0 = page;
            }
            mPageController.pages.Add(page);

            CombinePageUIController pageCtrl = page.GetComponent<CombinePageUIController>();
            pageCtrl.SetCombineData(dataList[i]);

            UIDragXPage drag = page.GetComponent<UIDragXPage>();
            drag.pageCount = dataList.Count;
            drag.target = mPageController.transform;
            drag.pageSize = CellSize;
            drag.SetEdge();

            Vector3 pos = page.transform.localPosition;
            // Pages sit 423 apart with a 10 offset, e.g. the third page (i = 2) lands at x = 856.
            pos.x = CellSize * i + Space;
            page.transform.localPosition = pos;
        }

        // GemMerge passes false and does its own page turn instead of resetting to page 0.
        if (isTurn)
        {
            StartCoroutine(WaitToTurnPage());
        }
    }

    IEnumerator WaitToTurnPage()
    {
        // Yielding a non-null value waits one frame, so the turn to page 0 runs after the new
        // pages exist.
        yield return 1;
        mPageController.SimulatorOnClickTurnPageWithoutButton(0);
    }
}
