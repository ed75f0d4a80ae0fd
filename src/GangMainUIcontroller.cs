/*
 * Runs the gang main screen, filling its labels and buttons from the gang manager reached through
 * m_Ctrl. Start subscribes five Client events and OnDestroy removes the same five. The refresh
 * handlers read the current gang, the local member and the member and message lists to set labels,
 * sort members online-first, and show buttons by level and position. Button presses open child
 * panels, enter other scenes through Client, or send requests through CClientSendMessage. Quit and
 * disband requests are sent only after a confirmation box.
 */
using UnityEngine;
using net_protocol;

public class GangMainUIcontroller : MonoBehaviour
{
    /// <summary>
    /// Initialised in Start, then given the sorted member list each time CalcMemberOnlineCount
    /// runs.
    /// </summary>
    public TableViewController m_MemberListView;

    //管理界面
    public GameObject ManagerUI;
    //活动界面
    public GameObject m_GangActivityUI;

    //按钮数组
    public GameObject[] Btns;

    //社团贡献
    public UILabel lblContibutionNow;

    //个人贡献度
    public UILabel lblContibutionMine;

    //社团金钱
    public UILabel lblMoney;

    //社团名称
    public UILabel lblName;

    //级别
    public UILabel lblLevel;

    //社团人数
    public UILabel lblPeopleCount;

    //社团成员
    public UILabel lblMasterName;

    //社团公告
    public UIInput GongGaoInput;

    //人数上限
    public UILabel lblPeopleMax;

    //升级需要经验
    public UILabel lblExpNeed;

    public UILabel m_lblOnline;

    //会员注脚
    public GameObject MemberInfoUI;

    public GameObject GangPveUI;

    //通知
    public GameObject PopBtn;

    /// <summary>
    /// Every choose call runs PuckerOff on it, and RefrshMainBtns resets it after choosing slot 2.
    /// </summary>
    public GangButtonPopList ChooseBtn;

    public UILabel QuitOrDisBand;

    public UILabel m_lblSword;

    /// <summary>
    /// Holds how many members lead the list with online == 1; it is only correct right after
    /// CalcMemberOnlineCount has sorted the list.
    /// </summary>
    int onlineMemberCount = 0;

    /// <summary>
    /// Only slot 0 is used, as a badge shown on enable while the daily pray count is zero.
    /// </summary>
    public GameObject[] Corners;
    /// <summary>
    /// Client is a singleton that outlives this component, so each handler added here is removed in
    /// OnDestroy; otherwise the events would keep calling into a destroyed object.
    /// </summary>
    void Start()
    {
        Singleton<Client>.Instance.GangRefreshMemberList += RefreshMemberList;
        Singleton<Client>.Instance.GangRefreshBasicInfo += OnDO_SetBasicInfo;
        Singleton<Client>.Instance.GangMainBtnInfoRefresh += RefrshMainBtns;
        Singleton<Client>.Instance.GangMessageList += SetApplyFlag;
        Singleton<Client>.Instance.RefreshBaseUI += RefreshBasicUI;
        InitBtnDelegate();
        m_MemberListView.Init();
    }

    private void OnEnable()
    {
        Corners[0].SetActive(Client.QueryDayCountByType(DayCountEnum.DAY_PRAY_COUNT) == 0);
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.GangRefreshMemberList -= RefreshMemberList;
        Singleton<Client>.Instance.GangRefreshBasicInfo -= OnDO_SetBasicInfo;
        Singleton<Client>.Instance.GangMessageList -= SetApplyFlag;
        Singleton<Client>.Instance.GangMainBtnInfoRefresh -= RefrshMainBtns;
        Singleton<Client>.Instance.RefreshBaseUI -= RefreshBasicUI;
    }

    //初始化委托绑定
    void InitBtnDelegate()
    {
        // These panels start hidden. RefreshBasicUI shows MemberInfoUI, SetApplyFlag toggles
        // PopBtn and SendManage opens ManagerUI.
        Helper.SetGameObjVisible(ManagerUI, false);
        Helper.SetGameObjVisible(MemberInfoUI, false);
        Helper.SetGameObjVisible(PopBtn, false);
        // 建筑
        Button.SetDelegateToButton(Btns[6], () =>
        {
            GangBuilding();
        });
        //活动
        Button.SetDelegateToButton(Btns[7], () =>
        {
            OpenGangActivityUI();
        });
        //解散 退出
        Button.SetDelegateToButton(Btns[5], () =>
        {
            // This call only opens the confirmation box, so choose(5) runs at once, before the
            // player answers.
            SendDisBandORQuit();
            choose(5);
        });

        // 查看
        Button.SetDelegateToButton(Btns[4], () =>
        {
            SendOtherGang();
            choose(4);
        });

        // 贡献 
        Button.SetDelegateToButton(Btns[3], () =>
        {
            SendContriButeGang();
        });
        //管理
        Button.SetDelegateToButton(Btns[2], () =>
        {
            SendManage();
            choose(2);
        });
        // 升级
        Button.SetDelegateToButton(Btns[1], () =>
        {
            LevelUp();
        });
        // 祈祷
        Button.SetDelegateToButton(Btns[0], () =>
        {
            Enterpray();
        });
        // 管理
        Button.SetDelegateToButton(PopBtn, () =>
        {
            SendManage();
        });
    }

    /// <summary>
    /// Runs a full refresh: member labels, gang labels, button visibility, then the member list and
    /// online count.
    /// </summary>
    private void RefreshBasicUI()
    {
        Helper.SetGameObjVisible(MemberInfoUI, true);
        SetLabelsDataAboutMembers();
        SetBasicLabel();
        RefrshMainBtns();
        // This uses the count from the previous calculation; RefreshMemberList, called next,
        // recalculates it and writes the label again.
        m_lblOnline.text = string.Format(CDataMgr.GetText(30121), onlineMemberCount);
        RefreshMemberList();
    }

    private void RefreshMemberList()
    {
        CalcMemberOnlineCount();
        lblPeopleCount.text = m_Ctrl.GangMgr.GangMemberList.member.Count.ToString();
        m_lblOnline.text = string.Format(CDataMgr.GetText(30121), onlineMemberCount);
    }

    //刷新左边内容
    private void CalcMemberOnlineCount()
    {
        //在线第一
        m_Ctrl.GangMgr.SortCurGangMember();
        //在线人数
        onlineMemberCount = 0;
        // The count stops at the first offline member, so it relies on the sort above placing
        // online members first. For example, sorted flags 1,1,0,0 give a count of 2.
        for (int i = 0; i < m_Ctrl.GangMgr.GangMemberList.member.Count; i++)
        {
            net_protocol.PBGangMember gangMember = m_Ctrl.GangMgr.GangMemberList.member[i];
            if (gangMember.online == 1)
                onlineMemberCount++;
            else
                break;
        }
        m_MemberListView.SetDataSources(m_Ctrl.GangMgr.GangMemberList.member, false);
    }

    private void OnDO_SetBasicInfo()
    {
        SetBasicLabel();
    }

    //活动按钮
    private void OpenGangActivityUI()
    {
        Helper.SetGameObjVisible(m_GangActivityUI, true);
    }

    private void SetLabelsDataAboutMembers()
    {
        lblContibutionMine.text = m_Ctrl.GangMgr.Me.gang_contribution.ToString();
        lblPeopleCount.text = m_Ctrl.GangMgr.GangMemberList.member.Count.ToString();
        lblMasterName.text = m_Ctrl.GangMgr.CurGang.leader_name;
        lblMoney.text = m_Ctrl.GangMgr.Me.gang_contribution.ToString();

        //退出社团按钮，如果自己是社长，那么显示解散社团
        if (m_Ctrl.GangMgr.Me.gang_position == 9)
            QuitOrDisBand.text = CDataMgr.GetText(8219);
        else
            QuitOrDisBand.text = CDataMgr.GetText(8218);
    }

    /// <summary>
    /// 导购 弃用
    /// </summary>
    private void MiBao()
    {
        Client.DoGangEnterShop();
    }

    private void GangBuilding()
    {
        // 进入建筑场景
        Client.DoEnterGangBuilding();
    }

    /// <summary>
    /// Does nothing when there is no current gang, so the labels keep their old values.
    /// </summary>
    private void SetBasicLabel()
    {
        net_protocol.PBGang gangInfo = m_Ctrl.GangMgr.CurGang;
        if (gangInfo != null)
        {
            lblName.text = gangInfo.gang_name;
            lblContibutionNow.text = gangInfo.gang_exp.ToString();
            lblLevel.text = gangInfo.gang_level.ToString();
            m_lblSword.text = gangInfo.gang_combat_power.ToString();
            GongGaoInput.text = gangInfo.intro;
            lblPeopleMax.text = gangInfo.member_total.ToString();
            // Column 2 of the row for this level is compared as text; "-1" marks a level with
            // nothing left to reach, so the upgrade button is hidden and "--" is shown.
            string sIsMaxLvl = string.Format("{0}", CDataMgr.GangLevelExp.GetData(gangInfo.gang_level, 2));
            if (sIsMaxLvl == "-1")
            {
                lblExpNeed.text = "--";
                //升级按钮隐藏  
                Helper.SetGameObjVisible(Btns[1], false);
                // In both branches the member cap from column 3 of the level table replaces the
                // member_total value set above.
                lblPeopleMax.text = string.Format("{0}", CDataMgr.GangLevelExp.GetData(gangInfo.gang_level, 3));
            }
            else
            {
                lblExpNeed.text = string.Format("{0}", CDataMgr.GangLevelExp.GetData(gangInfo.gang_level, 2));
                lblPeopleMax.text = string.Format("{0}", CDataMgr.GangLevelExp.GetData(gangInfo.gang_level, 3));
            }
        }
    }

    //根据职务
    //设置按钮和通告是否可见
    private void SetBtnsVisbleByPosition()
    {

        if (m_Ctrl.GangMgr == null || m_Ctrl.GangMgr.Me == null)
        {
            return;
        }
        int nPosCode = m_Ctrl.GangMgr.Me.gang_position;

        if (nPosCode == 9)
        {
            //社长 
            Helper.SetGameObjVisible(Btns[2], true);

            //社团最高等级值，升级按钮
            int nLvlSize = CDataMgr.GangLevelExp.GetRecordCount();
            // Column 1 of the last record is taken as the top level. For example, if that value is
            // 10, a gang at level 10 gets no upgrade button, while one at level 9 keeps it.
            int nLvlMax = CDataMgr.GangLevelExp.GetDataByNumber<int>(nLvlSize - 1, 1);
            Helper.SetGameObjVisible(Btns[1], m_Ctrl.GangMgr.CurGang.gang_level < nLvlMax);
            //公告可编辑
            GongGaoInput.enabled = true;
        }
        else if (nPosCode == 8)
        {
            //副社长
            Helper.SetGameObjVisibleIfNot(PopBtn, false);
            Helper.SetGameObjVisible(Btns[1], false);
            Helper.SetGameObjVisible(Btns[2], true);
            //公告不可编辑
            GongGaoInput.enabled = false;
        }
        else if (nPosCode == 0)
        {
            Helper.SetGameObjVisibleIfNot(PopBtn, false);
            Helper.SetGameObjVisible(Btns[2], false);
            Helper.SetGameObjVisible(Btns[1], false);
            //公告不可编辑
            GongGaoInput.enabled = false;
            //社团成员，看不到添加按钮，公告不可编辑
        }
    }

    /// <summary>
    /// Building and activity buttons are shown only once the gang level reaches the int params of
    /// config rows 91 and 92.
    /// </summary>
    private void RefrshMainBtns()
    {
        Helper.SetGameObjVisible(Btns[6], m_Ctrl.GangMgr.CurGang.gang_level >= CDataMgr.GameConfig.GetData<int>(91, WDB_GameConfig.Param));
        Helper.SetGameObjVisible(Btns[7], m_Ctrl.GangMgr.CurGang.gang_level >= CDataMgr.GameConfig.GetData<int>(92, WDB_GameConfig.Param));
        SetBtnsVisbleByPosition();
        // After the visibility update, slot 2 is marked as chosen and the pop list is reset.
        choose(2);
        ChooseBtn.Reset();
    }

    //解散或退出社团 先警告
    private void SendDisBandORQuit()
    {
        if (m_Ctrl.GangMgr.Me == null)
        {
            return;
        }
        int _position = m_Ctrl.GangMgr.Me.gang_position;
        MessageBox msg = new MessageBox();
        if (_position == 9)
        {
            //如果是社长解散提示对话框
            msg.Show(CDataMgr.GetText(9004), gameObject, () =>
            {
                ConfirmDisBand();
            }, null);
        }
        else
        {
            //如果是成员退出提示对话框
            msg.Show(CDataMgr.GetText(9003), gameObject, () =>
            {
                CClientSendMessage.SendGangQuit();
            }, null);
        }
    }

    //二次确认解散
    private void ConfirmDisBand()
    {
        MessageBox msg = new MessageBox();
        msg.Show(CDataMgr.GetText(9005), gameObject, () =>
        {
            // The flag is set on the manager before the disband request is sent.
            m_Ctrl.GangMgr.mDisbandGang = true;
            CClientSendMessage.SendGangDisBand();
        }, null);
    }

    //查看帮派
    private void SendOtherGang()
    {
        // The cached gang list is cleared before a new list is requested.
        m_Ctrl.GangMgr.ClearGangList();
        CClientSendMessage.SendGangGetList(1);
    }

    //管理
    private void SendManage()
    {
        Helper.SetGameObjVisible(ManagerUI, true);
    }

    //修改公告
    private void SendChangeGonggao()
    {
        // Sends whatever text is in the notice input at the time of the call.
        CClientSendMessage.SendGangChangeIntro(GongGaoInput.text);
    }

    //捐献
    private void SendContriButeGang()
    {
        // 进入贡献场景
        Client.DoEnterContriBute();
    }

    /// <summary>
    /// 祈祷
    /// </summary>
    private void Enterpray()
    {
        // 进入祈祷场景
        Client.DoEnterGangPray();
    }

    /// <summary>
    /// PopBtn stays visible while the gang message list has any entries and is hidden when it is
    /// empty.
    /// </summary>
    private void SetApplyFlag()
    {
        if (m_Ctrl.GangMgr.GangMessageList.member.Count != 0)
        {
            Helper.SetGameObjVisible(PopBtn, true);
        }
        else
            Helper.SetGameObjVisible(PopBtn, false);
    }

    //升级
    private void LevelUp()
    {
        CClientSendMessage.SendGangLevelUp();
    }

    private void On_DoLevelUp()
    {
    }

    /// <summary>
    /// Returns without touching ChooseBtn when the slot is null.
    /// </summary>
    private void choose(int buttonIndex)
    {
        var btn = Btns[buttonIndex];
        if (btn == null)
        {
            return;
        }
        UILabel label = btn.GetComponentInChildren<UILabel>();
        if (label != null)
        {
        }
        ChooseBtn.PuckerOff();
    }

    /// <summary>
    /// Source of GangMgr for every refresh; it must be assigned before any subscribed event fires.
    /// </summary>
    public GangSenceController m_Ctrl;
    /// <summary>
    /// Loads the GameHall scene asynchronously and switches the client state to E_CS_Hall.
    /// </summary>
    private void OnClose()
    {
        // 进入主城场景
        Singleton<Client>.Instance.AsyncLoadLevel("GameHall", EClientState.E_CS_Hall);
    }
}
