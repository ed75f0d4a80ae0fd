/*
 * Shows a four-page bracket view for a ranked battle, one page per group A to D, built once from
 * the node list in Client.PvStrideMgr. CreatePage instantiates every eligible node on every page
 * and records each as a page-tagged St_PageNode in mNodes; each page's PvsRankPageController goes
 * into Groups. RefreshPage then reads the shared Pvs_RankBattleData and CurPvsRankBattOrder to
 * fill player labels, show path and flag nodes, and start a countdown. Update polls the page
 * controller so that drag-driven page changes also trigger a refresh, and it ticks the shared
 * pvsRankTimeCount down once per second.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class PvsRankBattleUIController : MonoBehaviour {

    /// <summary>
    /// Links a node definition to the page it was placed on and to the object created for it;
    /// refresh methods filter mNodes by st_Page.
    /// </summary>
    private struct St_PageNode
    {
        public int st_Page;
        public St_PvsRankNode st_Node;
        public GameObject go;
    }
    /// <summary>
    /// The number of pages and groups; the group checks in ChooseGroup and RefreshTimeLbl use it as
    /// the valid 1-based range.
    /// </summary>
    private const int mMaxPageCount =4;
    public UIPageController PageContro;
    public GameObject mPagePrefab;
    public GameObject PreBtn;
    public GameObject NextBtn;
    public GameObject BeginBtn;
    List<St_PageNode> mNodes = new List<St_PageNode>();
    /// <summary>
    /// Incremented once per page created, so it equals mMaxPageCount after CreatePage;
    /// InitPageBtnstate clamps against it.
    /// </summary>
    int totalPage = 0;
    int mCurPage = 0;
    List<PvsRankPageController> Groups = new List<PvsRankPageController>();

    /// <summary>
    /// Turned on by RefreshTimeLbl and read by Update to drive the per-second countdown.
    /// </summary>
    bool bShowTime = false;
    /// <summary>
    /// Accumulates frame time until it reaches one second.
    /// </summary>
    float mDelta = 0;

    static PvsRoleLblInfoCell.OnRoleNameClick adc;

    void OnDestroy() {
        if (null != mNodes)
        {
            mNodes.Clear();
            mNodes = null;
        }

        if (null != Groups)
        {
            Groups.Clear();
            Groups = null;
        }
    }
    
    /// <summary>
    /// OnEnable runs before Start in Unity, so on first activation ChooseGroup finds no pages yet;
    /// CreatePage calls ChooseGroup again once they exist.
    /// </summary>
    void Start() {
        CreatePage();
    }
    /// <summary>
    /// Subscribed here and removed in OnDisable so that order changes refresh the view only while
    /// it is active.
    /// </summary>
    void OnEnable() {
        Singleton<Client>.Instance.PvsRankOrderChange += OnPvsRankOrderChange;
        bShowTime = false;
        ChooseGroup();
    }

    /// <summary>
    /// ranking_game_group is 1-based; group 3 maps to page 2, while 0, a negative value or anything
    /// above 4 falls back to page 0.
    /// </summary>
    void ChooseGroup()
    {
        if (null == Client.PvStrideMgr.Pvs_RankBattleData)
        {
            return;
        }
        mCurPage = Client.PvStrideMgr.Pvs_RankBattleData.ranking_game_group - 1;
        if (mCurPage < 0 ||mCurPage>=mMaxPageCount)
        {
            mCurPage = 0;
        }
        PageContro.SimulatorOnClickTurnPageImmediately(mCurPage);
        RefreshPage();
    }

    void OnDisable() {
        Singleton<Client>.Instance.PvsRankOrderChange -= OnPvsRankOrderChange;
        bShowTime = false;
    }
    void OnPvsRankOrderChange()
    {
        bShowTime = false;
        RefreshPage();
    }
    /// <summary>
    /// Each of the four pages receives its own copy of every node with batTp 1. Kind 1, 2 and 3 use
    /// different factories, and a node of any other kind is still recorded with a null go.
    /// </summary>
    void CreatePage() {
        for (int i = 0; i <mMaxPageCount; i++)
        {
            totalPage++;
            // The same 880 is passed to SetPageInformation below, so both calls use one value.
            GameObject groupPage = UIAddPage.AddOnePage(PageContro, mPagePrefab, 880);
            for (int j = 0; j<Client.PvStrideMgr.PvsRankNodeList.Count; j++)
            {
                GameObject go=null;
                St_PvsRankNode node = Client.PvStrideMgr.PvsRankNodeList[j] as St_PvsRankNode;
                if (node.batTp!=1)
                {
                    continue;
                }
                if (node.Kind==1)
                {
                    go = Client.PvStrideMgr.AddKuangNode(node, groupPage);
                }
                if (node.Kind==2)
                {
                    go = Client.PvStrideMgr.AddPathNode(node, groupPage);
                }
                if (node.Kind==3)
                {
                    go = Client.PvStrideMgr.AddFalgNode(node, groupPage);
                }
                
                St_PageNode stPage = new St_PageNode();
                stPage.st_Page = i;
                stPage.st_Node = node;
                stPage.go = go;
                mNodes.Add(stPage);
            }
            // All drag pages are re-registered after each addition so that each one holds the
            // current page count.
            UIDragXPage[] pages = this.PageContro.gameObject.GetComponentsInChildren<UIDragXPage>();
            foreach (UIDragXPage page in pages)
            {
                page.SetPageInformation(PageContro.transform, 880, PageContro.pages.Count);
            }

            if (pages.Length > 0)
                PageContro.pageCell0 = pages[0].gameObject;

            // The refresh methods treat an index into Groups as a page index, which holds only
            // while every added page carries a PvsRankPageController.
            PvsRankPageController controller = groupPage.GetComponent<PvsRankPageController>();
            if (null != controller)
            {
                Groups.Add(controller);
            }

        }
        ChooseGroup();
    }

    // 刷新专属Page子节点信息
    void RefreshPage()
    {
        // The button state is set even when the battle data is missing, and this also clamps
        // mCurPage into range.
        InitPageBtnstate();
        if (null == Client.PvStrideMgr.Pvs_RankBattleData)
        {
            return;
        }
        RefreshRoleLbl();
        RefreshPathLine();
        RefreshFlagState();
        RefreshTimeLbl();
    }
    /// <summary>
    /// For each active page, fills every kind-1 node with the worldwar_attr entry whose 1-based
    /// group matches the page and whose position equals the node Id. Self and opponent flags come
    /// from comparing role_id values, and clicking the label requests that player's details.
    /// </summary>
    void RefreshRoleLbl()
    {
        for (int i = 0; i < Groups.Count; i++)
        {
            if (!Groups[i].gameObject.active)
            {
                continue;
            }
            for (int j = 0; j < mNodes.Count; j++)
            {
                if (mNodes[j].st_Page==i)
                {
                    if (mNodes[j].st_Node.Kind==1)
                    {
                        for (int k = 0; k < Client.PvStrideMgr.Pvs_RankBattleData.worldwar_attr.Count; k++)
                        {
                            if (Client.PvStrideMgr.Pvs_RankBattleData.worldwar_attr[k].ranking_game_group - 1 ==i)
                            {
                                if (Client.PvStrideMgr.Pvs_RankBattleData.worldwar_attr[k].ranking_game_position == mNodes[j].st_Node.Id)
                                {
                                    PvsRoleLblInfoCell lblInfoCell = mNodes[j].go.GetComponent<PvsRoleLblInfoCell>();
                                    if (null != lblInfoCell)
                                    {
                                        bool isSelf = false;
                                        bool isOppo = false;
                                        if(Client.PvStrideMgr.Pvs_RankBattleData.worldwar_attr[k].playerAttr.role_id == Client.PvStrideMgr.Pvs_RankBattleData.player_attr.role_id)
                                        {
                                            isSelf = true;
                                        }
                                        if (Client.PvStrideMgr.Pvs_RankBattleData.oppo_attr != null && Client.PvStrideMgr.Pvs_RankBattleData.worldwar_attr[k].playerAttr.role_id == Client.PvStrideMgr.Pvs_RankBattleData.oppo_attr.role_id)
                                        {
                                            isOppo = true;
                                        }
                                        string server = Client.PvStrideMgr.Pvs_RankBattleData.worldwar_attr[k].playerAttr.server_name;
                                        string name = Client.PvStrideMgr.Pvs_RankBattleData.worldwar_attr[k].playerAttr.name;
                                        
                                        lblInfoCell.SetData(mNodes[j].st_Page, mNodes[j].st_Node.Id, server, name, isSelf, isOppo,Client.PvStrideMgr.Pvs_RankBattleData.worldwar_attr[k].playerAttr, (int _group, int _pos, net_protocol.PlayerAttr _attr) =>
                                        {
                                            OtherPlayerInfo other = new OtherPlayerInfo(_attr, 1, true);
                                            Client.DoGetPlayerDetail(other);
                                        });
                                    }
                                    // Stops at the first matching entry for this node, even when
                                    // the node has no PvsRoleLblInfoCell.
                                    break;
                                }                               
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// A path node is shown once its RankOrder is at or below the current order. Its highlight
    /// turns on only if any of its Relates values is in the role set for this group.
    /// </summary>
    void RefreshPathLine()
    {
        for (int i = 0; i < Groups.Count; i++)
        {
            if (!Groups[i].gameObject.active)
            {
                continue;
            }
            for (int j = 0; j < mNodes.Count; j++)
            {
                if (mNodes[j].st_Page == i)
                {
                    if (mNodes[j].st_Node.Kind == 2)
                    {
                        if (mNodes[j].st_Node.RankOrder<=(int)Client.PvStrideMgr.CurPvsRankBattOrder)
                        {
                            mNodes[j].go.SetActive(true);
                            PvsRankBattPath path = mNodes[j].go.GetComponent<PvsRankBattPath>();
                            if (null != path)
                            {
                                path.SetActive(false);
                                // The page index is converted back to the 1-based group number.
                                HashSet<int> curOrderRole=Client.PvStrideMgr.GetCurOrderRankbattRoles(i+1,false);
                                if (null!= curOrderRole)
                                {
                                    for (int k = 0; k < mNodes[j].st_Node.Relates.Count; k++)
                                    {
                                        if (curOrderRole.Contains(mNodes[j].st_Node.Relates[k]))
                                        {
                                            path.SetActive(true);
                                            break;
                                        }
                                    }
                                }                                
                            }

                        }else
                        {
                            mNodes[j].go.SetActive(false);
                        }
                    }
                }
            }
        }
    }

    void RefreshFlagState()
    {
        for (int i = 0; i < Groups.Count; i++)
        {
            if (!Groups[i].gameObject.active)
            {
                continue;
            }
            for (int j = 0; j < mNodes.Count; j++)
            {
                if (mNodes[j].st_Page == i)
                {
                    if (mNodes[j].st_Node.Kind == 3)
                    {
                        // Unlike path nodes, a flag is visible only at exactly the current order
                        // and is hidden again afterwards.
                        if (mNodes[j].st_Node.RankOrder == (int)Client.PvStrideMgr.CurPvsRankBattOrder)
                        {
                            mNodes[j].go.SetActive(true);
                        }
                        else
                        {
                            mNodes[j].go.SetActive(false);
                        }
                    }
                }
            }
        }
    }
    void RefreshTimeLbl()
    {
        for (int i = 0; i < Groups.Count; i++)
        {
            if (!Groups[i].gameObject.active)
            {
                continue;
            }
            // The begin button and hint are shown only when the player's group is between 1 and 4.
            if (Client.PvStrideMgr.Pvs_RankBattleData.ranking_game_group>0&& Client.PvStrideMgr.Pvs_RankBattleData.ranking_game_group<=mMaxPageCount)
            {
                BeginBtn.SetActive(true);
                Groups[i].Lbl_Tishi.gameObject.SetActive(true);
            }else
            {
                BeginBtn.SetActive(false);
                Groups[i].Lbl_Tishi.gameObject.SetActive(false);
            }
            switch (i)
            {
                case 0:
                    Groups[i].Lbl_Group.text = "A" + CDataMgr.GetText(EClientText.E_CT_7212);
                    break;
                case 1:
                    Groups[i].Lbl_Group.text = "B" + CDataMgr.GetText(EClientText.E_CT_7212);
                    break;
                case 2:
                    Groups[i].Lbl_Group.text = "C" + CDataMgr.GetText(EClientText.E_CT_7212);
                    break;
                case 3:
                    Groups[i].Lbl_Group.text = "D" + CDataMgr.GetText(EClientText.E_CT_7212);
                    break;
            }
            Groups[i].Lbl_Time.text = SetTimeLbl();            
        }
        // Starts the countdown that Update advances.
        bShowTime = true;
    }
    /// <summary>
    /// Clamps a negative shared count to zero before formatting; for example, 3725 seconds gives
    /// 01:02:05.
    /// </summary>
    string SetTimeLbl()
    {
        

        if (Client.PvStrideMgr.pvsRankTimeCount < 0)
        {
            Client.PvStrideMgr.pvsRankTimeCount = 0;
        }
        int sec = Client.PvStrideMgr.pvsRankTimeCount;
        int _h = sec / 3600;
        int _m = sec / 60 % 60;
        int _s = sec % 60;
        string time = string.Format("{0:d2}:{1:d2}:{2:d2}", _h, _m, _s);

        return time;
    }
    /// <summary>
    /// InitPageBtnstate runs first and clamps mCurPage into 0..totalPage-1, so the turn always
    /// targets a page that exists.
    /// </summary>
    void OnPrePage()
    {
        mCurPage = PageContro.GetLastPage();
        mCurPage--;
        InitPageBtnstate();
        if (mCurPage >= 0)
        {
            PageContro.SimulatorOnClickTurnPageWithoutButton(mCurPage);
            RefreshPage();
        }
    }
    void OnNextPage()
    {
        mCurPage = PageContro.GetLastPage();
        mCurPage++;
        InitPageBtnstate();
        if (mCurPage <= (totalPage - 1))
        {
            PageContro.SimulatorOnClickTurnPageWithoutButton(mCurPage);
            RefreshPage();

        }
    }
    /// <summary>
    /// Both buttons are enabled first and then disabled at each end. With four pages, a value of -1
    /// becomes 0 with Previous disabled, and 4 becomes 3 with Next disabled.
    /// </summary>
    void InitPageBtnstate()
    {
        PreBtn.GetComponent<UIImageButton>().enable = true;
        NextBtn.GetComponent<UIImageButton>().enable = true;
        if (mCurPage <= 0)
        {
            PreBtn.GetComponent<UIImageButton>().enable = false;
            mCurPage = 0;
        }
        if (mCurPage >= (totalPage - 1))
        {
            NextBtn.GetComponent<UIImageButton>().enable = false;
            mCurPage = totalPage - 1;
        }
    }

    void OnHonorBtn()
    {
        Client.DoUINodeShow("ShopUI", true);
        Client.DoOpenShop(12);
    }

    void OnIntegralRankBtn()
    {
        Client.DoUINodeShow("ScoreRankUI", true);
    }

    void OnRuleBtn()
    {
       
        string content = CDataMgr.PVIntroduce.GetData<string>(1, 1);

        Client.DoOpenQuestionTextTips(EClientText.E_CT_7204, content);
    }

    /// <summary>
    /// Sends a message with no body; any change in state arrives later from the server, for example
    /// through PvsRankOrderChange.
    /// </summary>
    void OnBeginBtn()
    {
        Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_WORLDWAR_RANKINGGAME_READY);
    }

    // Update is called once per frame
    void Update()
    {
        // Catches page changes made by dragging, which do not pass through OnPrePage or
        // OnNextPage.
        if (PageContro.GetLastPage() != mCurPage)
        {
            mCurPage = PageContro.GetLastPage();
            RefreshPage();
        }
        if (bShowTime)
        {
            mDelta += Time.smoothDeltaTime;
            UpdateTimeLbl();
        }
    }
    /// <summary>
    /// Each time a second has accumulated, every active page shows the shared count and the count
    /// is then decremented. Starting from 1, the screen shows 00:00:01, then 00:00:00, and on the
    /// following tick the count is -1, so the countdown stops.
    /// </summary>
    void UpdateTimeLbl()
    {
        if (mDelta>=1f)
        {
            if (Client.PvStrideMgr.pvsRankTimeCount<0)
            {
                bShowTime = false;
                return;
            }
            int sec = Client.PvStrideMgr.pvsRankTimeCount;
            int _h = sec / 3600;
            int _m = sec / 60 % 60;
            int _s = sec % 60;
            string time = string.Format("{0:d2}:{1:d2}:{2:d2}", _h, _m, _s);
            for (int i = 0; i < Groups.Count; i++)
            {
                if (Groups[i].gameObject.active)
                {
                    Groups[i].Lbl_Time.text = time;
                }
            }
            Client.PvStrideMgr.pvsRankTimeCount--;
            // Resetting to zero drops any time beyond one second, so each tick is at least one
            // second apart.
            mDelta = 0f;
        }
    }
}
