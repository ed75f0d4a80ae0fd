/*
 * Builds a soul browser with one tab per soul quality and a scrolling list of soul cells for the
 * open tab. Start creates the tabs and clicks the first one, and OnRadioBtnClick rebuilds the
 * cells, putting souls found in the current contract first. OnEnable asks for fragment counts.
 * SetCurHasNum handles the reply: it fills each cell's owned and needed counts and lights a marker
 * on each tab whose quality has a soul with enough fragments. Fragment updates and contract
 * changes from the client then adjust the cached counts, the markers and the contract list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class SoulUI : MonoBehaviour
{
    public Transform Scroll;
    public UILineFlowLayout TabsParent;
    public UIGrid GhostCellParent;
    public SoulShowPage SoulPage;
    public GameObject signCloneHost;

    string TabBtnPath = "Soul/SoulTypeRadioBtn";
    List<GameObject> Tabs = new List<GameObject>();
    string SoulCellPath = "Soul/SoultItemCell";
    /// <summary>
    /// -1 means no tab is open, so the next tab click always rebuilds the cells.
    /// </summary>
    int currentOpenPage = -1;
    List<GameObject> SoulCells = new List<GameObject>();

    GhostAvatar mGhostAvatar;
    /// <summary>
    /// Filled with SoulInfo entries by GetSoulMaxQuality and searched by card id in
    /// GetSoulIdInContract.
    /// </summary>
    System.Collections.ArrayList GInfoArray = new System.Collections.ArrayList();
    System.Collections.ArrayList GArray = new System.Collections.ArrayList();
    float StartX = -3;
    float StartY = 122;
    float CellHeight = 33;

    //问号面板摆放位置
    Vector3 CellParentOriPos = new Vector3(69, 108, 0);

    List<int> qualityTypes;
    List<CItem> curItemList;
    List<SoulItemCell> curSoulItemCellList;

    /// <summary>
    /// Scratch results of GetCurHasNum, read straight after each call to fill one cell.
    /// </summary>
    int mCurHasNum;
    int mNeedNum;
    int mCurFragId;
    bool mShowBtn;
    bool mIsEnough;

    /// <summary>
    /// Cached server reply holding fragment item ids and counts; null until SetCurHasNum receives
    /// one.
    /// </summary>
    net_protocol.S2CSoulFagmentInfo SoulFragInfo;

    #region Unity
    void OnEnable()
    {
        // Removing before adding keeps each handler subscribed once, even when the object is
        // enabled again and again.
        Singleton<Client>.Instance.SoulGetContract -= new Client.OnSoulGetContract(OnSoulGetContract);
        Singleton<Client>.Instance.SoulFragMentInfo -= new Client.OnSoulFragMentInfo(SetCurHasNum);
        Singleton<Client>.Instance.SoulFragmentUpdate -= new Client.OnSoulFragmentUpdate(RefreshFragmentNum);
        Singleton<Client>.Instance.SoulRefreshContract -= new Client.OnSoulRefreshContract(RefreshContract);
        Singleton<Client>.Instance.SoulFragmentUpdate -= new Client.OnSoulFragmentUpdate(SetSignInfo);
        Singleton<Client>.Instance.SoulGetContract += new Client.OnSoulGetContract(OnSoulGetContract);
        Singleton<Client>.Instance.SoulFragMentInfo += new Client.OnSoulFragMentInfo(SetCurHasNum);
        // RefreshFragmentNum is added before SetSignInfo on the same event, so the cached count
        // changes before the markers are worked out again.
        Singleton<Client>.Instance.SoulFragmentUpdate += new Client.OnSoulFragmentUpdate(RefreshFragmentNum);
        Singleton<Client>.Instance.SoulRefreshContract += new Client.OnSoulRefreshContract(RefreshContract);
        Singleton<Client>.Instance.SoulFragmentUpdate += new Client.OnSoulFragmentUpdate(SetSignInfo);
        // Cleared so old counts are not reused; cells built before the reply arrives show zero
        // owned until SetCurHasNum fills them again.
        SoulFragInfo = null;
        CClientSendMessage.SendSoulFragmentNumRequest();
        curItemList = new List<CItem>();
        curSoulItemCellList = new List<SoulItemCell>();
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.SoulGetContract -= new Client.OnSoulGetContract(OnSoulGetContract);
        if (mGhostAvatar != null && mGhostAvatar.gameObject != null)
            mGhostAvatar.gameObject.SetActive(false);
        Singleton<Client>.Instance.SoulFragMentInfo -= new Client.OnSoulFragMentInfo(SetCurHasNum);
        Singleton<Client>.Instance.SoulFragmentUpdate -= new Client.OnSoulFragmentUpdate(RefreshFragmentNum);
        Singleton<Client>.Instance.SoulRefreshContract -= new Client.OnSoulRefreshContract(RefreshContract);
        Singleton<Client>.Instance.SoulFragmentUpdate -= new Client.OnSoulFragmentUpdate(SetSignInfo);
        SoulFragInfo = null;
        if (curItemList != null && curItemList.Count > 0)
            curItemList.Clear();
        curItemList = null;

        if (curSoulItemCellList != null && curSoulItemCellList.Count > 0)
            curSoulItemCellList.Clear();
        curSoulItemCellList = null;

        if (signList != null && signList.Count > 0)
        {
            signList.Clear();
            signList = null;
        }

    }
    void RefreshContract()
    {
        // Only the contract list is rebuilt; the open tab's cells keep their order until the tab
        // is rebuilt.
        GInfoArray = Client.SoulManager.GetSoulMaxQuality(Client.SoulManager.SoulContract.collections);
    }
    void RefreshFragmentNum(net_protocol.PBSoulFagment req)
    {
        // Ignored until the full fragment info has arrived.
        if (SoulFragInfo == null)
            return;
        // Updates the cached count for the matching item id in place. An unknown id changes
        // nothing, and no cell is redrawn here.
        for (int i = 0; i < SoulFragInfo.item.Count; i++)
        {
            if (SoulFragInfo.item[i].item_id == req.item_id)
            {
                SoulFragInfo.item[i].item_count = req.item_count;
                break;
            }
        }
    }

    void Start()
    {
        UIParentMessageContainer container = transform.parent.GetComponent<UIParentMessageContainer>();
        // The first RefObject of the parent's container supplies the avatar that is shared with
        // SoulPage.
        if (container != null)
            mGhostAvatar = container.RefObject[0].GetComponent<GhostAvatar>();

        SoulPage.m_GhostAvatar = mGhostAvatar;

        mGhostAvatar.transform.parent.transform.localPosition = Vector2.zero;

        if (Client.SoulManager.SoulContract != null)
        {
            GInfoArray = Client.SoulManager.GetSoulMaxQuality(Client.SoulManager.SoulContract.collections);
        }

        AddTabs();
        TabsParent.RefreshNow(false);
        // Start also runs again from OnSoulGetContract. AddTabs then adds nothing because the tabs
        // exist, and the reset of currentOpenPage to -1 makes this click rebuild the first tab's
        // cells.
        if (Tabs.Count > 0)
            Tabs[0].SendMessage("OnClick");

        SetTabsSign();
    }
    #endregion

    void AddTabs()
    {
        // Tabs are built only once per object.
        if (Tabs.Count <= 0)
        {
            qualityTypes = Client.GhostMar.GetSoulQualityList();
            Tabs.Clear();
            for (int i = 0; i < qualityTypes.Count; i++)
            {
                GameObject Radiobtn = NGUITools.AddChildByPath(TabBtnPath, TabsParent.gameObject);
                UIRadioButton uiRadioBtn = Radiobtn.GetComponent<UIRadioButton>();
                if (uiRadioBtn != null)
                {
                    uiRadioBtn.LblTarget.text = ColorOperation.GetColorNameByQuality(qualityTypes[i]) + CDataMgr.GetText(10362);
                }
                // user_data carries the quality as an int, which OnRadioBtnClick casts back;
                // user_data_recvs points the button at this object.
                uiRadioBtn.user_data = qualityTypes[i];
                uiRadioBtn.user_data_recvs = new GameObject[1];
                uiRadioBtn.user_data_recvs[0] = gameObject;

                Tabs.Add(Radiobtn);
                TabsParent.AddChild(Radiobtn, false);
            }
        }
    }

    void OnSoulGetContract()
    {
        // -1 forces the first tab's cells to be rebuilt against the new contract.
        currentOpenPage = -1;
        Start();
    }

    void OnRadioBtnClick(object obj)
    {
        
        int qualityType = (int)obj;
        // Clicking the quality that is already open does nothing.
        if (currentOpenPage != qualityType)
        {
            currentOpenPage = qualityType;
            // Both lists are rebuilt in step with SoulCells, so index i refers to the same soul in
            // all three.
            curItemList.Clear();
            curSoulItemCellList.Clear();
            List<CItem> items = new List<CItem>(Client.GhostMar.GetSoulsByQuality(qualityType));

            SoulCells.Clear();
            #region DestroySoulImmediate
            // Destroyed from the last child down so the indices stay valid, and destroyed at once
            // so the old cells are gone before the grid repositions.
            for (int i = GhostCellParent.transform.childCount - 1; i >= 0; i--)
            {
                UnityEngine.Object.DestroyImmediate(GhostCellParent.transform.GetChild(i).gameObject);
            }
            #endregion
            // The spring is disabled so it cannot pull the grid away from the reset position.
            SpringPosition sp = GhostCellParent.GetComponent<SpringPosition>();
            if (sp != null)
                sp.enabled = false;
            GhostCellParent.transform.localPosition = CellParentOriPos;
            List<int> list = new List<int>();
            // Walks backwards so RemoveAt skips no entry. Contracted souls are added first in
            // reverse order and the rest afterwards in their original order. For A, B, C, D with B
            // and D in the contract, the cells read D, B, A, C. A SoulId of 0, or the -1 miss,
            // counts as not contracted.
            for (int i = items.Count - 1; i >= 0; i--)
            {
                int id = GetSoulIdInContract(items[i].ConstGhost.GetCardId());
                if (id > 0)
                {
                    list.Add(id);
                    AddSoulItemCell(items[i], true);
                    items.RemoveAt(i);
                }
            }
            for (int i = 0; i < items.Count; i++)
            {
                AddSoulItemCell(items[i], false);
            }
            if (SoulCells.Count > 0)
                SoulCells[0].SendMessage("OnClick");
            // Lays out the newly added children on the grid's next update.
            GhostCellParent.repositionNow = true;
        }
    }

    void AddSoulItemCell(CItem item, bool IsGet)
    {
        GameObject SoulItem = NGUITools.AddChildByPath(SoulCellPath, GhostCellParent.gameObject);

        // The prefab's own drag component moves the whole cell grid. The second one added below
        // drags Scroll instead; its scale of (0,-1,0) drops horizontal movement and inverts
        // vertical movement.
        UIDragObject dragObj = SoulItem.GetComponent<UIDragObject>();
        if (dragObj != null)
        {
            dragObj.target = GhostCellParent.transform;
        }
        dragObj.backTop = true;
 
        UIDragObject slideDragObj = SoulItem.AddComponent<UIDragObject>();
        slideDragObj.target = Scroll;
        slideDragObj.scale = new Vector3(0, -1, 0);
        slideDragObj.restrictWithinPanel = true;

        SoulItemCell cell = SoulItem.GetComponent<SoulItemCell>();

        // Fills the scratch fields for this item; they must be read before the next call
        // overwrites them.
        GetCurHasNum(item);
        cell.SetItem(item, IsGet);

        //set fragment id
        cell.SetFragmentId(mCurFragId);
        cell.SetHasNum(mCurHasNum, mNeedNum, mShowBtn, mIsEnough);
        cell.SoulShowPage = SoulPage;

        SoulCells.Add(SoulItem);
        curItemList.Add(item);
        curSoulItemCellList.Add(cell);
    }

    void GetCurHasNum(CItem item)
    {
        // The needed count is the ActivateNum of the soul's Ghost row, or 0 if the row is missing.
        mNeedNum = GetTotalActiveNum(item.ConstGhost.GetID());
        mCurHasNum = 0;
        mCurFragId = 0;

        // Maps each fragment item id to a card id through SoulShow and compares it with the soul's
        // card id; the first match wins.
        if (SoulFragInfo != null)
        {
            for (int i = 0; i < SoulFragInfo.item.Count; i++)
            {
                //fragment id
                int cardId = GetAccordingCardId(SoulFragInfo.item[i].item_id);
                if (cardId == item.ConstGhost.GetCardId())
                {
                    mCurHasNum = SoulFragInfo.item[i].item_count;
                    mCurFragId = SoulFragInfo.item[i].item_id;
                    break;
                }
            }
        }

        // For example, needing 30 with 12 owned shows the button and is not enough; needing 0
        // hides the button and always counts as enough.
        mShowBtn = mNeedNum <= 0 ? false : true;
        mIsEnough = mCurHasNum >= mNeedNum ? true : false;
    }

    #region Sign
    List<GameObject> signList;
    void SetTabsSign()
    {
        if (signList == null)
            signList = new List<GameObject>();
        if (Tabs.Count <= 0)
            AddTabs();
        // Markers are created once; later calls keep the existing ones.
        if (signList.Count <= 0)
        {
            for (int i = 0; i < Tabs.Count; ++i)
            {
                // One marker per tab, cloned from signCloneHost under the tab, placed at (66,14),
                // shrunk to 80 percent and hidden until SetSignInfo lights it.
                GameObject obj = NGUITools.AddChildNotLoseScale(Tabs[i], signCloneHost, null);
                signList.Add(obj);
                Vector3 vector = obj.transform.localScale;

                obj.transform.localPosition = new Vector3(66, 14, 0);
                obj.transform.localScale = new Vector3(vector.x * 0.8f, vector.y * 0.8f, 1);

                obj.SetActive(false);
            }
        }
    }
    void SetSignInfo(net_protocol.PBSoulFagment req = null)
    {
        if (SoulFragInfo != null)
        {
            // All markers are hidden first, so only qualities that still have enough fragments end
            // up lit.
            RefreshSinInfo();
            for (int i = 0; i < SoulFragInfo.item.Count; ++i)
            {
                {
                    // Chains fragment item id to card id through SoulShow, card id to Ghost ID,
                    // and Ghost ID to the needed count; each lookup returns 0 when nothing
                    // matches.
                    int cardId = GetAccordingCardId(SoulFragInfo.item[i].item_id);
                    int iId = GetAccordingID(cardId);
                    int needCount = GetTotalActiveNum(iId);
                    int hasCount = 0;
                    // When called for an update, the incoming count replaces the cached one for
                    // that item.
                    if (req != null)
                    {
                        if (req.item_id == SoulFragInfo.item[i].item_id)
                            hasCount = req.item_count;
                        else
                            hasCount = SoulFragInfo.item[i].item_count;
                    }
                    else
                        hasCount = SoulFragInfo.item[i].item_count;

                    if (hasCount >= needCount)
                    {
                        int quality = GetAccordingQuality(iId);
                        // The marker index is the quality minus the first listed quality. For
                        // example, qualities {2,3,4,5} and quality 4 give index 2, the third tab.
                        // This lines up with the tabs only when the list rises by one per tab.
                        SetSignInfoActive(quality - qualityTypes[0], true);
                    }

                }
            }
        }
    }
    void RefreshSinInfo()
    {
        if (null == signList)
            SetTabsSign();
        for (int i = 0; i < signList.Count; ++i)
        {
            signList[i].SetActive(false);
        }
    }
    void SetSignInfoActive(int index, bool show)
    {
        // Indices outside the tabs are ignored, and markers are only switched on here.
        if (index >= 0 && signList.Count > index && !signList[index].active)
        {
            signList[index].SetActive(show);
        }
    }
    #endregion

    protected void SetCurHasNum(net_protocol.S2CSoulFagmentInfo soulFragInfo)
    {
        // Replaces the cache and works out every cell of the open tab again, which relies on
        // curItemList and curSoulItemCellList sharing indices.
        SoulFragInfo = soulFragInfo;

        if (curSoulItemCellList != null && curSoulItemCellList.Count > 0)
        {
            for (int i = 0; i < curSoulItemCellList.Count; i++)
            {
                GetCurHasNum(curItemList[i]);
                curSoulItemCellList[i].SetFragmentId(mCurFragId);
                curSoulItemCellList[i].SetHasNum(mCurHasNum, mNeedNum,
                                                 mShowBtn, mIsEnough);
            }
        }

        // Markers are worked out again from the new cache, with no incoming count taking over.
        SetSignInfo();
    }
    int GetAccordingCardId(int fragItemId)
    {
        // Scans the SoulShow rows in order and returns the card id of the first row with this item
        // id, or 0 if none matches.
        for (int i = 0; i < CDataMgr.SoulShow.GetRecordCount(); ++i)
        {
            WDBSheetLine soulLine = CDataMgr.SoulShow.GetDataByNumber(i);
            if (soulLine.GetData<int>(WDB_SoulShow.ItemId) == fragItemId)
            {
                int cardId = soulLine.GetData<int>(WDB_SoulShow.CardID);
                return cardId;
            }
        }
        return 0;
    }
    int GetAccordingID(int cardID)
    {
        // The same scan over the Ghost rows keyed by card id, returning that row's ID or 0.
        for (int i = 0; i < CDataMgr.Ghost.GetRecordCount(); ++i)
        {
            WDBSheetLine gdLine = CDataMgr.Ghost.GetDataByNumber(i);
            if (gdLine.GetData<int>(WDB_GhostField.CardID) == cardID)
            {
                int iId = gdLine.GetData<int>(WDB_GhostField.ID);
                return iId;
            }
        }
        return 0;
    }
    int GetAccordingQuality(int ID)
    {
        // Direct lookup by ID; returns 0 when the row is missing.
        WDBSheetLine line = CDataMgr.Ghost.GetData(ID);
        if (line != null)
        {
            return line.GetData<int>(WDB_GhostField.Quality);
        }
        return 0;
    }
    int GetTotalActiveNum(int itemId)
    {
        WDBSheetLine line = CDataMgr.Ghost.GetData(itemId);
        if (line != null)
        {
            return line.GetData<int>(WDB_GhostField.ActivateNum);
        }
        return 0;
    }
    int GetSoulIdInContract(int cardId)
    {
        // Returns the SoulId of the first contract entry with this card id, or -1; entries that
        // are not SoulInfo are skipped.
        for (int i = 0; i < GInfoArray.Count; ++i)
        {
            SoulInfo info = GInfoArray[i] as SoulInfo;
            if (info != null && info.CardID == cardId)
            {
                return info.SoulId;
            }
        }
        return -1;
    }
}
