/*
 * Acts as the gang table's data source, building or reusing one GangInfoController row per entry
 * in GangMgr.GlobalGangList. It also drives paging, searching and applying to a gang. A row click
 * stores that gang's id here. Next pages come from either the plain list or the current search,
 * and mIsRequestNextPage blocks further requests until the client's RefreshGangList event
 * refreshes the view in place. Joining sends an apply for the stored id, marks the matching rows
 * and records the id in GangMgr's apply list.
 */
using System;
using UnityEngine;

/// <summary>
/// 帮派界面数据加载
/// </summary>
public class GangInfoGetControler : MonoBehaviour, ILKUITableViewDataSourceInterface
{
    //!申请加入帮派
    public GameObject GangJoinButton;
    public GangTableView gangTableView;
    public GameObject gangInfoPerfab;
    public UILabel m_GangNameLbl;

    private long mCurrGangID;

    /// <summary>
    /// Both page counters start at 1 and are incremented before each request, so the first
    /// next-page request asks for page 2.
    /// </summary>
    private int mPageNum = 1;
    private bool mIsRequestNextPage;
    private bool m_IsUseSearch;
    private int m_SearchPageNum = 1;
    private string gangName = string.Empty;
    private string m_TishiContent;

    void Awake()
    {
        m_TishiContent = CDataMgr.GetText(30204);
        gangTableView.dataSource = this;
        Button.SetDelegateToButton(GangJoinButton, delegate() { this.OnJoinGang(); });
        m_IsUseSearch = false;
    }

    //! 界面切换时 重新加载数据
    void OnEnable()
    {

        //重置下拉状态
        mPageNum = 1;
        mIsRequestNextPage = false;
        //! 重置分页，选中项
        mPageNum = 1;
        m_SearchPageNum = 1;
        mCurrGangID = 0;
        gangTableView.ReloadData();
        // Subscribed here and removed in OnDisable, so list refreshes only update the view while
        // it is shown.
        Singleton<Client>.Instance.RefreshGangList += this.OnDoGetExtraGanginfo;
    }

    void OnDisable()
    {
        Singleton<Client>.Instance.RefreshGangList -= this.OnDoGetExtraGanginfo;
    }

	void OnDestroy()
	{
		m_IsUseSearch = false;
	}

    /// <summary>
    /// 当收取帮派信息后
    /// </summary>
    void OnDoGetExtraGanginfo()
    {
        this.mIsRequestNextPage = false;
        gangTableView.UpdateTableViewAtCurrentIndex();
    }

    void RequestNextSearchPage()
    {
        m_SearchPageNum++;
        CClientSendMessage.SendGangSearch(m_SearchPageNum, gangName);
    }

    //! 请求下一页的数据
    void ReqestNextPageData()
    {
        if (mIsRequestNextPage) return;
        //防止在没有返回数据之前继续请求数据
        mIsRequestNextPage = true;
        // OnEnable does not clear m_IsUseSearch, so after a search, paging keeps following the
        // search term even when the view is shown again.
        if (m_IsUseSearch)
        {
            RequestNextSearchPage();
            return;
        }
        mPageNum++;
        CClientSendMessage.SendGangGetList(mPageNum);
    }

    public void OnClickToSelected(GangInfoController giCon)
    {
        this.mCurrGangID = giCon.GangID;
    }

    //! 搜索帮会
    private void SearchGang()
    {
        if (m_GangNameLbl != null)
        {
            gangName = m_GangNameLbl.text;
            // Text equal to m_TishiContent is sent as an empty name.
            if (gangName.Equals(m_TishiContent))
            {
                gangName = string.Empty;
            }
            m_IsUseSearch = true;
            m_SearchPageNum = 1;
            // Clearing the list and calling OnDoGetExtraGanginfo empties the table and releases
            // the page lock before page 1 of the search is sent.
            GangSenceController.mSelf.GangMgr.ClearGangList();
            OnDoGetExtraGanginfo();
            CClientSendMessage.SendGangSearch(m_SearchPageNum, gangName);
        }
    }



    //! 加入帮会
    void OnJoinGang()
    {
        // 0 means no row has been clicked since OnEnable; a message is shown and no request is
        // sent.
        if (this.mCurrGangID == 0)
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(9031), 0);
            return;
        }
        CClientSendMessage.SendGangApply(this.mCurrGangID);
        this.SetGangInFoApplied();

    }

    //! 将选中帮会标记为已申请
    void SetGangInFoApplied()
    {
        //广播 消息
        this.gangTableView.BroadcastMessage("ChangedToApplied", this.mCurrGangID, SendMessageOptions.DontRequireReceiver);
        GangSenceController.mSelf.GangMgr.AddGangInApplyList(this.mCurrGangID);
    }

    #region ILKUITableViewDataSourceInterface 成员

    public LKUITableViewCell TableViewCellAtIndexPath(LKUITableView tableView, int index)
    {
        LKUITableViewCell gangItemCell;
        gangItemCell = tableView.GetUnactivedCell("GangItem");
        // index must be below GlobalGangList.Count, the value returned by
        // NumberOfRowsForTableView; new and reused cells are filled the same way.
        net_protocol.PBGang gangItemData = GangSenceController.mSelf.GangMgr.GlobalGangList[index];
        if (gangItemCell == null)
        {
            gangItemCell = (GameObject.Instantiate(gangInfoPerfab) as GameObject).GetComponent<LKUITableViewCell>();
        }


        if (gangItemCell != null)
        {
            GangInfoController gangCon = gangItemCell.GetComponent<GangInfoController>();
            gangCon.index = index;
            //判断是否是已申请状态
            bool isAppliedStatu = GangSenceController.mSelf.GangMgr.HaveApplyThisGang(gangItemData.gang_id) ? true : false;
            //判断是否为选中状态
            bool isSelected = this.mCurrGangID == gangItemData.gang_id ? true : false;
            gangCon.SetData(gangItemData, isAppliedStatu, isSelected);
            gangCon.ParentController = this;
        }
        return gangItemCell;
    }

    public int NumberOfRowsForTableView(LKUITableView tableView)
    {
        return GangSenceController.mSelf.GangMgr.GlobalGangList.Count;
    }

    #endregion

}
