/*
 * Holds the client-side game state in one part of the partial class Client, which derives from
 * Singleton<Client>. It keeps three kinds of member: static values shared by the whole type
 * (currency counts, map and route data, a mail text queue), per-instance references to dozens of
 * feature managers and data lists, and a very large set of public events and delegate fields that
 * other code subscribes to. The constructor allocates the message, network and client-info
 * helpers, some of the feature managers, and every list and set it needs, all empty. Every manager
 * the constructor does not assign stays null until it is set elsewhere. Nothing declared here
 * raises an event or changes a field after construction.
 */
using net_protocol;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public partial class Client : Singleton<Client>
{
    #region 构造

    /// <summary>
    /// Field initializers run before this body. So fields declared "= null" and then assigned here
    /// end up non-null after construction: chatList, m_FriendManager, m_DragonManager,
    /// m_ExchangeManager, m_GuideMgr, m_GhostManager, systemConfig and m_OpenMarketBtn. None of
    /// these assignments reads another field, so their order does not matter.
    /// </summary>
    public Client()
    {
        // These three private helpers get new objects unconditionally, so right after construction
        // none of them is null, unlike m_Items and m_Inventory, which keep their null
        // initializers.
        m_ClientHandle = new CClientHandleMessage();
        m_NetWorkGlobal = new CNetWorkGlobal();
        m_ClientInfoData = new CClientInfo();
        // Lists are created empty rather than left null, so Add, Count and foreach work on them
        // straight away. m_RoleList is not created here and stays null.
        m_CurrentRanks = new List<PBRank>();
        m_CityStatus = new List<PBStatue>();
        // Only the quest, challenge, VIP, crystal, PVP, friend, dragon, exchange, guide and ghost
        // managers are built here. Every other manager field, such as m_Achi, m_GemStoneMgr or
        // m_WingMgr, keeps its null default.
        m_QuestMgr = new QuestManager();
        m_ChallengMgr = new ChallengeManager();
        m_VipMgr = new VipManager();
        m_CryStalMgr = new CryStalManager();
        m_PVP = new PVP();
        m_PlayerList = new List<PlayerAttr>();
        m_NetCityPlayerList = new List<PlayerAttr>();
        m_FriendManager = new HeroFriendManager();
        m_DragonManager = new HeroDragonManager();
        m_ExchangeManager = new HeroExchangeManager();
        // chatList is a non-generic ArrayList. Its items come back typed as object and must be
        // cast on read, so a wrong cast fails at runtime with InvalidCastException instead of at
        // compile time.
        chatList = new ArrayList();
        // chatGM starts as a non-null string, so calling string members on it does not throw
        // before it is first reassigned.
        chatGM = string.Empty;
        m_GuideMgr = new GuideManager();
        m_GhostManager = new GhostManager();
        systemConfig = new SystemConfig();
        m_DayCountList = new List<PBDayCount>();
        mDataCountList = new List<PBCount>();
        m_HeroDayCountList = new List<PBCount>();
        m_GangShopItemList = new List<PBGangShopItem>();
        // A HashSet keeps each int at most once. Adding an id already present leaves the set
        // unchanged, and Add returns false.
        m_OpenMarketBtn = new HashSet<int>();


    }

    #endregion


    #region 公共字段

    /// <summary>
    /// These are field-like events: outside code can only attach or detach handlers with += and -=,
    /// and only code inside Client can invoke them. With no subscribers the backing field is null,
    /// so invoking it without a null check throws NullReferenceException.
    /// </summary>
    public event OnMusicBack MusicBack;
    public event OnMusicEffect MusicEffect;

    /// <summary>
    /// static readonly rather than const, so the value 10000 is read from the field at runtime, is
    /// shared by every Client, and cannot be reassigned once the type is initialized.
    /// </summary>
    public static readonly int TENTHOUSAND = 10000;
    /// <summary>
    /// Mutable statics such as awardNumber and IsFashionActive belong to the type, not to an
    /// instance. Constructing another Client does not reset them; they keep their values for as
    /// long as the class is loaded.
    /// </summary>
    public static int awardNumber = 0;
    public static bool IsFashionActive = false;


    /// <summary>
    /// Vector3 is a struct. Copying ClientPos into a local and changing x on that copy leaves the
    /// static field unchanged; only writing to the field itself updates it.
    /// </summary>
    public static Vector3 ClientPos = Vector3.zero;

    /// <summary>
    /// Static flag that starts false and is shared across instances.
    /// </summary>
    public static bool IsMustBindToCharge = false;

    #endregion

    #region 公共属性

    /// <summary>
    /// Instance field starting at 4. Unlike the static fields around it, each Client object has its
    /// own copy.
    /// </summary>
    public int choosedEquip = 4;
    public static int HideNetPlayer = 0; //0代表现实，1代表隐藏
    //钻石数
    public static int RedDiamond = 0;
    //绑定钻石数
    public static int BlueDiamond = 0;

    /// <summary>
    /// CurrentMapID starts at 1 and DesNpcID at -1. Both are static, so every reader sees one
    /// shared value.
    /// </summary>
    public static int CurrentMapID = 1;
    public static int DesNpcID = -1;
    /// <summary>
    /// Static ArrayList created when the type is initialized. Its contents persist across Client
    /// instances, and items must be cast back from object when read.
    /// </summary>
    public static ArrayList RoutPointList = new ArrayList();  //路点

    /// <summary>
    /// Starts null, so any reader must check for null before using the cached chat message.
    /// </summary>
    public net_protocol.S2CChatMessage mCacheActivityChatMsg = null;

    #endregion

    #region 初始化相关

    /// <summary>
    /// Private flag that starts false; the constructor does not change it.
    /// </summary>
    private bool m_nInited = false;

    /// <summary>
    /// LoseOperateType starts at the named NONE value and NeedConditionalAnimStateUse at false.
    /// Both are public, so any caller can change them.
    /// </summary>
    public ELoseOperateType LoseOperateType = ELoseOperateType.NONE;
    public bool NeedConditionalAnimStateUse = false;

    /// <summary>
    /// Null until a Thread object is stored here. Any thread kept in this field runs apart from
    /// Unity's main thread, and most UnityEngine API calls must be made from the main thread.
    /// </summary>
    public  System.Threading.Thread SecuTh = null;

    #endregion

    #region 三种管理器

    /// <summary>
    /// m_ClientHandle, m_NetWorkGlobal and m_ClientInfoData are filled by the constructor. m_Items
    /// and m_Inventory are declared null and stay null until assigned.
    /// </summary>
    private CClientHandleMessage m_ClientHandle;

    private CNetWorkGlobal m_NetWorkGlobal;

    private CClientInfo m_ClientInfoData;

    private CItemCollector m_Items = null;

    private CInventory m_Inventory = null;

    #endregion

    #region 资源更新

    /// <summary>
    /// Has no initializer and is not set by the constructor, so it holds its type's default value
    /// after construction.
    /// </summary>
    private GameVersion m_GameVersion;

    #endregion

    #region 弹出窗口消息

    /// <summary>
    /// Login and logout events accept handlers from any caller. Each delegate type, such as OnLogin
    /// or OnLogout, fixes the parameter list those handlers must have.
    /// </summary>
    public event OnLogin Login;

    public event OnLoginClose LoginClose;

    // 传输回退消息包
    public event OnLogout Logout;

    public event OnLoginSuccess LoginSuccess;

    public event OnShowDailyQuest ShowDailyQuest;

    public event OnAwardLoginGain AwardLoginGain;

    /// <summary>
    /// Both flags default to true for every new Client. As plain public fields, any code can flip
    /// them.
    /// </summary>
    public bool isShowOpenServer = true;
    public bool isShowGrowUp = true;
    #endregion

    #region UI相关

    public event OnUINodeShow UINodeShow;

    public event OnRoleListUpdate RoleListUpdate;

    public event OnPingTimeResp PingTimeResp;

    #endregion

    #region 聊天相关

    /// <summary>
    /// Chat and ChatShow use different delegate types, OnChatString and OnChatWithItem, so a
    /// handler written for one cannot be attached to the other.
    /// </summary>
    public event OnChatString Chat;

    public event OnChatWithItem ChatShow;

    public event OnGMNotification GMNotification;

    /// <summary>
    /// Declared null here, but the constructor always replaces it with a new ArrayList.
    /// </summary>
    private ArrayList chatList = null;

    private string chatGM;
    /// <summary>
    /// Has no initializer and is not set in the constructor, so it keeps its type's default value.
    /// </summary>
    private ChatSpeed chatSpeed;

    #endregion

    #region UI相关

    public event OnOpenUI OpenUI;

    #endregion

    #region Role属性相关

    /// <summary>
    /// Item and bag events each use their own delegate type, so every subscriber must match that
    /// type's signature exactly.
    /// </summary>
    public event OnItemQuantityChanged ItemQuantityChanged;

    public event OnItemChanged ItemChanged;

    public event OnItemSet ItemSet;

    public event OnItemDataChanged ItemDataChanged;

    public event OnEnterResp EnterResp;

    public event OnItemCreated ItemCreated;

    public event OnItemDeleted ItemDeleted;

    public event OnInventoryChange InventoryChange;

    public event OnItemToolTips ItemToolTips;

    public event OnCustomToolTips CustomItemToolTips;

    public event OnLoginAwardToolTips LoginAwardToolTips;

    public event OnShopItemToolTips ShopItemToolTips;

    public event OnBagSizeChanged BagSizeChanged;

    public event OnGemBagSizeChanged GemBagSizeChanged;

    public event OnCrystalBagSizeChanged CrystalBagSizeChanged;

    public event OnStoneEmbed stoneEmbed;

    public event OnRuneBagSizeChanged RuneBagSizeChanged;

    public event OnAngelBagSizeChanged AngelBagSizeChanged;

    public event OnTishiCentreDisplay TishiCentreDisplay;

    public event OnTishiWithTimeDisplay TishiWithTimeDisplay;

    public event OnServerError ServerError;

    public event OnPrettyTishiCentreDisplay PrettyTishiCentreDisplay;

    #endregion

    private net_protocol.S2CTimeDiamond DiamondLotteryQueryResult = null;

    /// <summary>
    /// The alchemy counters have no initializers and the constructor leaves them alone, so both
    /// start at 0 for a new Client.
    /// </summary>
    private int m_MaxAlchemyCountOfDay;
    private int m_CurAlchemyCountOfDay;

    /// <summary>
    /// m_OfflineHangSceneID is public and starts at 0. m_PlayerList and m_NetCityPlayerList are
    /// private and created empty by the constructor.
    /// </summary>
    public int m_OfflineHangSceneID = 0;
    private List<PlayerAttr> m_PlayerList;
    private List<PlayerAttr> m_NetCityPlayerList;
    /// <summary>
    /// m_RoleList is the only list in this group that the constructor does not create. Until it is
    /// assigned, reading Count or looping over it throws NullReferenceException.
    /// </summary>
    private List<net_protocol.PBRoleSummary> m_RoleList;

    /// <summary>
    /// The current role info has no initializer and is not set by the constructor, so it is null
    /// until assigned.
    /// </summary>
    private net_protocol.RoleAttr m_CurrentRoleInfo;


    private List<net_protocol.PBRank> m_CurrentRanks;

    private List<net_protocol.PBStatue> m_CityStatus;

    /// <summary>
    /// A long that starts at 0.
    /// </summary>
    private long m_playerTitle = 0;

    private net_protocol.PlayerBattleAttr mCurPlayerBattleAttr = null;

    /// <summary>
    /// TitleList is created by its field initializer, not by the constructor, so it is already an
    /// empty list when the constructor body runs.
    /// </summary>
    public float TimeGetFashionInfo = 0.0f;
    public List<CTitle> TitleList = new List<CTitle>();

    #region cd组
    /// <summary>
    /// Starts null, and the constructor leaves it so.
    /// </summary>
    private SystemCD2 m_cdGroup = null;


    #endregion

    /// <summary>
    /// treasure, m_BattleMgr, m_CurrentScene, trade20 and m_RechargeMgr all start null.
    /// systemConfig is declared null too, but the constructor replaces it with a new SystemConfig.
    /// </summary>
    private TreasureMarketManager treasure = null;

    private BattleManager m_BattleMgr = null;

    private SceneAttibute m_CurrentScene = null;
    private Trade20Manager trade20 = null;

    public SystemConfig systemConfig = null;

    private RechargeManager m_RechargeMgr = null;

    /// <summary>
    /// A string field with no initializer, so it is null, not empty, until assigned.
    /// </summary>
    private string m_sNextScene;

    #region 具体业务管理
    #region 任务管理器

    /// <summary>
    /// The constructor creates m_QuestMgr, m_ChallengMgr, m_VipMgr and m_CryStalMgr. m_SkillList in
    /// this block is not created and starts null.
    /// </summary>
    private QuestManager m_QuestMgr;

    #endregion

    #region 挑战管理器

    /// <summary>
    /// With no access modifier this field is private, the same as the explicitly private managers
    /// around it.
    /// </summary>
    ChallengeManager m_ChallengMgr;

    #endregion

    #region VIP管理器

    private VipManager m_VipMgr;

    #endregion

    #region 水晶管理器

    private CryStalManager m_CryStalMgr;

    #endregion

    #region 技能管理器

    private SkillList m_SkillList;

    #endregion

    /// <summary>
    /// m_PVP is built by the constructor. m_RoomSceneControl is not, so it starts null.
    /// </summary>
    private PVP m_PVP;

    private RoomSceneController m_RoomSceneControl;

    #region 好友管理器
    /// <summary>
    /// Written "= null", then overwritten in the constructor, so after construction it holds a new
    /// HeroFriendManager. The dragon and exchange managers below follow the same pattern.
    /// </summary>
    HeroFriendManager m_FriendManager = null;

    #endregion

    #region 龙族管理器
    HeroDragonManager m_DragonManager = null;

    #endregion
    #region 资源交换管理器
    HeroExchangeManager m_ExchangeManager = null;
    #endregion
    #endregion

    /// <summary>
    /// From here on, manager fields such as m_Achi, m_AngelMgr, m_GemStoneMgr, m_RuneMgr,
    /// m_TowerMgr and m_ActivityManager are not touched by the constructor and stay null until
    /// assigned.
    /// </summary>
    private AchiMgr m_Achi;

    private AngelSystemManger m_AngelMgr = null;

    private GemStoneManager m_GemStoneMgr = null;

    private RuneManagerSystem m_RuneMgr = null;

    private TowerManager m_TowerMgr = null;
    private ActivityManager m_ActivityManager = null;

    #region 新手引导

    //新手引导
    private GuideManager m_GuideMgr = null;

    #endregion
    #region 公会系统
    /// <summary>
    /// The gang system and gang city managers both start null and are not created by the
    /// constructor.
    /// </summary>
    private GangSystemManager m_GangSystem = null;

    private GangCityManager m_GangCity = null;

    #endregion

    #region 灵魂之戒系统

    private SoulSystemManager m_SoulManager = null;

    #endregion

    #region 铁血神器系统
    /// <summary>
    /// Declared null, but replaced by a new GhostManager in the constructor.
    /// </summary>
    private GhostManager m_GhostManager = null;

    #endregion

    #region PV强攀系统
    private PvStrideManager m_PvstrideMgr = null;

    #endregion

    #region 跨服城战系统
    private GWBattleManager m_GWBatleMgr = null;

    #endregion

    #region 玩家拥有的需要庆祝的称号
    /// <summary>
    /// Created empty by its initializer. A List&lt;int&gt; can hold the same id more than once,
    /// unlike the HashSet in m_OpenMarketBtn.
    /// </summary>
    private List<int> m_TitleShowId = new List<int>();
    #endregion
    #region 无尽魔宫系统
    private MagicBoxMgr m_MagicBoxMgr = null;

    #endregion

    #region 天下分久必合系统系统
    private GodWeaponManager m_GodWeaponManager = null;

    #endregion

    #region 百花谷系统
    private GoddessManager m_GoddessManager = null;

    #endregion

    #region 通宝阁系统
    private StoreHouseManager m_StroeHouseManager = null;
    #endregion
    #region  pvp强攀排行系统
    private PvPStrideRankManager m_PvPStrideRankManager = null;
    #endregion
    #region 号外
    private GuardianShipManager m_GuardianShipManager = null;

    #endregion
    #region 幻灵押镖
    private ConvoySystem m_ConvoySM = null;

    #endregion
    #region 天赋宝箱
    private RouletteManager m_RouletteManager = null;

    #endregion
    #region 翅膀
    private WingManager m_WingMgr = null;

    #endregion
    #region 皇城之争系统
    /// <summary>
    /// m_GVGMgr, mCastleMgr and the m-prefixed managers that follow have no initializer at all. As
    /// reference-type fields they default to null, exactly like the ones written with "= null".
    /// </summary>
    private GVGSystemManager m_GVGMgr;
    #endregion
    #region 雇佣系统
    private MercenaryManager m_MercenaryMgr = null;

    #endregion
    #region  乱战系统
    private PokerManager m_PokerMgr = null;

    #endregion
    #region 攻城战
    private PveCastleMgr mCastleMgr;

    #endregion

    #region 赏金猎人
    private HeroPveMoreMgr mHeroPveMoreMgr;

    #endregion
    #region 通灵幻境系统
    private SceneThroughManager mSceneThroughManager;

    #endregion
    #region 魔法之书系统
    private UniqueSkillManager mUniqueSkillManager;

    #endregion
    #region 战斗力Punish
    private PerformanceManager mPerformanceManager;

    #endregion
    #region 登仙会
    private LadderManager mLadderManager;

    #endregion
    #region 世界BOSS
    private FieldBossMgr mFieldBossMgr;

    #endregion
    #region 帮会与帮会战
    private GangGvGMgr mGangGvGMgr;

    #endregion

    #region 押镖系统
    private ConvoyMgr mConvoyMgr;

    #endregion
    #region 魔戒系统
    private MagicRingMgr mMagicRingMgr;

    #endregion

    #region 神之祝福系统
    private FairyManager mFairyManager;

    #endregion

    #region 装备强化星级
    private EquipPartStarManager mEquipPartStarManager;

    #endregion

    #region  大乱斗匹配
    /// <summary>
    /// pvpMgr and pvpSevenMgr have no access modifier, so they are private and null by default.
    /// </summary>
    PVPManager pvpMgr;
    #endregion
    #region 七雄争霸系统
    PVPSevenManager pvpSevenMgr;

    #endregion

    #region 挑戰BOSS系统
    private ChallengeBossMgr challengeBossMgr;
    #endregion

    #region 成就系统
    private AchieveManager mAchieveMgr;

    #endregion

    #region Role_per 属性

    public event OnSkillDataUpdate SkillDataUpdate;


    /// <summary>
    /// The god power events use three separate delegate types, so handlers for update, equip update
    /// and merge are not interchangeable.
    /// </summary>
    public event OnGodPowerUpdate GodPowerUpdate;

    public event OnGodPowerEquipUpdate GodPowerEquipUpdate;

    public event OnGodPowerMerge GodPowerMerge;


    public event OnStaminaUpdate StaminaUpdate;

    public event OnVIPLevelUpdate VIPLevelUpdate;

    /// <summary>
    /// Public flag that starts false.
    /// </summary>
    public bool IsPvsOpen = false;

    #endregion

    #region 任务相关

    public event OnQuestAcceptable QuestAcceptable;


    /// <summary>
    /// Subscribers must use the event name exactly as declared, QuestFinishbale, even though its
    /// delegate type is OnQuestFinishable.
    /// </summary>
    public event OnQuestFinishable QuestFinishbale;


    public event OnConditionUpdate ConditionUpdate;


    public event OnQuestAccepted QuestAccepted;


    public event OnQuestFinished QuestFinished;

    #endregion

    #region 日常任务相关

    public event OnDailyQuestFinished DailyQuestFinished;


    public event OnDailyQuestFinishable DailyQuestFinishable;


    public event OnDailyQuestAbandon DailyQuestAbandon;


    public event OnDailyQuestRefresh DailyQuestRefresh;


    public event OnDailyQuestAccepted DailyQuestAccepted;


    public event OnGetDailyQuest GetDailyQuest;

    #endregion

    #region 城内玩家

    public event OnUpdateCityPrestige UpdateCityPrestige;


    public event OnUpdateCityLevel UpdateCityLevel;


    public event OnUpdateCityVip UpdateCityVip;


    public event OnUpdateCityTitle UpdateCityTitle;


    public event OnUpdateCityHpBar UpdateCityHpBar;


    public event OnUpdateBattleName UpdateBattleName;

    public event OnUpdateCityRank UpdateCityRank;


    public event OnUpdateCityRankStatus UpdateCityRankStatus;

    #endregion

    #region 跑马灯 特殊通知

    public event OnTipsCentreEnd TipsCentreEnd;


    public event OnTipsCentreStart TipsCentreStart;

    #endregion

    #region 提示系统

    public event OnGuideUpdate GuideUpdate;

    #endregion


    #region 服务器同步属性

    public event OnExpLevelChanged ExpLevelChanged;


    public event OnGodPowerChanged GodPowerChanged;


    public event OnMoneyChanged MoneyChanged;


    public event OnDiamondChanged DiamondChanged;


    public event OnHonorChanged HonorChanged;


    public event OnMedalChanged MedalChanged;


    public event OnBattleAttrChanged BattleAttrChanged;


    public event OnAchiChanged AchiChanged;


    public event OnTreasureListGot TreasureListGot;

    #endregion

    #region 城内状态切换相关,不推荐使用，推荐使用客户端事件机制

    /// <summary>
    /// The events in this block have the same rules as the others: += and -= from outside,
    /// invocation only from inside Client.
    /// </summary>
    public event OnEnterHall EnterHall;

    public event OnLeaveHall LeaveHall;

    public event OnEnterPVP EnterPVP;

    public event OnEnterPVPAsync EnterPVPAsync;

    public event OnEnterPVPUIScene EnterPVPUIScene;

    public event OnDoCityEnterNotify CityEnterNotify;


    //退出城镇
    public event OnDoCityQuit CityQuit;


    public event OnDoCityEquip CityEquip;

    public event OnOpenTextTips OpenTextTips;

    public event OnOpenQuestionTips OpenQuestionTips;

    public event OnOpenDiamondToMoney OpenDiamondToMoney;

    public event OnOpenExchangeUI OpenExchangeUI;

    public event OnPayment Payment;
    #endregion




    #region 城内显示隐藏

    public event OnDoCityHideNetPlayer CityHideNetPlayer;

    #endregion


    #region 炼金术

    public event OnAlchemy Alchemy;

    public event OnGetRandomName GetRandomName;

    public event OnGetSlotMachineState GetSlotMachineState;

    public event OnAddEmotion AddEmotion;

    #endregion







    #region 挂机相关

    public event OnHangBegin HangBegin;

    public event OnHangCancel HangCancel;


    public event OnHangAction HangAction;

    public event OnHangAccelerate HangAccelerate;

    public event OnHangOfflineAction HangOfflineAction;


    public event OnOfflineExp OfflineExp;

    #endregion

    /// <summary>
    /// m_DayCountList holds PBDayCount entries, while mDataCountList and m_HeroDayCountList hold
    /// PBCount. The constructor creates all three empty, and since they are public fields, any
    /// caller can replace a whole list.
    /// </summary>
    public List<PBDayCount> m_DayCountList;
    public List<PBCount> mDataCountList;
    public List<PBCount> m_HeroDayCountList;


    public event OnDayCountUpdate DayCountUpdate;

    public event OnDayCountReset DayCountReset;

    public event OnDataCountUpdate DataCountUpdate;

    public event OnSlotMachineStart SlotMachineStart;

    public event OnSlotMachineNewAward SlotMachineNewAward;

    public event OnSlotMachineNewOper SlotMachineNewOper;

    #region 宝石升级，镶嵌、装备卸下

    public event OnSelectGemEquip SelectGemEquip;

    public event OnGemMerge GemMerge;

    public event OnGemMakeSlot GemMakeSlot;

    public event OnGemEmbed GemEmbed;

    public event OnGemUnLoad GemUnLoad;

    public event OnCrystalEmbed CrystalEmbed;

    #endregion

    #region 符文升级，镶嵌、装备卸下

    public event OnUpdateRuneStone UpdateRuneStone;

    public event OnUpdateRuneOpenSize UpdateRuneOpenSize;

    public event OnRuneUpdate RuneUpdate;

    public event OnRuneXiLian RuneXiLian;

    public event OnRuneHeritage RuneHeritage;

    #endregion

    #region 背包自动置灰类操作委托

    public event OnBtnEnable BtnEnable;

    public event OnBuyItemSuccess BuyItemSuccess;

    public event OnTipsBtnBuySuccess TipsBtnBuySuccess;

    #endregion


    public event OnAwardVipGain AwardVipGain;

    #region 技能相关

    public event OnSkillUnload SkillUnload;

    #endregion

    #region 面板相关

    public event OnSetFriendList SetFriendList;

    public event OnSetPlayerBasicInfo SetPlayerBasicInfo;

    public event OnRefreshFriendData RefreshFriendData;

    public event OnSetFriendDetial SetFriendDetial;

    public event OnShowFriendDetial ShowFriendDetial;

    //玩家好友面板相关结束
    #endregion

    #region 帮会相关

    public event OnFriendBroadCast FriendBroadCast;


    public event OnGangShopDataGet GangShopDataGet;

    public event OnGangShopCharge GangShopCharge;

    public event OnGetPvaiRank GetPvaiRank;

    public event OnGetWorldWarScoreRank GetWorldWarScoreRank;

    /// <summary>
    /// Created empty by the constructor, so reading its Count before any data arrives gives 0
    /// instead of throwing.
    /// </summary>
    private List<PBGangShopItem> m_GangShopItemList;

    #endregion

    #region 天界战令
    public event OnDailyAwardDraw DailyAwardDraw;
    #endregion


    /// <summary>
    /// Qualifying the delegate type with Client. names the same nested type that the unqualified
    /// name would resolve to inside this class.
    /// </summary>
    public event Client.OnActivityChangeState ActivityChangeState;


    public event OnActivityStart ActivityStart;

    public event OnActivityEnd ActivityEnd;

    public event OnGangRejectJoin GangRejectJoin;

    public event OnAwardFranchiseGain AwardFranchiseGain;

    public event OnBuySceneCount BuySceneCount;

    public event OnCloseFriendMenu CloseFriendMenu;

    /// <summary>
    /// 被踢下线
    /// </summary>
    public event OnLoginInOtherPlace LoginInOtherPlace;

    public event OnVersionChange VersionChange;

    #region 多人同屏

    public event OnRoomPingNotify RoomPingNotify;

    #endregion

    #region 绑定逻辑
    public event OnBindSuccess BindSuccess;
    #endregion

    public event OnSetHp SetHp;

    #region 船类
    public event OnMoveBoat MoveBoat;
    #endregion

    #region 装备编辑器
    public event OnHardening Hardening;

    public event OnEnchantPower EnchantPower;
    #endregion


    #region PVE竞技场排行榜

    public event OnPveRankList PveRankList;

    public event OnBattleStarAward BattleStarAward;
    #endregion

    #region 仓库
    public event OnEnterStoreHouse EnterStoreHouse;
    #endregion

    #region 礼包相关
    public event OnChangePwdSuccess ChangePwdSuccess;
    #endregion

    #region 连接服务器
    public event OnConnectServerOk ConnectServerOk;
    #endregion

    #region 战役奖励
    public event OnSerialCodeGain SerialCodeGain;
    #endregion

    #region 补偿
    public event OnCompensationGain CompensationGain;

    public event OnCompensationQuery CompensationQuery;
    #endregion

    #region 充值领奖
    public event OnChargeAwardGain ChargeAwardGain;

    public event OnServerAwardGain ServerAwardGain;
    #endregion

    #region 查询奖励
    public event OnChargeAwardQuery ChargeAwardQuery;

    public event OnServerAwardQuery ServerAwardQuery;
    #endregion

    #region 要求网络数据
    public event OnPveRankState PveRankState;

    #endregion

    #region 银行余额
    public event OnBankBalance BankBalance;

    public event OnBankDraw BankDraw;

    public event OnAccountLogin AccountLogin;

    public event OnTotalCharge TotalCharge;

    public event OnTigerStopRoll TigerStopRoll;

    public event OnGetAuthurMapLog GetAuthurMapLog;

    public event OnGetAuthurMapSumLog GetAuthurMapSumLog;
    #endregion

    #region 攻城战
    public event OnGangBattleEnter GangBattleEnter;

    public event OnGangBattleEnterNotify GangBattleEnterNotify;

    public event OnGangBattleQuitNotify GangBattleQuitNotify;

    public event OnGangBattleState GangBattleState;

    public event OnGangBattlePvpEnd GangBattlePvpEnd;

    public event OnGangBattlePlayerList GangBattlePlayerList;

    public event OnGangBattleKillOffPlayer GangBattleKillOffPlayer;

    public event OnGangBattleFight GangBattleFight;

    public event OnGangBattleFightCountDown GangBattleFightCountDown;

    public event OnGangBattleAward GangBattleAward;




    #endregion

    #region VipSingle
    public event OnVipSingleStart VipSingleStart;
    #endregion

    public event OnTigerLog TigerLog;
    #region 自动传送
    public event OnAutoRideStart AutoRideStart;

    public event OnAutoRideEnd AutoRideEnd;
    

    public event OnAutoBtnOpen AutoBtnOpen;
    #endregion

    #region ShopUI
    public event OnOpenShop OpenShop;

    #endregion

    #region 充值
    public event OnChargeOrder ChargeOrder;


    public event OnGangTerritoryEnter GangTerritoryEnter;


    public event OnGangTerritoryChange GangTerritoryChange;


    public event OnGangTerritoryGetAward GangTerritoryGetAward;


    public event OnGangBattleBid GangBattleBid;


    public event OnGangBattleSupport GangBattleSupport;


    public event OnGetGangSupportAward GetGangSupportAward;
    #endregion
    #region 铁血神器
    public event OnEquipGhost EquipGhost;

    public event OnSelectedGhost SelectedGhost;

    public event OnGhostMerge GhostMerge;

    public event OnSelectFinish SelectFinish;

    public event OnGhostFastTameStop GhostFastTameStop;

    #endregion

    #region 强运系统
    /// <summary>
    /// Private instance string that is neither const nor readonly, so it can be reassigned. Any
    /// code that uses it as a key gets whatever value it holds at that moment.
    /// </summary>
    private string AUTO_RESOLVE_KEY = "auto_resolve";

    #endregion

    #region 试炼场

    public event OnSoulGetContract SoulGetContract;
    public event OnSoulRefreshContract SoulRefreshContract;

    public event OnSoulRefresh SoulRefresh;

    public event OnSoulSelect SoulSelect;

    public event OnSoulDelete SoulDelete;

    public event OnSoulChallenge SoulChallenge;

    public event OnSoulDirectGet SoulDirectGet;

    public event OnSoulChallengeWin SoulChallengeWin;


    public event OnGhostAccretaAward GhostAccretaAward;
    public event OnGhostOperateSuccess GhostOperateSuccess;
    #endregion




    public event OnLimitMarketOpen LimitMarketOpen;

    public event OnSetLimitmarketData SetLimitmarketData;

    public event OnLimitMarketBuy LimitMarketBuy;


    public event OnOpenMarketBtn OpenMarketBtn;


    public event OnHideMarketBtn HideMarketBtn;


    public event OnOpenLotteryMarket OpenLotteryMarket;


    public event OnBuyLotteryMarket BuyLotteryMarket;

    /// <summary>
    /// Declared null, but replaced by an empty HashSet&lt;int&gt; in the constructor.
    /// </summary>
    public HashSet<int> m_OpenMarketBtn = null;

    #region 挑战赛

    public event OnGetServerTimeStamp GetServerTimeStamp;

    public event OnTLShow TLShow;

    public event OnTLOpen TLOpen;

    public event OnTLAwardShow TLAwardShow;

    public event OnTLAwardGet TLAwardGet;

    public event OnFinishedChalleneg FinishedChallenge;

    public event OnEquipSoul EquipSoul;

    public event OnSoulDisplay SoulDisplay;

    public event OnTLReSet TLReSet;

    public event OnTLSell TLSell;
    #endregion

    #region 活动奖励
    public event OnFestivalShow FestivalShow;

    public event OnFestivalItem FestivalItem;

    public event OnFestivalReward FestivalReward;
    #endregion


    public event OnTameUpStar TameUpStar;

    #region 宝石共鸣

    public event OnGemResonance GemResonance;

    #endregion

    public event OnUpdateOccupation UpdateOccupation;

    #region 无尽宝箱
    public event OnMagicItemDrag MagicItemDrag;


    public event OnMagicBoxOpen MagicBoxOpen;

    public event OnMagicBoxAdd MagicBoxAdd;

    public event OnMagicBoxCompose MagicBoxCompose;

    #endregion


    #region 天下分久必合

    public event OnRefreshWeaponUI RefreshWeaponUI;

    public event OnGodWeaponEnterScene GodWeaponEnterScene;


    public event OnGodWeaponHang GodWeaponHang;

    public event OnCloseGodSoulDetail CloseGodSoulDetail;

    #endregion

    #region 天界战令
    public event OnEarlyActivityList EarlyActivityList;

    public event OnEarlyActivityDraw EarlyActivityDraw;

    public event OnEarlyActivityDisplay EarlyActivityDisplay;


    /// <summary>
    /// Private flag that starts true for each new Client.
    /// </summary>
    private bool isFirstShowBigGiftInfo = true;
    /// <summary>
    /// Uses the same delegate type as EarlyActivityDisplay, so one handler method can be attached
    /// to either event.
    /// </summary>
    public event OnEarlyActivityDisplay GiftInfoContentReceive;

    public event OnOpenGiftInfo OpenGiftInfo;
    #endregion

    #region PV强攀系统

    public event OnEnterPvStrideNoBattle EnterPvStrideNoBattle;
    public event OnEnterPvStrideIntegral EnterPvStrideIntegral;

    public event OnEnterPvStrideRankBattle EnterPvStrideRankBattle;

    public event OnQuitPvStride QuitPvStride;

    public event OnPvStrideStateChange PvStrideStateChange;


    /// <summary>
    /// Public int that starts at 0.
    /// </summary>
    public int m_PveRankState = 0;
    #endregion

    #region PVS 竞技场系统

    public event OnEnterPvsIntergralRoom EnterPvsIntergralRoom;
    public event OnQuitPvsIntergralRoom QuitPvsIntergralRoom;
    public event OnEnterPvsRankRoom EnterPvsRankRoom;
    public event OnQuitPvsRankRoom QuitPvsRankRoom;
    public event OnPvsRankOrderChange PvsRankOrderChange;

    public event OnRefreshNoBattleUI RefreshNoBattleUI;

    #endregion

    #region PV强攀祖传
    public event OnHeritageGhost HeritageGhost;
    #endregion






    public event OnGhostHeritageSuccess GhostHeritageSuccess;

    public event OnPvSRankList PvSRankList;

    public event OnPvSRankConfig PvSRankConfig;


    public int m_OpenExtBtnCount = 0;//用于判断强运和祖传 两个按钮打开是谁谁先出发下一步打开那个按钮


    public event OnConsumeStepInfo ConsumeStepInfo;

    public event OnResonanceLevel ResonanceLevel;

    public event OnChangePointState ChangePointState;
    /// <summary>
    /// isOpenNewFunction starts false and OpenNewSkill starts null. Both are public and can be set
    /// by any caller.
    /// </summary>
    public bool isOpenNewFunction = false;
    public RoleSkillData OpenNewSkill = null;

    public event OnGetAwardSuccess GetAwardSuccess;

    public event OnPlayerEnterPvsRoom PlayerEnterPvsRoom;

    public event OnPlayerLeavePvsRoom PlayerLeavePvsRoom;

    public event OnRefreshPvsScoreRankData RefreshPvsScoreRankData;



    #region BOSS时间
    private ActivityBossManager m_ActivityBossMgr;
    #endregion

    public event OnCheckGangSupportAward CheckGangSupportAward;

    /// <summary>
    /// Public flag that starts false.
    /// </summary>
    public bool IsOpenGwBattleMap = false;




    public event OnObtainConvoyAwardSuccess ObtainConvoyAwardSuccess;

    public event OnRefreshConvoyPlayer RefreshConvoyPlayer;
    public event OnRefreshMySelfConvoy RefreshMySelfConvoy;

    public event OnReplaceFirstPeople ReplaceFirstPeople;

    public event OnControlMovePeople ControlMovePeople;

    public event OnConvoyLogs ConvoyLogs;

    public event OnConvoyWrest ConvoyWrest;

    public event OnConvoyDirectComplete ConvoyDirectComplete;

    #region 翅膀相关
    public event OnPlayerTitleChange PlayerTitleChange;
    public event OnPopGmBtn PopGmBtn;

    public event OnPopGmMailBtn PopGmMailBtn;

    #endregion

    #region 女神祈福



    public event OnGetGoddessPrice GetGoddessPrice;

    public event OnGoddessPraySuccess GoddessPraySuccess;

    public event OnObtainGoddessAwardSuccess ObtainGoddessAwardSuccess;

    public event OnSelectAngelForMerge SelectAngelForMerge;


    /// <summary>
    /// Public flag that starts true.
    /// </summary>
    public bool isUsedDefaultQuiteGame = true;
    #endregion
    public event OnCityChangeWing CityChangeWing;



    public event OnCityStatueUpdate CityStatueUpdate;


    public event OnGoddessGetAwardSuccess GoddessGetAwardSuccess;



    public event OnPlayFight PlayFight;

    #region 夺宝积分系统
    public event OnBeginRoulette BeginRoulette;
    public event OnShowRouletteItem ShowRouletteItem;
    public event OnUpdateRouletteScore UpdateRouletteScore;
    public event OnRouletteAwardMessage RouletteAwardMessage;
    public event OnGetRouletteLog GetRouletteLog;
    public event OnGetRouletteAward GetRouletteAward;
    public event OnRouletteResult RouletteResult;
    public event OnShowRouletteAward ShowRouletteAward;

    #endregion
    #region 七雄争霸排行榜
    public event OnGetGangCityTimeCountDown GetGangCityTimeCountDown;
    #endregion

    #region 外网挂最终解决方法
    public event OnCheatCheck CheatCheck;

    public event OnCheatCatch CheatCatch;
    #endregion

    #region 装备精炼
    public event OnEnchantRefineBatchEnd EnchantRefineBatchEnd;
    public event OnEquipMasterShow EquipMasterShow;
    public event OnEquipMasterLevelUp EquipMasterLevelUp;
    public event OnEquipMasterResonanceLevel EquipMasterResonanceLevel;
    public event OnEquipResolveResult EquipResolveResult;
    public event OnItemComposeResult ItemComposeResult;
    public event OnEquipUpStarResult EquipUpStarResult;
    public event OnEquipWashResult EquipWashResult;
    public event OnEquipWashOperationResult EquipWashOperationResult;
    public event OnInitMasterUI InitMasterUI;
    public event OnOpenMasterTips OpenMasterTips;
    public event OnSelectSkillClass SelectSkillClass;
    public event OnSelectSkill SelectSkill;
    public event OnSkillUpdate SkillUpdate;
    public event OnPutUpStarEquip PutUpStarEquip;
    public event OnRefreshSkillPoint RefreshSkillPoint;
    public event OnPutWashItem PutWashItem;
    public event OnPutResolveEquip PutResolveEquip;
    public event OnPutCombineItem PutCombineItem;
    public event OnPutOrangeCombineMaterial PutOrangeCombineMaterial;
    public event OnPutOrangeFormula PutOrangeFormula;
    public event OnPutOrangeCombineItem PutOrangeCombineItem;
    public event OnOrangeCombine OrangeCombine;
    public event OnRefreshMercenary RefreshMercenary;
    public event OnChangeMasterItem ChangeMasterItem;
    public event OnChangeResonanceItem ChangeResonanceItem;
    public event OnCancleWashEquip CancleWashEquip;
    public event OnCancleUpStarEquip CancleUpStarEquip;
    public event OnCancleResolveEquip CancleResolveEquip;
    public event OnRefreshMercenaryCheerUI RefreshMercenaryCheerUI;
    public event OnRefreshMercenaryList RefreshMercenaryList;
    #endregion
    /// <summary>
    /// Static queue shared by every Client. Dequeue or Peek on an empty queue throws
    /// InvalidOperationException, so Count must be checked first.
    /// </summary>
    public static Queue<string> GmMailMsgQueue = new Queue<string>();

    public ServerlistAnalyse ServerlistResult = null;

    /// <summary>
    /// LoginState starts at LOGIN_NONE, and CurrentLoginIndex at 0.
    /// </summary>
    public EClientLoginState LoginState = EClientLoginState.LOGIN_NONE;

    public int CurrentLoginIndex = 0;

    /// <summary>
    /// Starts true for each new instance.
    /// </summary>
    public bool IsFirstEnterGame = true;

    private BundleManager m_BundleManager;

    private ClientSecurityManager m_SecurityMgr;

    public string giftInfo = string.Empty;

    private int m_LoginDaysCount;

    public bool HasSendRequestAfterEnterData;

    public string updateInfo = string.Empty;

    public List<string> ArenaInfoList = new List<string>();

    public bool ShowupdateInfoStart;

    /// <summary>
    /// Reading a missing key through the indexer throws KeyNotFoundException, and Add with an
    /// existing key throws ArgumentException. TryGetValue and indexer assignment avoid both.
    /// </summary>
    public Dictionary<int, int> OrangeLuckMap = new Dictionary<int, int>();

    public bool bShowPopGmBtn;

    public bool bMoonCardState;

    public int enchantProcess;

    /// <summary>
    /// The three PVE session values are longs with no initializer, so each starts at 0.
    /// </summary>
    public long PveRoomIndex;

    public long PveSessionID;

    public long PveLocalSessionID;

    public bool IsDoOpenUIAfterItemSet;

    public bool IsBattleFailedJustNow;

    public ENUM_OPENPVP_TYPE openPvpType;

    public E_ACTIVITY_FB_TYPE CurrActivityFbTp;

    /// <summary>
    /// The two state enums have no initializer, so both start at the enum's zero value.
    /// </summary>
    private EClientState m_CurrentState;

    private EClientState m_LastState;

    public long CurFlowerPresentRole;

    public string CurFlowerPresentName;

    public bool bPlayFlowerEffect;

    public long m_renameItemID;



    /// <summary>
    /// mLastPingTime starts at 0, mTimeCount at 0f, mStartCount at true, and the public
    /// mPingTimgCount at 0f.
    /// </summary>
    private int mLastPingTime;

    private float mTimeCount = 0.0f;
    private bool mStartCount = true;
    public float mPingTimgCount = 0.0f;

    /// <summary>
    /// Static flag that starts false and is shared across instances.
    /// </summary>
    public static bool IsDownLoadResourceInBack = false;

    public int countTime = 0;

    public int enchantPower = 0;//点装总分

    /// <summary>
    /// An instance field, despite the prefix, and not readonly. It starts at 180 and can be changed
    /// at runtime.
    /// </summary>
    private int sTimeOut = 180;

    #region CharaterMimoAttribute
    private bool bCanAddEquipHit = true;//用来确定是否可增加装备装备

    /// <summary>
    /// Created empty by its initializer.
    /// </summary>
    private List<CItem> mEquipHintList = new List<CItem>();

    /// <summary>
    /// A readonly instance field fixed at 6. It can only be assigned by its initializer or a
    /// constructor.
    /// </summary>
    readonly int MaxCacheEquip = 6;

    public long m_NotifyOffLineExp = 0;

    #endregion

    public bool IsNextAlchemyMustBomb = false;

    private bool isLevelUp = false;



    #region 点击其他界面消失

    /// <summary>
    /// Plain public delegate fields, not events. Any code can invoke them, and assigning one with =
    /// replaces every handler already attached, while += still combines handlers. A null field
    /// means no handler is attached.
    /// </summary>
    public OnCityPressEscapeHandler CityPressEscapeHandler;

    public OnMainControllerEscapeHandler MainControllerEscapeHandler;

    #endregion

    #region 登陆完毕

    /// <summary>
    /// The login-completion delegates are ordinary public fields too, so the null check and the
    /// replace-on-assign rule apply to them as well.
    /// </summary>
    public OnLoginFinish LoginFinish;

    public OnIsLoginFinish IsLoginFinish;

    public OnQueryInvitedFriendNumFinish QueryInvitedFriendNumFinish;

    #endregion

    #region 客户端状态

    /// <summary>
    /// The client-state delegates in this block are also plain fields, not events. Any caller can
    /// invoke them directly or overwrite them with =.
    /// </summary>
    public OnEquipRefactor EquipRefactorEve;

    public bool IsD2MOpen;

    public OnStartSendAuth StartSendAuth;

    public OnQuestChange QuestChange;

    public OnGetAccumulativePay GetAccumulativePay;

    public OnChargeInfoRefresh ChargeInfoRefresh;

    public OnPutChangeGem PutChangeGemEve;

    public OnPutDistillGem PutDistillGem;

    public OnFastSceneThroughResult FastSceneThroughResult;

    public OnSceneThroughGetRank SceneThroughGetRank;

    public OnSceneThroughGetAward SceneThroughGetAward;

    public OnSceneThroughBuyTime SceneThroughBuyTime;

    public OnSceneThroughReset SceneThroughReset;


    public OnTransferActive TransferActive;


    public OnTransferAction TransferAction;


    public OnTransferInfo TransferInfo;

    #endregion
    /// <summary>
    /// m_AwardGuideRequest starts false for each new Client.
    /// </summary>
    private bool m_AwardGuideRequest = false;

    /// <summary>
    /// A null key throws ArgumentNullException on Add or lookup. The default comparer matches
    /// string keys case-sensitively.
    /// </summary>
    private Dictionary<string, AwardCell> m_AwardGuideDic = new Dictionary<string, AwardCell>();

    /// <summary>
    /// Static flag that starts false and is shared by every Client.
    /// </summary>
    public static bool NeedUpdateAwardBtnsVisibility = false;

    /// <summary>
    /// Starts null. Once an array is stored here its length is fixed, and indexing past it throws
    /// IndexOutOfRangeException.
    /// </summary>
    bool[] m_AwardBtnsVisiableStatus = null;
}
