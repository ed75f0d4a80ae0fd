/*
 * Drives the exchange's buy screen. The left column holds category buttons, some of which expand
 * into per-profession sub-labels. The right side holds one page of sale cells. Each search path
 * (category, role, condition panel, paging) shows SearchingLbl for two seconds, sends a
 * selling-list request and caches the returned condition for paging. Replies arrive through
 * ExchangeMgr's InitCacheSellingItemEve, which is subscribed only while enabled and calls
 * RefreshRightCells. A static search string and type set before opening trigger a first search
 * from Start and reopen EquipUI on destroy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using net_protocol;
using System;

public class ExchangeBuyUIController : UnityEngine.MonoBehaviour 
{

    public GameObject LeftRadioBtnPrefab;

    public GameObject LeftLabelPrefab;

    public UILineFlowLayout LeftRadioBtnParent;

    public GameObject SearchingLbl;

    public UILabel NoItemHintLbl;

    public SearchConditionController mSearchConditionCtrl;

    public GameObject RightExchangeCellPrefab;

    public UILineFlowLayout RightExchaneCellParent;

    /// <summary>
    /// Number of right-hand cells to build. Every enable overwrites it from game config index 89,
    /// and it is static, so all instances share it.
    /// </summary>
    static int MaxCountPerPage=15;

	/// <summary>
	/// Pooled right-hand cells, built once and reused for every page. An empty list is the signal
	/// to build them.
	/// </summary>
	private List<ExchangeItemCell> mExchangeCells = new List<ExchangeItemCell>();

    /// <summary>
    /// Maps each category ID to the flow layout of its left button, so a category click can find
    /// where its sub-labels go.
    /// </summary>
    Dictionary<int, UILineFlowLayout> labelCellParent = new Dictionary<int, UILineFlowLayout>();

    /// <summary>
    /// The request built by the latest search. Paging edits its page number and resends it, keeping
    /// all other filters.
    /// </summary>
    C2SExchangeGoodsList mCacheLastCondition;

    public UILabel PageLbl;

    string mDefaultText;

    /// <summary>
    /// Static, so SetFisrtStringAndType can set it before this screen exists. A non-empty value
    /// means the screen was opened for a preset search.
    /// </summary>
    static string firstSearchString=string.Empty;

    static int firstSearchType = -1;

    /// <summary>
    /// Quality sent by plain searches after the first one; the first plain search sends -1.
    /// </summary>
    int mQualitySelect = 5;

    /// <summary>
    /// Selected category ID. InitLeftRadioBtns seeds it with the first table row's ID.
    /// </summary>
    int mCurSelectType = -1;

    /// <summary>
    /// Profession filter. It stays -2 until a sub-label is chosen, and the preset first search also
    /// sends -2.
    /// </summary>
    int mCurSelectPro = -2;

    /// <summary>
    /// True until the first search runs. That search skips the two-second indicator and sends
    /// quality -1.
    /// </summary>
    bool mIsFirstTimeOpen = true;

    /// <summary>
    /// Local position of the right parent when the cells were built. Restoring it makes each page
    /// start unscrolled.
    /// </summary>
    Vector3 mRightParentOrgPos;

    #region 按钮处理

    private void OnSearchBtn()
    {
        CancelInvoke("WaitToSearch");
        StartCoroutine(WaitToSearch());
    }

    private void OnOpenCondition()
    {
        GameObjectOperator.SetGameObjectActive(mSearchConditionCtrl);
    }

    /// <summary>
    /// The first call sends at once with quality -1. Later calls show SearchingLbl for two seconds,
    /// then send mQualitySelect. Both request page 1 with the current type and profession, an empty
    /// text and the same fixed level, part, order and prefix values as WaitToFirstSearch.
    /// </summary>
    IEnumerator WaitToSearch(bool nextPage=false)
    {
        if (!mIsFirstTimeOpen)
        {
            GameObjectOperator.SetGameObjectActive(SearchingLbl);
            yield return new WaitForSeconds(2.0f);
            GameObjectOperator.SetGameObjectUnActive(SearchingLbl);
            mCacheLastCondition = CClientSendMessage.SendGetExchangeSellingList(mCurSelectType, GetInputText(), mQualitySelect, 1, mCurSelectPro,0,-1,0,-1);
        }
        else 
        {
            mIsFirstTimeOpen = false;
            mCacheLastCondition = CClientSendMessage.SendGetExchangeSellingList(mCurSelectType, GetInputText(), -1, 1, mCurSelectPro, 0, -1, 0, -1);

        }
    }

    /// <summary>
    /// Moves one page away from the manager's CurShowPage, so page 3 becomes 4 or 2. The callers'
    /// bounds checks keep the result between 1 and MaxPageCount.
    /// </summary>
    IEnumerator WaitToSearchNextOrPrePage(bool nextPage)
    {
        GameObjectOperator.SetGameObjectActive(SearchingLbl);
        yield return new WaitForSeconds(2.0f);
        GameObjectOperator.SetGameObjectUnActive(SearchingLbl);
        if (nextPage)
        {
            mCacheLastCondition.page = Client.ExchangeMgr.CurShowPage + 1;
            mCacheLastCondition = CClientSendMessage.SendGetNextSellingPage(mCacheLastCondition);
        }
        else 
        {
            mCacheLastCondition.page = Client.ExchangeMgr.CurShowPage -1;
            mCacheLastCondition = CClientSendMessage.SendGetNextSellingPage(mCacheLastCondition);
        }
    } 

    /// <summary>
    /// Takes text, quality, level, part, order and prefix level from the condition panel and always
    /// waits the two seconds.
    /// </summary>
    IEnumerator WaitToConditionSearch()
    {
        GameObjectOperator.SetGameObjectActive(SearchingLbl);
        yield return new WaitForSeconds(2.0f);
        GameObjectOperator.SetGameObjectUnActive(SearchingLbl);
        mCacheLastCondition = CClientSendMessage.SendGetExchangeSellingList(mCurSelectType, mSearchConditionCtrl.GetInputStr(), mSearchConditionCtrl.Quality, 1, mCurSelectPro, mSearchConditionCtrl.Level, mSearchConditionCtrl.Part, mSearchConditionCtrl.Order, mSearchConditionCtrl.PrefixLevel);
    }

    public void OnConditionSearch()
    {
        GameObjectOperator.SetGameObjectUnActive(mSearchConditionCtrl);
        StartCoroutine(WaitToConditionSearch());
    }


    /// <summary>
    /// Refuses at the last page, for example 5 of 5, and shows a notice instead of sending.
    /// </summary>
    private void OnNextPageBtn()
    {
        if (Client.ExchangeMgr.MaxPageCount <= Client.ExchangeMgr.CurShowPage)
        {
            Client.DoTishiCentreSimple(40317, 1);
            return;
        }
        StartCoroutine(WaitToSearchNextOrPrePage(true));
    }

    /// <summary>
    /// Always empty, so plain searches carry no text filter.
    /// </summary>
    string GetInputText()
    {
        return string.Empty;
    }

    string GetFisrtInputText()
    {
        return firstSearchString;
    }

    /// <summary>
    /// Call this before opening the screen to preset a search. Start consumes the pair, and
    /// OnDestroy clears it.
    /// </summary>
    public static void SetFisrtStringAndType(string input,int type)
    {
        firstSearchString = input;
        firstSearchType = type;
    }

    /// <summary>
    /// Sends nothing on page 1 or below, so the requested page never drops under 1.
    /// </summary>
    private void OnLastPageBtn()
    {
        if (Client.ExchangeMgr.CurShowPage <= 1)
        {
            return;
        }
        StartCoroutine(WaitToSearchNextOrPrePage(false));
    }

    #endregion

	/// <summary>
	/// On every enable this rereads the page size, rebuilds the manager's ID map and subscribes
	/// RefreshRightCells so search replies repaint the list. Both hint labels start hidden.
	/// </summary>
	void OnEnable () 
    {
        MaxCountPerPage = CDataMgr.GetGameConfigByIndex(89);
        Client.ExchangeMgr.BuildIdToFunctionsMap();
        Client.ExchangeMgr.InitCacheSellingItemEve += RefreshRightCells;
        GameObjectOperator.SetGameObjectUnActive(SearchingLbl);
        GameObjectOperator.SetGameObjectUnActive(NoItemHintLbl);
	}

    /// <summary>
    /// Clears the manager's cached results, unsubscribes and tells the server the player left the
    /// exchange, so reopening starts fresh.
    /// </summary>
    void OnDisable()
    {
        Client.ExchangeMgr.Clear();
        Client.ExchangeMgr.InitCacheSellingItemEve -= RefreshRightCells;
        CClientSendMessage.SendExchaneExit();
    }

    /// <summary>
    /// After a preset search, this reopens EquipUI and resets the static pair so a later normal
    /// opening doesn't search again.
    /// </summary>
    void OnDestroy()
    {
        if (firstSearchString != string.Empty)
        {
            Client.DoOpenUI(new EquipOperator(EquipOperatorType.Orange,null), "EquipUI");
            firstSearchString = string.Empty;
            firstSearchType =-1;
        }
    }

    /// <summary>
    /// Builds the cell pool on first use. It then resets scrolling by restoring the original
    /// position and destroying any SpringPosition still moving the parent.
    /// </summary>
    void RefreshRightCells()
    {
        if (mExchangeCells.Count == 0)
        {
            InitRightExchangeCells();
        }
        RightExchaneCellParent.transform.localPosition = mRightParentOrgPos;
        SpringPosition spring = RightExchaneCellParent.GetComponent<SpringPosition>();
        if (spring != null)
        {
            Destroy(spring);
        }
        PageLbl.text = string.Format(CDataMgr.GetText(15013), Client.ExchangeMgr.CurShowPage, Client.ExchangeMgr.MaxPageCount);
        List<PBExchangeGoods> goods = Client.ExchangeMgr.GetCurPageSellingList();
        // The empty hint appears only when page 1 reports no items at all.
        if (Client.ExchangeMgr.CurShowPage == 1 && Client.ExchangeMgr.MaxItemCount<=0)
        {
            NoItemHintLbl.text = string.Format(CDataMgr.GetText(40334), 0);
            GameObjectOperator.SetGameObjectActive(NoItemHintLbl);
        }
        else 
        {
            GameObjectOperator.SetGameObjectUnActive(NoItemHintLbl);
        }
        // With 15 cells and 7 goods, cells 0 to 6 are filled and 7 to 14 hidden. Goods beyond the
        // cell count are not shown.
        for (int i = 0; i < mExchangeCells.Count; i++)
        {
            if (i < goods.Count)
            {
                GameObjectOperator.SetGameObjectActive(mExchangeCells[i]);
                mExchangeCells[i].SetExchangeItemCellData(goods[i],false);
            }
            else
            {
                GameObjectOperator.SetGameObjectUnActive(mExchangeCells[i]);
            }
        }
        RightExchaneCellParent.mRefreshCount++;
    }
	
	/// <summary>
	/// Builds the left column. A preset search then comes from WaitToFirstSearch instead of the
	/// automatic category clicks.
	/// </summary>
	void Start () {
        InitLeftRadioBtns();
        if (firstSearchString!=string.Empty)
        {
            StartCoroutine(WaitToFirstSearch());
        }
	}

    IEnumerator WaitToFirstSearch()
    {
        // Unity treats a yielded int as a one-frame wait, so the request goes out after Start's
        // setup.
        yield return 2;
        // Marks the first search as done, so later plain searches take the delayed path with
        // mQualitySelect.
        mIsFirstTimeOpen = false;
        mCacheLastCondition = CClientSendMessage.SendGetExchangeSellingList(firstSearchType, GetFisrtInputText(), -1, 1, -2,0,-1,0,-1);
    }

    /// <summary>
    /// Records the parent's position and removes old children from both the scene and the layout's
    /// list. It then adds MaxCountPerPage cells, each wired to drag the parent so the list scrolls
    /// from any cell.
    /// </summary>
    private void InitRightExchangeCells()
    {
        mRightParentOrgPos = RightExchaneCellParent.transform.localPosition;
        NGUITools.RemoveChild(RightExchaneCellParent.transform);
        RightExchaneCellParent.childrens.Clear();
        for (int i = 0; i < MaxCountPerPage; i++)
        {
            GameObject child = NGUITools.AddChildNotLoseScale(RightExchaneCellParent.gameObject, RightExchangeCellPrefab, null);
            mExchangeCells.Add(child.GetComponent<ExchangeItemCell>());
            GameObjectOperator.DragObjectConnectToTarget(RightExchaneCellParent.gameObject, child);
            RightExchaneCellParent.AddChild(child);
        }
        RightExchaneCellParent.mRefreshCount++;
    }

    /// <summary>
    /// Creates one button per ExchangeFunction row, set to send OnChooseItemType with the row's ID.
    /// Each button object gets its own flow layout holding the button first, so sub-labels can
    /// follow it.
    /// </summary>
    private void InitLeftRadioBtns()
    {
        LeftRadioBtnParent.childrens.Clear();
        NGUITools.RemoveChild(LeftRadioBtnParent.transform);
        int count = CDataMgr.ExchangeFunction.GetRecordCount();
        int childCount = 0;
        for (int i = 0; i < count; i++)
        {
            string name = CDataMgr.ExchangeFunction.GetDataByNumber<string>(i, CExchangeFunctionTableField.Name);
            
            int type = CDataMgr.ExchangeFunction.GetDataByNumber<int>(i, CExchangeFunctionTableField.ID);
            if (i == 0)
            {
                mCurSelectType = type;
            }
            GameObject child = NGUITools.AddChildNotLoseScale(LeftRadioBtnParent.gameObject, LeftRadioBtnPrefab, null);
            UIButtonDataMessage head = child.GetComponentInChildren<UIButtonDataMessage>();
            head.GetComponentInChildren<UILabel>().text = name;
            head.user_data = type;
            head.target = gameObject;
            head.functionName = "OnChooseItemType";

            GameObjectOperator.DragObjectConnectToTarget(LeftRadioBtnParent.gameObject, head.gameObject);
            LeftRadioBtnParent.AddChild(child);

            UILineFlowLayout flowLayout = child.GetComponent<UILineFlowLayout>();
            flowLayout.space = 0;
            flowLayout.childrens.Clear();
            flowLayout.childrens.Add(new UILineFlowLayoutChild(head.transform));
            flowLayout.Anchor = LineFlowLayoutAnchor.Left;
            // Dictionary.Add throws on a repeated key, so IDs in the ExchangeFunction table must
            // be unique.
            labelCellParent.Add(type, flowLayout);
        }
        // Without a preset search, each button gets a simulated click. Expandable rows build their
        // sub-labels, and other rows search only if their ID differs from the current type.
        if (firstSearchString == string.Empty)
        {
            for(int i=0;i<LeftRadioBtnParent.childrens.Count;i++)
            {
                LeftRadioBtnParent.childrens[i].tran.GetComponentsInChildren<UIButtonDataMessage>(true)[0].gameObject.SendMessage("OnClick",SendMessageOptions.DontRequireReceiver);
            }
        }
        StartCoroutine("WaitToFirstClickLabel");
        LeftRadioBtnParent.mRefreshCount++;
    }

    private IEnumerator WaitToFirstClickLabel()
    {
        // This also waits a single frame before clicking the first sub-label of the first button,
        // if it has one.
        yield return 3;
        if (LeftRadioBtnParent.childrens.Count > 0 && LeftRadioBtnParent.childrens[0].tran.GetComponent<UILineFlowLayout>().childrens.Count > 1)
            LeftRadioBtnParent.childrens[0].tran.GetComponent<UILineFlowLayout>().childrens[1].tran.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);

    }

    /// <summary>
    /// obj is a category ID. Rows whose Profession field is 1 expand: the first click builds
    /// sub-labels, and later clicks toggle them. Other rows select the category and search only
    /// when the selection changes.
    /// </summary>
    private void OnChooseItemType(object obj)
    {
        int index = (int)obj;
        int proOrType = CDataMgr.ExchangeFunction.GetData<int>(index, CExchangeFunctionTableField.Profession);
        if (1 == proOrType)
        {
            mCurSelectType = index;
            UILineFlowLayout parent;
            if (!labelCellParent.TryGetValue(index, out parent))
            {
                return;
            }
            // The layout holds only the button itself, so no sub-labels exist yet.
            if (parent.childrens.Count == 1)
            {
                InitLabelCell(parent, index);
                LeftRadioBtnParent.mRefreshCount+=5;
            }
            else 
            {
                for (int i = 1; i < parent.childrens.Count; i++)
                {
                    GameObject subLabel = parent.childrens[i].tran.gameObject;
                    // A label that is self-active but under an inactive parent counts as hidden
                    // and is shown.
                    subLabel.SetActive(!(subLabel.activeSelf && subLabel.activeInHierarchy));
                }
                LeftRadioBtnParent.mRefreshCount += 5;
            }
        }
        else
        {
            if (mCurSelectType != index)
            {
                mCurSelectType = index;
                OnSearchBtn();
            }
        }
        
    }

    void OnChooseRole(object obj)
    {
        // x carries the profession and y the category, so (3, 12) searches category 12 for
        // profession 3.
        Vector2 indexs=(Vector2)obj;
        int pro=(int)indexs.x;
        int type=(int)indexs.y;
        mCurSelectType=type;
        mCurSelectPro = pro;
        OnSearchBtn();
    }
    
    /// <summary>
    /// Collects the ExchangeAbi rows whose AbiId equals the category and appends one radio label
    /// per row after the button.
    /// </summary>
    private void InitLabelCell(UILineFlowLayout flowLayout, int type)
    {
        int count = CDataMgr.ExchangeAbi.GetRecordCount();
        List<WDBSheetLine> records = new List<WDBSheetLine>();
        for (int i = 0; i < count; i++)
        {
            WDBSheetLine record = CDataMgr.ExchangeAbi.GetDataByNumber(i);
            object childType = record.GetData(CExchangeAbiTableField.AbiId);
            // Equals on the boxed value matches only when AbiId is stored as an int.
            if (childType.Equals(type))
            {
                records.Add(record);
            }
        }

        GameObject child=LeftLabelPrefab;

        for (int i=0;i<records.Count;i++)
        {
            GameObject childgo = NGUITools.AddChildNotLoseScale(flowLayout.gameObject, child, null);
            UIDragObject childCell = childgo.GetComponent<UIDragObject>();
            // Dragging a sub-label scrolls the whole left column.
            childCell.target=LeftRadioBtnParent.transform;

            UIWorldRadioButton childcellState = childgo.GetComponent<UIWorldRadioButton>();
            // A click sends OnChooseRole to this controller, with the Vector2 below as user data.
            childcellState.user_data_recvs=new GameObject[1]{gameObject};
            Vector2 indexs;//index[0] 职业 ;index[1] 类型
            indexs=new Vector2();
            indexs.x=(int)records[i].GetData(CExchangeAbiTableField.UseProfession);
            indexs.y=type;
            childcellState.user_data = indexs;
            childcellState.user_data_send_name = "OnChooseRole";
            childgo.GetComponentInChildren<UILabel>().text = records[i].GetData(CExchangeAbiTableField.Name).ToString();
            flowLayout.childrens.Add(new UILineFlowLayoutChild(childgo.transform));
        }
        flowLayout.mRefreshCount += 3;
    }
}
