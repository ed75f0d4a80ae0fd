/*
 * Shows the zodiac battle pages and the remaining daily attempt count, with a button to buy more
 * attempts. Awake reads every battle table row of type 3 into mBattleList, marks rows with an id
 * up to Client.RuneMgr.MaxBattleId as unlocked and numbers those in order. Start fetches the
 * camera controller from the parent's first referenced object and opens the battle with id
 * MaxBattleId. OpenBattle gives only unlocked pages to the page view, and both it and the
 * DayCountUpdate handler set the buy button and count label. AddDayCount raises doBuyCount so the
 * next count update uses a wider rule for the button.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using net_protocol;

public class HeroZodiacUI : MonoBehaviour {

    /// <summary>
    /// Static handle to the live instance, set in Awake and cleared in OnDestroy.
    /// </summary>
    public static HeroZodiacUI mSelf = null;

    public ZodiacCamCtrl Ctrl
    {
        get
        {
            return m_ctrl;
        }
    }
    public PageViewController m_PageView;
    public GameObject m_ItemListNode;
    public GameObject m_CmaPrefab;
    public GameObject m_AddBtn;
    public UIPrefabDummy AutoFight;
    public UILabel m_DaycountLbl;

    private ZodiacAvatar[] m_Avatars;
    private ZodiacCamCtrl m_ctrl;
    /// <summary>
    /// Every type-3 battle in table order; locked ones stay in the list but get no page index.
    /// </summary>
    private List<ZodiacPageConfig> mBattleList = new List<ZodiacPageConfig>();
    private Material m_mat;
    /// <summary>
    /// Set when a purchase is requested, and consumed by the next zodiac count update.
    /// </summary>
    private bool doBuyCount = false;

    void Awake()
    {
        HeroZodiacUI.mSelf = this;
        // Removed again in OnDestroy so the singleton stops calling a destroyed view.
        Singleton<Client>.Instance.DayCountUpdate += RefreshDayCount;
        
        int recordCount = CDataMgr.Battle.GetRecordCount();
        int index = 0;
        for (int i = 0; i < recordCount; ++i)
        {
            int type = CDataMgr.Battle.GetDataByNumber<int>(i, WDB_BattleField.Type);
            if (type == 3)
            {
                ZodiacPageConfig bc = new ZodiacPageConfig();
                int battleId = CDataMgr.Battle.GetDataByNumber<int>(i, WDB_BattleField.Id);
                bc.battleId = battleId;
                bc.battleName = CDataMgr.Battle.GetDataByNumber<string>(i, WDB_BattleField.Name);
                bc.needPower = CDataMgr.Battle.GetDataByNumber<int>(i, WDB_BattleField.NeedCombat);
                bool unlock = battleId <= Client.RuneMgr.MaxBattleId;
                if (unlock)
                {
                    // Indices count only unlocked battles, so they match positions in the list
                    // OpenBattle builds in the same order; e.g. unlocked ids 10, 11, 12 get 0, 1,
                    // 2.
                    bc.index = index++;
                }
                bc.UnLock = unlock;
                mBattleList.Add(bc);
            }
        }
    }

    void Start()
    {
        UIParentMessageContainer parent = transform.parent.GetComponent<UIParentMessageContainer>();
        // The parent's first referenced object is activated before its ZodiacCamCtrl is read; Ctrl
        // and UIClose use that controller.
        parent.RefObject[0].SetActive(true);
        m_ctrl = parent.RefObject[0].GetComponent<ZodiacCamCtrl>();
        OpenBattle(Client.RuneMgr.MaxBattleId);
    }

    public void OpenBattle(int battleId)
    {
        // Stays 0, the first page, when battleId is locked or not a type-3 battle.
        int index = 0;
        List<ZodiacPageConfig> list = new List<ZodiacPageConfig>();
        for (int i = 0; i < mBattleList.Count; ++i)
        {
            if (mBattleList[i].UnLock)
            {
                if (battleId == mBattleList[i].battleId)
                {
                    index = mBattleList[i].index;
                }
                list.Add(mBattleList[i]);
            }
        }

        m_PageView.SetDataSources<ZodiacPageConfig>(list, index);

        int daycount = Client.QueryDayCountByType(DayCountEnum.ZODIAC_DAY_COUNT);
        
        // The buy button appears only when no attempts remain and the VIP check allows buying; the
        // label then moves up to -226 to make room, and otherwise sits at -294.
        bool showAdd = Client.VipMgr.CanBuyConstellation() && daycount <= 0;
        m_AddBtn.SetActive(showAdd);
        Vector3 pos = m_DaycountLbl.transform.localPosition;
        if (showAdd)
        {
            pos.y = -226;
        }
        else
        {
            pos.y = -294;
        }
        m_DaycountLbl.transform.localPosition = pos;
        m_DaycountLbl.text = string.Format(CDataMgr.GetText(30177), daycount);
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.DayCountUpdate -= RefreshDayCount;
        mSelf = null;
    }
    /// <summary>
    /// 关闭
    /// </summary>
    private void UIClose()
    {
        // Hides the camera controller and this panel, clears the zodiac scene flag, then opens
        // StarMainUI.
        m_ctrl.gameObject.SetActive(false);
        gameObject.SetActive(false);
        Client.RuneMgr.InZodiacPveScene = false;
        Client.DoOpenUI(null, "StarMainUI");
    }

    void Update()
    {
        // Ticks the shared Client singleton every frame while this component is active.
        Singleton<Client>.Instance.Update();
    }

    void RefreshDayCount(DayCountEnum daycount)
    {
        if (daycount == DayCountEnum.ZODIAC_DAY_COUNT)
        {
            int days = Client.QueryDayCountByType(DayCountEnum.ZODIAC_DAY_COUNT);
            bool showAdd = false;
            // Right after a purchase the button stays visible while the count is below game config
            // 174, so buying can continue; otherwise the same rule as OpenBattle applies.
            if(doBuyCount)
            {
                doBuyCount = false;
                showAdd = Client.VipMgr.CanBuyConstellation() && days < CDataMgr.GetGameConfig(174);
            }
            else
            {
                showAdd = Client.VipMgr.CanBuyConstellation() && days <= 0;
            }
            
            m_AddBtn.SetActive(showAdd);
            Vector3 pos = m_DaycountLbl.transform.localPosition;
            if (showAdd)
            {
                pos.y = -226;
            }
            else
            {
                pos.y = -294;
            }
            m_DaycountLbl.transform.localPosition = pos;
            m_DaycountLbl.text = string.Format(CDataMgr.GetText(30177), days);
        }
    }

    void AddDayCount()
    {
        if (Client.VipMgr.CanBuyConstellation())
        {
            doBuyCount = true;
            // Division binds before multiplication and is integer, so the step from config index
            // 147 is added once per three earlier buys: with 4 earlier buys the cost is config 146
            // plus one step, capped at 200.
            int spend = CDataMgr.GetGameConfig(146) + Client.QueryDayCountByType(DayCountEnum.ZODIAC_BUY_DAY_COUNT) / 3
                      * CDataMgr.GetGameConfigByIndex(147);
            spend = spend > 200 ? 200 : spend;
            string tip = string.Format(CDataMgr.GetText(30161), 1);
            // The request is sent only from the callback, after the diamond check accepts the
            // spend.
            ClientOperator.CheckBlueAndRedDiamond(spend, tip, () => { CClientSendMessage.SendAddConstollationDayCount(1); }, true);
            return;
        }
        // Shown when the VIP check refuses buying.
        Client.DoTishiCentreSimple(49, 1);
    }

    public void Hide() {
        gameObject.SetActive(false);
    }
}
