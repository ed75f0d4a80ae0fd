/*
 * Shows a corner marker on a bottom-right button when the button's area has something pending, and
 * for the daily quest button it can show a background particle instead. Awake hooks handlers onto
 * Client and manager events and OnDestroy removes the same ones; removing with fresh delegate
 * instances works because C# delegates compare equal by target and method. Most handlers end in
 * DoChangeLogic, which asks ShowCurrTypeResult about m_CurrBtnType and toggles m_CornerObj,
 * creating it lazily through AddCornerFlag. SetLoginTips and SetRedTips act only on the daily
 * quest type and choose between the marker and SetBackParticle. Marker and particle share state:
 * an active particle makes DoChangeLogic hide the marker.
 */
using UnityEngine;
using net_protocol;

public class BottomRightBtnEffect : MonoBehaviour {
    public BtnEffectType m_CurrBtnType;
    public GameObject m_ConnerPrefab;
    public Vector3 m_ConnerPos;
    public BtnEffectType[] m_MainBtnContains;
    /// <summary>
    /// Marker instance built from m_ConnerPrefab; stays null until AddCornerFlag first succeeds, so
    /// most code checks it before use.
    /// </summary>
    private GameObject m_CornerObj;
    /// <summary>
    /// Particle loaded from m_BackParticlePath on the first SetBackParticle call and reused
    /// afterwards.
    /// </summary>
    private GameObject m_BackParticle;
    private string m_BackParticlePath = "LiziEffects/Lizi/tubiao02";

    void Awake() {
        Singleton<Client>.Instance.RefreshSkillPoint += new Client.OnRefreshSkillPoint(RefreshSPPoint);
        Client.PokerMgr.OnPokerChange += new PokerManager.PokerChange(PokerChange);
        Singleton<Client>.Instance.FriendApplyList += new Client.OnFriendApplyList(RefreshFriend);
        Singleton<Client>.Instance.RemovePresentGift += new Client.OnRemovePresentGift(RefreshFriendWithParam);
        Singleton<Client>.Instance.QueryFriendGift += new Client.OnQueryFriendGift(RefreshFriend);
        Singleton<Client>.Instance.InventoryChange += new Client.OnInventoryChange(DoChangeLogic);
        Singleton<Client>.Instance.QuestChange += new Client.OnQuestChange(DoChangeLogic);
        Singleton<Client>.Instance.ItemSet += new Client.OnItemSet(PersonItemSet);
        Client.ExchangeMgr.GetMyBuyHistory += new HeroExchangeManager.OnGetMyBuyHistory(DoChangeLogic);
        Singleton<Client>.Instance.ServerNoticeEve += new Client.OnServerNotice(ServerNoticeEve);
        Singleton<Client>.Instance.SoulCollectShowTips += new Client.OnSoulCollectShowTips(SoulItemSet);
        Singleton<Client>.Instance.EverdayRedTips += new Client.OnEverdayRedTips(SetRedTips);
        Singleton<Client>.Instance.EverydayLoginTips += new Client.OnEverydayLoginTips(SetLoginTips);
    }

    void OnDestroy() {
        Singleton<Client>.Instance.RefreshSkillPoint -= new Client.OnRefreshSkillPoint(RefreshSPPoint);
        Client.PokerMgr.OnPokerChange -= new PokerManager.PokerChange(PokerChange);
        Singleton<Client>.Instance.FriendApplyList -= new Client.OnFriendApplyList(RefreshFriend);
        Singleton<Client>.Instance.RemovePresentGift -= new Client.OnRemovePresentGift(RefreshFriendWithParam);
        Singleton<Client>.Instance.QueryFriendGift -= new Client.OnQueryFriendGift(RefreshFriend);
        Singleton<Client>.Instance.InventoryChange -= new Client.OnInventoryChange(DoChangeLogic);
        Singleton<Client>.Instance.QuestChange -= new Client.OnQuestChange(DoChangeLogic);
        Singleton<Client>.Instance.ItemSet -= new Client.OnItemSet(PersonItemSet);
        Client.ExchangeMgr.GetMyBuyHistory -= new HeroExchangeManager.OnGetMyBuyHistory(DoChangeLogic);
        Singleton<Client>.Instance.ServerNoticeEve -= new Client.OnServerNotice(ServerNoticeEve);
        Singleton<Client>.Instance.SoulCollectShowTips -= new Client.OnSoulCollectShowTips(SoulItemSet);
        Singleton<Client>.Instance.EverdayRedTips -= new Client.OnEverdayRedTips(SetRedTips);
        Singleton<Client>.Instance.EverydayLoginTips -= new Client.OnEverydayLoginTips(SetLoginTips);
    }

	void Start() {
        // Evaluates once at startup so the marker is right before any event fires.
        DoChangeLogic();
	}

    /// <summary>
    /// 设置签到
    /// </summary>
    void SetLoginTips(PBAwardStatus status402, PBAwardStatus status403) {
        // Each status missing ends the call with a log and leaves the marker and particle
        // unchanged.
        if (status402 == null) {
            Debug.Log("status402 == null");
            return;
        }
        if (status403 == null) {
            Debug.Log("status403 == null");
            return;
        }

        if (m_CurrBtnType == BtnEffectType.ENUM_BUTTON_DAILY_QUEST) {
            if (m_CornerObj == null) {
                AddCornerFlag();
            }


            // Hidden first, so the branches below only need to turn it on.
            m_CornerObj.SetActive(false);
            // A pending 402 count wins over 403: the particle shows and the marker stays hidden.
            // For example counts 1 and 2 give the particle only.
            if (status402.count > 0) {                
                SetBackParticle(true);
                m_CornerObj.SetActive(false);
                return;
            }
            else if (status403.count > 0) {
                SetBackParticle(false);
                m_CornerObj.SetActive(true);
                return;
            }
            else if (status402.count <= 0 && status403.count <= 0) {
                int jinbidai = Client.QueryDayCountByType(DayCountEnum.DC_DAILY_QUEST);
                int jinbimax = Client.QueryDayCountByType(DayCountEnum.DC_DAILY_QUEST_COUNT);

                if (jinbidai < jinbimax) {
                    m_CornerObj.SetActive(true);
                }
                else {
                    m_CornerObj.SetActive(false);
                } 
            }

        }
    }

    /// <summary>
    /// Handles the daily quest red tip event; other button types ignore it.
    /// </summary>
    void SetRedTips(bool isView) {
        if (m_CurrBtnType == BtnEffectType.ENUM_BUTTON_DAILY_QUEST) {
            if (m_CornerObj == null) {
                AddCornerFlag();
            }

            int jinbidai = Client.QueryDayCountByType(DayCountEnum.DC_DAILY_QUEST);
            int jinbimax = Client.QueryDayCountByType(DayCountEnum.DC_DAILY_QUEST_COUNT);

            if (m_CornerObj == null) { return; }

            if (Client.QuestMgr == null || Client.QuestMgr.EverydayInfo == null) {
                return;
            }

            // When viewing, MayAward runs first and MayTask second, so if both are true the marker
            // ends up shown and the particle off. If neither holds, the current state is kept.
            if (isView == true) {
                if (Client.QuestMgr != null && Client.QuestMgr.MayAward() == true) {
                    SetBackParticle(true);
                    m_CornerObj.SetActive(false);
                }
                if (Client.QuestMgr != null && Client.QuestMgr.MayTask() == true) {
                    SetBackParticle(false);
                    m_CornerObj.SetActive(true);
                }
            }
            else {
                // When not viewing, the particle is always turned off and the marker follows the
                // daily counters, e.g. 2 of 4 shows it.
                SetBackParticle(false);
                if (jinbidai < jinbimax) {
                    m_CornerObj.SetActive(true);
                }
                else {
                    m_CornerObj.SetActive(false);
                } 
            }

        }
    }

    void SoulItemSet() {
        // Forces the marker on only when this is the soul button and the handbook tip flag is set;
        // otherwise false falls through to the normal check.
        DoChangeLogic(m_CurrBtnType == BtnEffectType.ENUM_BUTTON_SOUL && Client.GhostMar.ShowHandleBookTips);
    }

    void PersonItemSet(CItem item, int src_slot) {
        DoChangeLogic();
    }

    void ServerNoticeEve(int type) {
        // The notice type is compared with the integer value of this button's enum; a match forces
        // the marker on without the per-type checks.
        if (type == (int)this.m_CurrBtnType) {
            DoChangeLogic(true);
        }
    }

    /// <summary>
    /// Decides whether the given type has something pending. Most cases also require the guide to
    /// report the button as opened; daily quest and soul skip that gate.
    /// </summary>
    bool ShowCurrTypeResult(BtnEffectType type) {
        switch (type) {
            case BtnEffectType.ENUM_BUTTON_MAIN:
                return ShowMainButton();                
            case BtnEffectType.ENUM_BUTTON_POKER:
                return Client.GuideMgr.ButtonOpened("PokerBtn") && Client.PokerMgr.IsTherePokerCanBeCombine();
            case BtnEffectType.ENUM_BUTTON_SKILL:
                return Client.GuideMgr.ButtonOpened("SkillupBtn") && Client.RoleSkills.IsThereSkillCanBeLearn();                
            case BtnEffectType.ENUM_BUTTON_FRIEND:
                return Client.GuideMgr.ButtonOpened("FriendBtn") && Client.FriendMgr.CheckShouldShowFriendHint(false);
            case BtnEffectType.ENUM_BUTTON_BAG:
                return Client.GuideMgr.ButtonOpened("BagBtn") && InventoryHelper.CheckIfThereIsEquipImprove();
            case BtnEffectType.ENUM_BUTTON_DAILY_QUEST:
                return Client.QuestMgr.CheckIfThereIsQuestToDo();
            case BtnEffectType.ENUM_BUTTON_TRANCATION:
                // This case uses the GameObject's own name as the guide key instead of a fixed
                // button name.
                return Client.GuideMgr.ButtonOpened(this.gameObject.name) && Client.ExchangeMgr.IsThereAnyBuyThingCanBeDraw();
            case BtnEffectType.ENUM_BUTTON_PERSON:
                // && binds tighter than ||, so an equipment improvement alone returns true even
                // when the guide has not opened the person button.
                return Client.GuideMgr.ButtonOpened("PersonBtn") && EquipRecommendManager.IsThereEquipCanRecommend() || InventoryHelper.CheckIfThereIsEquipImprove();           
            case BtnEffectType.ENUM_BUTTON_SOUL:
                return Client.GhostMar.ShowHandleBookTips || Client.GhostMar.ShowHarvestRedTips;
            default:
                break;
        }

        return false;
    }

    /// <summary>
    /// Returns true at the first type in m_MainBtnContains with something pending; an empty array
    /// gives false. Types without a case, such as daily quest or soul, are skipped.
    /// </summary>
    bool ShowMainButton() {
        for (int i = 0; i < m_MainBtnContains.Length; ++i) {
            switch (m_MainBtnContains[i]) {
                case BtnEffectType.ENUM_BUTTON_SKILL:
                    if (Client.GuideMgr.ButtonOpened("SkillupBtn") && Client.RoleSkills.IsThereSkillCanBeLearn()) {
                        return true;
                    }
                    break;
                case BtnEffectType.ENUM_BUTTON_POKER:
                    if (Client.GuideMgr.ButtonOpened("PokerBtn") && Client.PokerMgr.IsTherePokerCanBeCombine()) {
                        return true;
                    }
                    break;
                case BtnEffectType.ENUM_BUTTON_FRIEND:
                    // Passes true to the friend hint check, where the standalone friend button
                    // passes false.
                    if (Client.GuideMgr.ButtonOpened("FriendBtn") && Client.FriendMgr.CheckShouldShowFriendHint(true)) {
                        return true;
                    }
                    break;
                case BtnEffectType.ENUM_BUTTON_BAG:
                    if (Client.GuideMgr.ButtonOpened("BagBtn") && InventoryHelper.CheckIfThereIsEquipImprove()) {
                        return true;
                    }
                    break;
                case BtnEffectType.ENUM_BUTTON_TRANCATION:
                    if (Client.GuideMgr.ButtonOpened(this.gameObject.name) && Client.ExchangeMgr.IsThereAnyBuyThingCanBeDraw()) {
                        return true;
                    }
                    break;
                case BtnEffectType.ENUM_BUTTON_PERSON:
                    // Unlike the person case in ShowCurrTypeResult, only the recommend check
                    // counts here, not equipment improvement.
                    if (Client.GuideMgr.ButtonOpened("PersonBtn") && EquipRecommendManager.IsThereEquipCanRecommend()) {
                        return true;
                    }
                    break;
            }
        }

        return false;
    }

    private void AddCornerFlag() {
        // this == null uses Unity's overloaded equality, which is true for a destroyed component,
        // so late events do nothing here.
        if (this == null || gameObject == null || m_ConnerPrefab == null) {
            return;
        }

        if (m_CornerObj == null) {
            // The 0.8 scale is applied only on creation, so repeated calls do not keep shrinking
            // it: a prefab scale of 1 becomes 0.8 once.
            m_CornerObj = NGUITools.AddChild(this.gameObject, m_ConnerPrefab);
            m_CornerObj.transform.localScale *= 0.8f;
        }

        // Position and active state are reapplied on every call, including when the marker already
        // exists.
        m_CornerObj.transform.localPosition = m_ConnerPos;
        m_CornerObj.SetActive(true);
    }

    void RefreshFriend() {
        DoChangeLogic();
    }

    void RefreshFriendWithParam(long id) {
        DoChangeLogic();
    }

    void RefreshSPPoint() {
        DoChangeLogic();
    }

    void PokerChange(PBPoker poker) {
        DoChangeLogic();
    }

    void DoChangeLogic() {
        DoChangeLogic(false);
    }

    /// <summary>
    /// Passing true skips the per-type checks. In the hidden case on the daily quest button, the
    /// quest checks can turn the marker back on; MayAward runs last, so the glow wins when both are true.
    /// </summary>
    void DoChangeLogic(bool show) {
        // If the marker is missing, AddCornerFlag creates it already active.
        if (show || ShowCurrTypeResult(m_CurrBtnType)) {

            if (m_CornerObj != null) {
                m_CornerObj.SetActive(true);
            } else {
                AddCornerFlag();
            }
        } else {
            // When the marker was never created, the hidden case changes nothing, including the
            // daily quest particle checks.
            if (m_CornerObj != null) {
                m_CornerObj.SetActive(false);
                if (m_CurrBtnType == BtnEffectType.ENUM_BUTTON_DAILY_QUEST && Client.QuestMgr != null && Client.QuestMgr.MayTask() == true)
                {
                    m_CornerObj.SetActive(true);
                    SetBackParticle (false);
                }
                if (m_CurrBtnType == BtnEffectType.ENUM_BUTTON_DAILY_QUEST && Client.QuestMgr != null && Client.QuestMgr.MayAward() == true)
                {
                    m_CornerObj.SetActive(false);
                    SetBackParticle(true);
                }
            }
        }

        // Runs after either branch, so an active particle always leaves the marker hidden.
        if (m_BackParticle != null && m_BackParticle.activeSelf) 
        {
            m_CornerObj.SetActive(false);
        }
    }

    private void SetBackParticle(bool bEnable)
    {
        if (m_BackParticle == null)
        {
            // Loaded as a child of this button the first time, whether enabling or disabling.
            m_BackParticle = NGUITools.AddChildByResourcesPath(m_BackParticlePath, this.gameObject);
        }
        
        if (bEnable)
        {


            GameObjectOperator.SetGameObjectActive(m_BackParticle);
            // Enabling resets scale to 160 by 160, moves y to 0 while keeping x and z, and sets
            // widget depth -3 so NGUI draws it beneath the button's widgets.
            m_BackParticle.transform.localScale = new Vector3(160.0f, 160.0f, 1.0f);
            Vector3 pos = m_BackParticle.transform.localPosition;
            pos.y = 0;
            m_BackParticle.transform.localPosition = pos;
            m_BackParticle.GetComponent<UIWidget>().depth = -3;
        }
        else
        {

            GameObjectOperator.SetGameObjectUnActive(m_BackParticle);
        }
    }

}
