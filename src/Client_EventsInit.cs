/*
 * Part of the game client's central singleton: it declares the events the UI and game systems
 * subscribe to, the manager accessors, and the session lifecycle. Init registers config and
 * network handlers once. InitData calls ClearLogicData to rebuild every per-session manager, then
 * reinitialises the data and guide managers. DoSomeThingAfterEnterData sends a one-time batch of
 * requests once a role exists. Update runs each frame, pumping the network and a ping watchdog
 * whose timers (mTimeCount, mPingTimgCount, mStartCount) are shared by UpdatePingServer, SendPing,
 * ResetPing and netPing.
 */
using GEM_NET_LIB;
using System.Collections.Generic;
using UnityEngine;
using EasyMotion2D;


public partial class Client : Singleton<Client>
{
    public GameVersion gameversion { get { return m_GameVersion; } set { m_GameVersion = value; } }

    #region Events
    /// <summary>
    /// These are C# events, so only code inside Client can raise them; other classes can only add
    /// or remove handlers with += and -=. A raise with no subscribers leaves the event null, so the
    /// raising code has to check for that.
    /// </summary>
    public event OnRefreshMercenaryBattleAttr RefreshMercenaryBattleAttr;

    public event OnRefreshMercenaryPotentialUI RefreshMercenaryPotentialUI;

    public event OnRefreshMercenarySkillCell RefreshMercenarySkillCell;

    public event OnRefreshMercenarySkillList RefreshMercenarySkillList;

    public event OnMercenaryBattleCount MercenaryBattleCount;

    public event OnRoleSummary RoleSummary;

    public event OnMercenaryToolTips MercenaryToolTips;

    public event OnRefreshMercenaryCurSkill RefreshMercenaryCurSkill;

    public event OnHideShelter HideShelter;

    public event OnMercenaryUpQuality MercenaryUpQuality;

    public event OnMercenaryUpStar MercenaryUpStar;

    public event OnResetMercenaryBtn ResetMercenaryBtn;

    public event OnSkillEquip SkillEquip;

    public event OnResetSkillPoint ResetSkillPoint;

    
    #region Equipment
    public event OnRefreshGemEquipUI RefreshGemEquipUI;

    public event OnRefreshScrollHeight RefreshScrollHeight;

    public event OnEnableServerlistBtn EnableServerlistBtn;

    public event OnEquipImproveHint EquipImproveHint;

    public event OnSkillImproveHint SkillImproveHint;

    public event OnRefreshEquipInfo RefreshEquipInfo;
    
    #endregion
    public event OnVoiceChatUploadFinish VoiceChatUploadFinish;

    public event OnFriendSearchResult FriendSearchResult;

    public event OnFriendApplyList FriendApplyList;

    public event OnNearPlayerRefresh NearPlayerRefresh;

    public event OnCancleAddFriend CancleAddFriend;

    public event OnPresentGift PresentGift;

    public event OnRemovePresentGift RemovePresentGift;

    public event OnQueryFriendGift QueryFriendGift;

    public event OnAwardGrowUpStatus AwardGrowUpStatus;

    public event OnAwardGrowUpGain AwardGrowUpGain;

    public event OnDragonStoneChange DragonStoneChange;

    public event OnRefreshMercenaryPassiveSkillCell RefreshMercenaryPassiveSkillCell;

    public event OnRefreshMercenaryPassiveSkill RefreshMercenaryPassiveSkill;

    public event OnRefreshMercenaryGeniusSkillCell RefreshMercenaryGeniusSkillCell;

    public event OnRefreshMercenaryGeniusSkill RefreshMercenaryGeniusSkill;

    public event OnRefreshAttackTalent RefreshAttackTalent;

    public event OnOpenVipUI OpenVipUI;

    public event OnGetPveMoreRoomList GetPveMoreRoomList;

    public event OnEnterPveMoreRoom EnterPveMoreRoom;

    public event OnCreatePveMoreRoom CreatePveMoreRoom;

    public event OnKickPveRoomPlayer KickPveRoomPlayer;

    public event OnRefreshRoomSeatState RefreshRoomSeatState;

    public event OnEnterMercenaryTrial EnterMercenaryTrial;

    public event OnQuickMercenaryTrial QuickMercenaryTrial;

    public event OnMercenaryGeniusPointChange MercenaryGeniusPointChange;

    public event OnMercenaryMainSkillPointChange MercenaryMainSkillPointChange;

    /// <summary>
    /// Declared with the OnDisconnect delegate type but exposed as NetDisconnect, so subscribers
    /// must match the OnDisconnect signature.
    /// </summary>
    public event OnDisconnect NetDisconnect;
    
    public event OnReleaseServerBtn ReleaseServerBtn;

    public event OnPrestigeChanged PrestigeChanged;

    public event OnEnterMagicRingPanel EnterMagicRingPanel;

    public event OnMagicRingUp MagicRingUp;

    public event OnMagicRingOpen MagicRingOpen;

    public event OnBreakDiamond BreakDiamond;

    /// <summary>
    /// Reuses the OnRefreshGemEquipUI delegate type, so handlers for this event must have the same
    /// signature as RefreshGemEquipUI handlers.
    /// </summary>
    public event OnRefreshGemEquipUI RefreshEquipPartStar;

    #region GangRelated
    public event OnGangMenberLogin GangMenberLogin;

    public event OnGangMenberLogout GangMenberLogout;

    public event OnGangRefreshMemberList GangRefreshMemberList;

    public event OnGangRefreshBasicInfo GangRefreshBasicInfo;

    public event OnInitGangMemberList InitGangMemberList;

    public event OnGangRefreshDonateList GangRefreshDonateList;

    public event OnGangMyrContriChange GangMyContriChange;

    public event OnGangList GangList;

    public event OnRefreshGangList RefreshGangList;

    public event OnGangMainBtnInfoRefresh GangMainBtnInfoRefresh;

    public event OnGangPraySuccess GangPraySuccess;

    public event OnGangDonateSuccess GangDonateSuccess;

    public event OnGangEnterBuinding EnterGangBuilding;

    public event OnGangAEnterShop EnterGangShop;

    public event OnGangUpgradeSkill UpgradeGangSkill;

    public event OnGangUpgradeBuilding UpgradeGangBuilding;

    public event OnGangRefreshBuildingList RefreshBuildingList;

    public event OnGangRefreshPrayList RefreshPrayList;

    public event OnGangEnterPray EnterPray;

    public event OnGangContributeManager GangContributeManager;

    public event OnUpdateDonateList UpdateDonateList;

    public event OnGangDismissMenber GangDismissMenber;

    public event OnChangeGangLeader ChangeGangLeader;

    public event OnGangAppoint GangAppoint;

    public event OnApproveGangMenber ApproveGangMenber;

    public event OnChangeGangInpro ChangeGangInpro;

    public event OnGangLevelUp GangLevelUp;

    public event OnGangDataChange GangDataChange;

    public event OnDisbandGang DisbandGang;

    public event OnCreateGang CreateGang;

    public event OnGangGvGStart GangGvGStart;

    public event OnGangGvGOpen GangGvGOpen;

    public event OnGangGvGReady GangGvGReady;

    public event OnGangGvGClose GangGvGClose;

    public event OnGangGvGEnter GangGvGEnter;

    public event OnGangGvGEnd GangGvGEnd;

    public event OnGangGvGAwardGet GangGvGAwardGet;

    public event OnGangGvGPointChange GangGvGPointChange;

    public event OnGangGvGBufferChange GangGvGBufferChange;

    public event OnGangGvGKillCountChange GangGvGKillCountChange;

    public event OnEnterGangMain EnterGangMain;

    public event OnRefreshConvoyStar RefreshConvoyStar;

    public event OnRefreshConvoyStart RefreshConvoyStart;

    public event OnMemberLevelUp MemberLevelUp;

    public event OnMemberDataChange MemberDataChange;

    public event OnGangApplyList GangApplyList;

    public event OnGangMemberReject GangMemberReject;

    public event OnGangAppliedList GangAppliedList;

    public event OnQuitGang QuitGang;

    public event OnGangDonateList GangDonateList;

    public event OnGetCurrentGang GetCurrentGang;

    public event OnGangListInit GangListInit;

    public event OnRefreshGangBuilding RefreshGangBuilding;

    public event OnRefreshGangSkillCell RefreshGangSkillCell;

    public event OnGangAutoApprove GangAutoApprove;

    public event OnGangBossOpen GangBossOpen;

    public event OnGangBossCallAward GangBossCallAward;

    public event OnRefreshGangMainBaseUI RefreshBaseUI;

    public event OnGangMessageList GangMessageList;

    public event OnGangApplyJoin GangApplyJoin;

    #endregion

    public event OnGangEnterContriBute GangEnterContriBute;

    public event OnLoginDaysAwardStatus LoginDaysAwardStatus;

    public event OnLoginDaysAwardGain LoginDaysAwardGain;

    public event OnSendFriendStamina SendFriendStamina;

    public event OnGetFriendDetail GetFriendDetail;

    public event OnGetPlayerDetail GetPlayerDetail;

    public event OnOpenPlayerInfoUI OpenPlayerInfoUI;

    public event OnAwardGuideStatus AwardGuideStatus;

    public event OnReleaseAwardGainItem ReleaseAwardGainItem;

    public event OnGetRechargeIndianaReward GetRechargeIndianaReward;

    public event OnStopDragSkillClass StopDragSkillClass;

    public event OnShowItemGainHint ShowItemGainHint;

    public event OnShowFunctionGainHint ShowFunctionGainHint;

    public event OnRoleNameExist RoleNameExist;

    public event OnConfirmRoleName ConfirmRoleName;

    public event OnDiamondLotteryEnter DiamondLotteryEnter;

    public event OnDiamondLotteryGain DiamondLotteryGain;

    public event OnDiamondLotterySignUp DiamondLotterySignUp;

    public event OnActivityLeftSecond ActivityLeftSecond;

    public event OnGrowUpLevelChanged GrowUpLevelChanged;

    public event OnChangeAwardEffect ChangeAwardEffect;

    public event OnOpenExtButton OpenExtButton;

    public event OnOpenBigButton OpenBigButton;

    public event OnLevelGuideTips LevelGuideTips;

    public event OnGameTishiFinish GameTishiFinish;

    public event OnAutoPath AutoPath;

    public event OnPutGemCombine PutGemCombine;

    public event OnChargeOrderID ChargeOrderID;

    public event OnResourcesUpdateFinish ResourcesUpdateFinish;

    public event OnResourcesUpdateBegin ResourcesUpdateBegin;

    public event OnExchangePutSellItem ExchangePutSellItem;

    public event OnExchangeEnterSellCount ExchangeEnterSellCount;

    public event OnChatShowItem ChatShowItem;

    public event OnPutRedEquip PutRedEquipEve;

    public event OnHonorShopCharge HonorShopCharge;

    public event OnGetHonorShopData GetHonorShopData;

    public event OnGetSoulFragmentShopData GetSoulFragmentShopData;

    public event OnFlushHonorShop FlushHonorShop;

    public event OnBossDamageRank BossDamageRank;

    public event OnGangBossAwardGain GangBossAwardGain;

    public event OnGangBossEnd GangBossEnd;

    public event OnGetBossFightCdTime BossFightCdTime;

    public event OnServerNotice ServerNoticeEve;

    public event OnQuickBuySuccess QuickBuySuccessEve;

    public event OnItemCombineOneKey ItemCombineOneKeyEve;

    public event OnWorldBossOpen WorldBossOpen;

    public event OnActivityBossCallSuccess ActivityBossCallSuccess;

    public event OnWorldBossCallAward WorldBossCallAward;

    public event OnWorldBossAwardGainSuccess WorldBossAwardGainSuccess;

    public event OnBossDamageSelf BossDamageSelf;

    public event OnWorldBossFightEnded WorldBossFightEnded;

    public event OnActivityBossDeadCD ActivityBossDeadCD;

    public event OnChargeDoubleAmount ChargeDoubleAmount;

    public event OnMonthCardCharge MonthCardCharge;

    public event OnGetMonthCardData GetMonthCardData;

    public event OnGetTitleData GetTitleData;

    public event OnTitleEquipOn TitleEquipOn;

    public event OnTitleEquipOff TitleEquipOff;

    public event OnTitleAdd TitleAdd;

    public event OnTitleExpire TitleExpire;

    public event OnGetTitleValue GetTitleValue;

    public event OnMonthCardDalyAward MonthCardDalyAward;

    public event OnRequestServerlistAgain RequestServerlistAgain;

    public event OnEquipGroupIdUpdate EquipGroupIdUpdateEve;

    public event OnBattleFashionUpdate BattleFashionUpdate;

    public event OnFashionUpdate FashionUpdateEve;

    public event OnGangBattleHaveSupportAward GangBattleHaveSupportAward;

    public event OnActivityIconShow ActivityIconShow;

    public event OnMergeBook MergeBook;

    public event OnCloseNpcDialogWhenNewOpen CloseNPCDialog;

    public event OnPushTowerBeginMatch PushTowerBeginMatch;

    public event OnPushTowerEndMatch PushTowerEndMatch;

    public event OnBalanceTowerBeginMatch BalanceTowerBeginMatch;

    /// <summary>
    /// Declared with the OnBalanceTowerBeginMatch delegate type, the same as
    /// BalanceTowerBeginMatch, so both events take handlers of one signature.
    /// </summary>
    public event OnBalanceTowerBeginMatch BalanceTowerEndMatch;

    public event OnConstellationMopUpResult ConsMopUpResult;

    public event OnFreshZodiacSweepAwards FreshSweepAwards;

    public event OnRuneLock RuneLock;

    public event OnEquipStarFairy EquipStarFairyEve;

    public event OnEquipRefactorResult EquipRefactorResultEve;

    public event OnEquipRefactorSave EquipRefactorSaveEve;

    public event OnQuestComplete QuestComplete;

    public event OnOrangeCombineLuck OrangeCombineLuck;

    public event OnRuneSwallow RuneSwallow;

    public event OnConstellationGoIn ConstellationGoIn;

    public event OnCancleRefactorEquip CancleRefactorEquip;

    public event OnSimpleTiShiCentre SimpleTiShiCentre;

    public event OnDoQuestionTextTips DoQuestionTextTips;

    public event OnOpenCardGetAllAward OpenCardGetAllAward;

    public event OnOpenCardGetAward OpenCardGetAward;

    public event OnBigGiftIconShow BigGiftIconShow;

    public event OnGetVipNotifyContent GetVipNotifyContent;

    public event OnLadderLeftTime LadderLeftTime;

    public event OnCurrentGradePlayer CurrentGradePlayer;

    public event OnSoulMoneyChange SoulMoneyChange;

    public event OnSoulFragMentInfo SoulFragMentInfo;

    public event OnEnterSoulCollect EnterSoulCollect;

    public event OnSoulCollectPickUp SoulCollectPickUp;

    public event OnSoulCollectTimeChange SoulCollectTimeChange;

    public event OnSoulCollectShowTips SoulCollectShowTips;

    public event OnSoulFragMentMoneyChange SoulFragMentMoneyChange;

    public event OnSoulFragmentCharge SoulFragmentCharge;

    public event OnSoulFragmentUpdate SoulFragmentUpdate;

    public event OnSoulCollectHoleOpen SoulCollectHoleOpen;

    public event OnSoulMeltFinish SoulMeltFinish;

    public event OnTreasureHouseBuy TreasureHouseBuy;

    public event OnSoulSellectFinish SoulSellectFinish;

    public event OnEquipGhostSelectChange EquipGhostSelectChange;

    public event OnGhostTameSuccess GhostTameSuccess;

    public event OnGhostDelete GhostDelete;

    public event OnGhostQueryPower GhostQueryPower;

    public event OnGetFlowerPresent GetFlowerPresent;

    public event OnFlowerPresentCheck FlowerPresentCheck;

    public event OnRefreshTotleFlower RefreshTotleFlower;

    public event OnRefreshFlowerSel RefreshFlowerSel;

    public event OnPresentFlower PresentFlower;

    public event OnFlowerGet FlowerGet;

    public event OnObtainFlowerAwardSucc ObtainFlowerAwardSucc;

    public event OnFlowerEffectDel FlowerEffectDel;

    public event OnGhostBagChange GhostBagChange;

    public event OnSoulCollectPanelClick SoulCollectPanelClick;

    public event OnOpenSoulListPanel OpenSoulListPanel;

    public event OnGhostSelectMerge GhostSelectMerge;

    public event OnGhostSelectHeritage GhostSelectHeritage;

    public event OnRefreshPvsOpen RefreshPvsOpen;

    public event OnMonsterAwake MonsterAwake;

    public event OnSkillPlaying SkillPlaying;

    public event OnSceneStart SceneStart;

    public event OnSelectHeroMap SelectHeroMapEve;

    public event OnDragonGet DragonGetEve;

    public event OnEquipUIRefresh EquipUIRefresh;

    public event OnChargeWxGiftContent ChargeWxGiftContent;

    public event OnDownPkgGiftContent DownPkgGiftContent;

    public event OnDownPkgUpInfoCallback DownPkgUpInfoCallback;

    public event OnChargeWxUpInfoCallback ChargeWxUpInfoCallback;

    public event OnGetAllFairyInfo GetAllFairyInfo;

    public event OnFairyTreeAddExp FairyTreeAddExpEve;

    public event OnFairyEquipCraft FairyEquipCraftEve;

    public event OnFairyEquipLevelUp FairyEquipLevelUpEve;

    public event OnFairyEquipPutOn FairyEquipPutOnEve;

    public event OnFairyStarUp FairyStarUpEve;

    public event OnFairyDisplay FairyDisplayEve;

    public event OnFairyCoinChange FairyCoinChangeEve;

    public event OnFairySkillEuqip FairySkillEquipEve;

    public event OnFieldBossRoomList FieldBossRoomList;

    public event OnFairyRank FairyRank;

    public event OnFairyCallSelect FairyCallSelectEve;

    public event OnFieldBossChangeLineCDChange FieldBossChangeLineCDChange;

    public event OnFieldBossDamageSelf FieldBossDamageSelf;

    public event OnFieldBossDamageRank FieldBossDamageRank;

    public event OnStaminaBuySuccess StaminaBuySuccess;

    public event OnEquipPartStarUpdate EquipPartStarUpdateEve;

    /// <summary>
    /// The event names OnPushCount, OnLadderCount, OnFriendInfo and OnReceiverRecordEve start with
    /// "On", like the delegate type names, so read carefully which name is the event and which is
    /// the type.
    /// </summary>
    public event OnPushTowerCountChanged OnPushCount;

    public event OnPVPLadderCountChanged OnLadderCount;

    public event OnPvsFriendInfo OnFriendInfo;

    public event OnReceiverRecord OnReceiverRecordEve;

    public event OnRedEquipChange RedEquipChangeEve;

    public event OnSoulRevenge SoulRevengeEvent;

    public event OnSoulSneak SoulSneakEvent;

    public event OnTimeOver TimeOverEvent;

    public event OnRevengeBuyCount RevengeBuyCountEvent;

    public event OnAwardDailyStamina AwardDailyStamina;

    //2 convoy
    public event OnConvoyRevengeData ConvoyRevengeData;

    public event OnConvoyRefreshMap ConvoyRefreshMap;

    public event OnConvoyMainInfo ConvoyMainInfo;

    public event OnConvoyRewards ConvoyRewards;

    public event OnConvoySneakedCount ConvoySneakedCount;

    public event OnConvoyClickConvoy ConvoyClickStart;

    public event OnConvoyTimeOver ConvoyTimeOver;

    //challenge
    public event OnChallengeInfo ChallengeInfo;

    public event OnChallengeTimeOver ChallengeTimeOver;

    public event OnChallengeRewards ChallengeRewards;

    public event OnChallengeBoxRewards ChallengeBoxRewards;

    public event OnChallengeGoldTips ChallengeGoldTips;

    public event OnFusionMoveRefreshBag FusionMoveRefreshBag;

    public event OnFusionBagKindPower FusionBagKindPower;

    public event OnBreakPower BreakPower;

    //2 everyday
    public event OnEverydayInfo EverydayInfo;

    public event OnEverdayAward EverydayAward;

    public event OnEverdayRedTips EverdayRedTips;

    public event OnEverydayLoginTips EverydayLoginTips;

    public event OnPowerMercenaryAvatar MercenaryAvatar;

    public event OnConstellationUp ConstellationUp;

    //2 Balance Shop
    public event OnBalanceShop BalanceShop;

    public event OnBalanceShopBuy BalanceShopBuy;

    public event OnLoginAwardsUpdate LoginAwardsUpdate;

    public event OnLoginAwardGainSucc LoginAwardGainSucc;

    public event OnMercenarySoulOpen MercenarySoulOpen;

    public event OnMercenarySoulAttr MercenarySoulAttr;

    public event OnHeroBalanceMessage HeroBalanceMsg;
    public event OnBalanceTowerTimeOver BalanceTowerTimeOver;

    #endregion


    /// <summary>
    /// Static shortcut through the singleton that creates nothing itself. It returns whatever
    /// mAchieveMgr holds at the time, and ClearLogicData replaces that with a new AchieveManager.
    /// </summary>
    public static AchieveManager AchieveMgr
    {
        get
        {
            return Singleton<Client>.Instance.mAchieveMgr;
        }
    }

    /// <summary>
    /// Lazily creates the manager on first read. ClearLogicData later assigns a fresh instance, so
    /// callers should read this property again after a reset instead of keeping the old reference.
    /// </summary>
    public EquipPartStarManager EquipPartStarMgr
    {
        get
        {
            if (mEquipPartStarManager == null)
                mEquipPartStarManager = new EquipPartStarManager();
            return mEquipPartStarManager;
        }
    }

    /// <summary>
    /// Same lazy pattern as EquipPartStarMgr. ClearLogicData also replaces mFairyManager, so cached
    /// references go stale after a reset.
    /// </summary>
    public FairyManager FairyMgr
    {
        get
        {
            if (mFairyManager == null)
                mFairyManager = new FairyManager();
            return mFairyManager;
        }
    }

    /// <summary>
    /// Plain pass-through to m_BundleManager with no lazy creation. It holds whatever was last
    /// assigned, which may be null.
    /// </summary>
    public BundleManager BundleManager
    {
        get { return m_BundleManager; }
        set { m_BundleManager = value; }
    }

    /// <summary>
    /// Created on first use. ClearLogicData does not touch m_SecurityMgr, so this instance survives
    /// session resets.
    /// </summary>
    public ClientSecurityManager SecurityMgr
    {
        get
        {
            if (m_SecurityMgr == null)
            {
                m_SecurityMgr = new ClientSecurityManager();
            }
            return m_SecurityMgr;
        }
    }

    #region 一次性计时器

    /// <summary>
    /// ClearCache sets this back to true, so the "first show" behaviour repeats in each new
    /// session.
    /// </summary>
    public bool IsFirstShowBigGiftInfo { get { return isFirstShowBigGiftInfo; } set { isFirstShowBigGiftInfo = value; } }

    #endregion

    #region Login Days

    public int LoginDaysCount { get { return m_LoginDaysCount; } set { m_LoginDaysCount = value; } }

    #endregion

    #region Title

    /// <summary>
    /// The setter replaces the list reference. ClearLogicData calls Clear on whichever list is
    /// current, so a list assigned from outside is emptied in place.
    /// </summary>
    public List<int> TitleShowId { get { return m_TitleShowId; } set { m_TitleShowId = value; } }

    #endregion

    /// <summary>
    /// Returns true after any completed call. m_nInited is set only after config setup and handler
    /// registration, so if one of those steps throws, the flag stays false and the next call
    /// retries everything.
    /// </summary>
    public bool Init()
    {
        if (!m_nInited)
        {
            // Config singletons are initialised before the network handlers are registered, so
            // settings are in place before any message is handled.
            CClientConfig.Instance.Init();

            systemConfig.Init();

            //net
            m_NetWorkGlobal.RegisterHandleMessageClient(m_ClientHandle);

            // Registering inside the guard keeps the message handler and state listener from being
            // added twice on repeated Init calls.
            m_NetWorkGlobal.RegisterNetWorkStateLister(ClientListenNetWork);
            m_nInited = true;

        }
        // Runs on every call, even after the first, so each Init restarts the ping watchdog from
        // zero.
        ResetPing();
        Debug.Log("---------------dffdff");
        return m_nInited;
    }


    /// <summary>
    /// Maps a Profession enum value to the matching Player_select_GemType value. For example,
    /// (int)Profession.Profession_mingjue gives (int)Player_select_GemType.Player_Mingjue. Any
    /// value outside the four listed cases returns 0.
    /// </summary>
    public static int GetPlayerByProfession(int profession)
    {
        int playerID = 0;
        switch (profession)
        {
            case (int)Profession.Profession_lifeng:
                playerID = (int)Player_select_GemType.Player_Life;
                break;
            case (int)Profession.Profession_shaojiang:
                playerID = (int)Player_select_GemType.Player_Shaojiang;
                break;
            case (int)Profession.Profession_zhanling:
                playerID = (int)Player_select_GemType.Player_Zhanling;
                break;
            case (int)Profession.Profession_mingjue:
                playerID = (int)Player_select_GemType.Player_Mingjue;
                break;
            default:
                break;
        }
        return playerID;
    }
    /// <summary>
    /// Inverse of GetPlayerByProfession for the same four pairs. For these,
    /// GetProfessionByPlayerID(GetPlayerByProfession(p)) returns p; any other id returns 0.
    /// </summary>
    public static int GetProfessionByPlayerID(int id)
    {
        int profession = 0;
        switch (id)
        {
            case (int)Player_select_GemType.Player_Life:
                profession = (int)Profession.Profession_lifeng;
                break;
            case (int)Player_select_GemType.Player_Shaojiang:
                profession = (int)Profession.Profession_shaojiang;
                break;
            case (int)Player_select_GemType.Player_Zhanling:
                profession = (int)Profession.Profession_zhanling;
                break;
            case (int)Player_select_GemType.Player_Mingjue:
                profession = (int)Profession.Profession_mingjue;
                break;
            default:
                break;
        }
        return profession;
    }
    /// <summary>
    /// Order matters: ClearLogicData first replaces all session managers and collections, and only
    /// then are the data and guide managers reinitialised on top of the emptied state.
    /// </summary>
    public void InitData()
    {
        ClearLogicData();
        //view
        CDataMgr.Instance.Init();
        // The guide manager is cleared before Init so state from a previous session does not carry
        // into the new one.
        m_GuideMgr.Clear();
        m_GuideMgr.Init();
        // Copies the performance setting onto the global SpriteAnimation switch so the particle
        // setting follows PerformanceManager each time data is initialised.
        if (PerformanceManager.IsShowParticle)
        {
            SpriteAnimation.EnableParticle = true;
        }
        else
        {
            SpriteAnimation.EnableParticle = false;
        }
    }

    /// <summary>
    /// Reads the cached diamond-lottery query reply. It returns false when no reply has arrived or
    /// when left_second is above 0. Otherwise it returns true whether or not sign_up is 0. For
    /// example, left_second 30 gives false, and left_second 0 with sign_up 1 gives true.
    /// </summary>
    public bool IsThereAwardCanBeDraw()
    {
        net_protocol.S2CTimeDiamond drawLotteryQueryResult = DiamondLotteryQueryResult;
        if (null == drawLotteryQueryResult) return false;

        if (drawLotteryQueryResult.left_second > 0) return false;

        //there is reward can be got and not signed up
        if (drawLotteryQueryResult.sign_up == 0)
            return true;

        return true;
    }

    public void DoSomeThingAfterEnterData()
    {
        // Sends the batch at most once per session. The flag is set only after ClientRole is known
        // to be non-null, so a call made before the role exists leaves the flag unset and a later
        // call can still send. ClearLogicData resets the flag for the next session.
        if (HasSendRequestAfterEnterData || null == ClientRole) return;
        HasSendRequestAfterEnterData = true;
        NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_TIME_DIAMOND_SHOW);

        // Requests for optional features are sent only when GuideMgr reports that feature's button
        // as opened, so the server is not asked about systems the player has not unlocked yet.
        if (GuideMgr.ButtonOpened("PokerBtn"))
        {
            NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_POKER_ENTER);
        }

        if (GuideMgr.ButtonOpened("FriendBtn"))
        {
            CClientSendMessage.SendGetFriendApplyList();
        }

        NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_GEM_GET);

        if (GuideMgr.ButtonOpened("AuctionBtn"))
        {
            CClientSendMessage.SendExchangeGetMyBuyHistory();
        }

        if (GuideMgr.ButtonOpened("FairyBtn"))
        {
            CClientSendMessage.SendFairyEnter();
        }

        // Both equipment-star lists are requested together, and only when the system reports
        // itself open.
        if (EquipPartStarManager.IsSystemOpen())
        {
            CClientSendMessage.SendEquipStarList();
            CClientSendMessage.SendMerEquipList();
        }

        NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_TIME_DIAMOND_SHOW);

        // The award-status request has its own flag on the singleton, so it goes out once even if
        // this method runs again after the main flag is reset.
        if (!Singleton<Client>.Instance.AwardGuideRequest)
        {
            CClientSendMessage.SendAwardStatus();
            Singleton<Client>.Instance.AwardGuideRequest = true;
        }
        CClientSendMessage.SendGetPvsOpenState();
        CClientSendMessage.SendGetWorldWarScoreRank();
    }

    /// <summary>
    /// Network messages are pumped first, so data they deliver is in place before the client info
    /// and cooldown group update in the same frame.
    /// </summary>
    public void Update()
    {
        m_NetWorkGlobal.Update();
        m_ClientInfoData.Update();
        // The cooldown group ticks only while a game is in progress. The null check covers frames
        // before ClearLogicData has created it.
        if (IsGaming() && m_cdGroup != null)
        {
            m_cdGroup.Update();
        }
        UpdatePingServer();
    }

    #region NetWork State Message
    /// <summary>
    /// Runs only while connected. mTimeCount triggers a ping every 5 seconds, and SendPing sets
    /// mStartCount to false. From then on, mPingTimgCount grows each frame until ResetPing sets
    /// mStartCount back to true.
    /// </summary>
    private void UpdatePingServer()
    {
        if (NetWork.IsConnected())
        {
            mTimeCount += Time.deltaTime;
            // Example: after 5 seconds connected, a ping is sent and mTimeCount restarts. If no
            // reset follows, another ping is sent at 10 seconds, but mPingTimgCount keeps counting
            // from the first one.
            if (mTimeCount >= 5f)
            {
                SendPing();
            }

            //ping taking too long, network lost
            if (!mStartCount)
            {
                mPingTimgCount += Time.deltaTime;
                // After sTimeOut seconds without a reset, a retry dialog is shown. It is skipped
                // while already on the login screen, where returning to login would be pointless.
                if (mPingTimgCount >= sTimeOut)
                {
                    if (EClientState.E_CS_Login != CurrentState)
                    {
                        MessageBox msg = new MessageBox();
                        // The dialog's single button is bound to ExitToLogin. Its text is built
                        // from localization keys, and it is attached to the object named "Camera".
                        msg.ShowSingleBtn(Singleton<InnerLocalization>.Instance.GetLocalizationText("ConnectError1", string.Empty) + "!", GameObject.Find("Camera"), new MessageBox.OnOK(this.ExitToLogin), Singleton<InnerLocalization>.Instance.GetLocalizationText("Retry", string.Empty));
                      
                    }
                    // The counter restarts, not the watchdog. If no reset arrives, mStartCount
                    // stays false, so another dialog appears every sTimeOut seconds.
                    mPingTimgCount = 0f;

                }
            }
        }
    }

    /// <summary>
    /// The ping counters are reset first so the watchdog does not fire again during the scene
    /// change back to login.
    /// </summary>
    public void ExitToLogin()
    {
        Client.Instance.ResetPing();

        // From the hall scene the login level is loaded with LoadLevel; from any other state it is
        // loaded with AsyncLoadLevel. In both cases the client state becomes E_CS_Login.
        if (EClientState.E_CS_Hall == CurrentState)
        {
            LoadLevel("LoginUI", EClientState.E_CS_Login);
        }
        else
        {
            AsyncLoadLevel("LoginUI", EClientState.E_CS_Login);
        }
    }

    //ping server
    void SendPing()
    {
        // Restarting mTimeCount schedules the next ping 5 seconds out. Clearing mStartCount makes
        // UpdatePingServer begin timing the wait, without zeroing any time already counted.
        CClientSendMessage.SendPing();
        mTimeCount = 0f;
        mStartCount = false;
    }

    /// <summary>
    /// Stores the time counted since the last reset as milliseconds before zeroing it. For example,
    /// mPingTimgCount of 0.12 seconds gives mLastPingTime 120. If nothing was pending, the stored
    /// value is whatever the counter held, often 0.
    /// </summary>
    public void ResetPing()
    {
        mLastPingTime = (int)(mPingTimgCount * 1000f);
        mPingTimgCount = 0f;
        mTimeCount = 0f;
        // Setting mStartCount to true stops the timeout count until the next SendPing.
        mStartCount = true;
    }

    /// <summary>
    /// Reports the larger of the last stored round trip and the time counted on the current wait.
    /// With mLastPingTime 120: a current wait of 0.05 seconds (50 ms) returns 120, and a wait of
    /// 0.3 seconds returns 300. A ping that is slow to answer shows up before it completes.
    /// </summary>
    public int netPing
    {
        get
        {
            if (mPingTimgCount * 1000f < mLastPingTime) return mLastPingTime;
            return (int)(mPingTimgCount * 1000f);
        }
    }
    #endregion

    //end countin data, bag, roome
    public void ClearLogicData()
    {
        // Drops all per-session data by assigning new manager instances, not by clearing the
        // existing ones. Any object still holding an old manager keeps using stale state. This
        // runs at the start of InitData, and the lazy getters above return these new instances.
        m_RoleList = null;
        m_ClientInfoData.clear();
        m_CurrentRoleInfo = null;
        m_HeroDayCountList = null;
        m_GangShopItemList.Clear();
        // The static ItemCollector property reads m_Items through the singleton, so callers should
        // read it again after a reset instead of keeping the old collector.
        m_Items = new CItemCollector();
        m_Inventory = new CInventory();
        m_cdGroup = new SystemCD2();
        treasure = new TreasureMarketManager();
        //clear hero battle data, include visible battle
        m_BattleMgr = new BattleManager();
        m_RechargeMgr = new RechargeManager();
        m_CurrentScene = new SceneAttibute();
        m_SkillList = new SkillList();
        m_AngelMgr = new AngelSystemManger();
        m_GemStoneMgr = new GemStoneManager();
        m_RuneMgr = new RuneManagerSystem();
        m_TowerMgr = new TowerManager();
        m_ActivityManager = new ActivityManager();
        m_GangSystem = new GangSystemManager();
        m_SoulManager = new SoulSystemManager();
        m_GangCity = new GangCityManager();
        trade20 = new Trade20Manager();
        FriendMgr = new HeroFriendManager();
        DragonMgr = new HeroDragonManager();
        ExchangeMgr = new HeroExchangeManager();
        // The quest manager is cleared before being replaced, giving the old instance a chance to
        // release what it holds. The other managers are simply overwritten.
        if (m_QuestMgr != null)
        {
            m_QuestMgr.Clear();
        }
        m_QuestMgr = new QuestManager();
        m_ChallengMgr = new ChallengeManager();
        m_VipMgr = new VipManager();
        m_CryStalMgr = new CryStalManager();
        m_GhostManager = new GhostManager();
        
        m_PVP = new PVP();
        m_PvstrideMgr = new PvStrideManager();
        m_PvPStrideRankManager = new PvPStrideRankManager();
        m_GuardianShipManager = new GuardianShipManager();
        m_GWBatleMgr = new GWBattleManager();
        m_MagicBoxMgr = new MagicBoxMgr();
        m_GodWeaponManager = new GodWeaponManager();
        m_GoddessManager = new GoddessManager();
        m_StroeHouseManager = new StoreHouseManager();
        m_ConvoySM = new ConvoySystem();
        m_RouletteManager = new RouletteManager();
        m_WingMgr = new WingManager();
        m_GVGMgr = new GVGSystemManager();

        m_MercenaryMgr = new MercenaryManager();
        m_PokerMgr = new PokerManager();
        mCastleMgr = new PveCastleMgr();
        mHeroPveMoreMgr = new HeroPveMoreMgr();
        mSceneThroughManager = new SceneThroughManager();
        mUniqueSkillManager = new UniqueSkillManager();
        mPerformanceManager = new PerformanceManager();
        mLadderManager = new LadderManager();
        mFieldBossMgr = new FieldBossMgr();
        mGangGvGMgr = new GangGvGMgr();
        mConvoyMgr = new ConvoyMgr();
        mMagicRingMgr = new MagicRingMgr();
        mFairyManager = new FairyManager();
        mEquipPartStarManager = new EquipPartStarManager();
        mAchieveMgr = new AchieveManager();
        pvpMgr = new PVPManager();
        pvpSevenMgr = new PVPSevenManager();
        challengeBossMgr = new ChallengeBossMgr();

        // Shared collections are emptied in place, so every reference to these same list and
        // dictionary objects sees them empty.
        chatList.Clear();
        m_CurrentRanks.Clear();
        m_CityStatus.Clear();
        m_playerTitle = 0;
        chatGM = string.Empty;
        chatSpeed = new ChatSpeed();
        m_Achi = new AchiMgr();
        RedDiamond = 0;
        BlueDiamond = 0;
        awardNumber = 0;
        ChatMain.ClearMessageEffect();
        m_OpenMarketBtn.Clear();

        // Resetting these flags lets DoSomeThingAfterEnterData and the award-status request run
        // again in the next session.
        HasSendRequestAfterEnterData = false;
        m_AwardGuideRequest = false;

        // The static pay-download config is emptied before being nulled, so any other holder of
        // the same config object also sees an empty ConfigList.
        if (null != CustomPayDownload.gConfig)
        {
            CustomPayDownload.gConfig.ConfigList.Clear();
            CustomPayDownload.gConfig = null;
        }
        m_TitleShowId.Clear();
        TitleList.Clear();

        OrangeLuckMap.Clear();

        // ClearCache runs last, resetting the lighter one-shot UI state together with the logic
        // data.
        ClearCache();
    }

    /// <summary>
    /// Also callable by itself to reset UI state without rebuilding the managers. It restores
    /// IsFirstShowBigGiftInfo to true and clears pending gift, award-button, new-skill and rename
    /// data.
    /// </summary>
    public void ClearCache()
    {
        giftInfo = null;
        IsFirstShowBigGiftInfo = true;
        NeedUpdateAwardBtnsVisibility = false;
        AwardBtnsVisiableStatus = null;
        OpenNewSkill = null;
        m_renameItemID = 0;
    }

    public int BeginIndex { get; set; }
    public int PhyValue { get; set; }
    public int MagValue { get; set; }
    /// <summary>
    /// Static accessors go through Client.Instance, so they read the current singleton's fields.
    /// ItemCollector in particular changes after each ClearLogicData.
    /// </summary>
    public static CNetWorkGlobal NetWork { get { return Client.Instance.m_NetWorkGlobal; } }
    public CClientInfo Info { get { return m_ClientInfoData; } }
    public static CItemCollector ItemCollector { get { return Client.Instance.m_Items; } }

}
