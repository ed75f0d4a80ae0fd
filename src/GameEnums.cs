/// <summary>
/// Declares integer-backed enumerations in which every member has an explicit value, so each name
/// stays bound to its number whatever the declaration order. Several sets share member names or
/// value ranges, such as the money, help, layout and NPC/shop sets. A cast between two of them
/// keeps the number, not the name. Many have no member equal to 0 or list members out of numeric
/// order. Because default(T) is always 0 and Enum.GetValues sorts by unsigned value, neither gives
/// the first declared member in those enums.
/// </summary>
public enum EDiamondTypes
{
    /// <summary>
    /// Neither member is 0, so an unset EDiamondTypes field holds a value with no name.
    /// </summary>
    E_DIAMOND_BLUE = 4,
    E_DIAMOND_RED = 5,
}

public enum EEffectType
{
    /// <summary>
    /// Each P_ member below equals its base member plus 1000, e.g. P_LIFE 1100 = LIFE 100 + 1000.
    /// CRT, CRT_DAM, TENACITY, the BROKEN_ and WARD pairs, SUCK_HP and TICK_HP_PRE have no P_
    /// counterpart, so subtracting 1000 maps back only for the listed P_ members.
    /// </summary>
    STAMINA = 10,
    STRENGTH = 20,
    INTELLIGENCE = 30,
    ARMOR = 40,
    PHYSICS_ATTACK = 50,
    PHYSICS_DEFENCE = 60,
    MAGIC_ATTACK = 70,
    MAGIC_DEFENCE = 80,
    LIFE = 100,
    /// <summary>
    /// Paired members differ by one, as CRT 130 and CRT_DAM 131, and likewise the BROKEN_ and WARD
    /// pairs; the four elemental damages step by 10 from 210 and the defences by 10 from 310.
    /// </summary>
    CRT = 130,
    CRT_DAM = 131,
    TENACITY = 140,
    BROKEN_ARMOUR = 150,
    BROKEN_DAM = 151,
    WARD = 160,
    WARD_DAM = 161,
    FIRE_DAM = 210,
    ICE_DAM = 220,
    LIGHT_DAM = 230,
    DARK_DAM = 240,
    FIRE_DEF = 310,
    ICE_DEF = 320,
    LIGHT_DEF = 330,
    DARK_DEF = 340,
    ELE_DEF = 350,
    /// <summary>
    /// KICK_HP through DEF_DAM run 401 to 406 without gaps, while their P_ forms skip 1402 and
    /// 1404.
    /// </summary>
    KICK_HP = 401,
    SUCK_HP = 402,
    TICK_HP = 403,
    TICK_HP_PRE = 404,
    DEF_HP = 405,
    DEF_DAM = 406,
    P_STAMINA = 1010,
    P_STRENGTH = 1020,
    P_INTELLIGENCE = 1030,
    P_ARMOR = 1040,
    P_PHYSICS_ATTACK = 1050,
    P_PHYSICS_DEFENCE = 1060,
    P_MAGIC_ATTACK = 1070,
    P_MAGIC_DEFENCE = 1080,
    P_LIFE = 1100,
    P_FIRE_DAM = 1210,
    P_ICE_DAM = 1220,
    P_LIGHT_DAM = 1230,
    P_DARK_DAM = 1240,
    P_FIRE_DEF = 1310,
    P_ICE_DEF = 1320,
    P_LIGHT_DEF = 1330,
    P_DARK_DEF = 1340,
    P_ELE_DEF = 1350,
    P_KICK_HP = 1401,
    P_TICK_HP = 1403,
    P_DEF_HP = 1405,
    P_DEF_DAM = 1406,
}

public enum EGM_QuestType
{
    QuestDefault = 0,
    QuestOne = 1,
    QuestTwo = 2,
    QuestThree = 3,
    QuestFour = 4,
    QuestFive = 5,
}

public enum EGroupPos
{
    /// <summary>
    /// E_Stop is 4, equal to the count of the four positions 0 to 3 before it.
    /// </summary>
    E_First = 0,
    E_Second = 1,
    E_Third = 2,
    E_Forth = 3,
    E_Stop = 4,
}

public enum EItemCostType
{
    /// <summary>
    /// Shares values 0 to 3 with EItemCostTypes, but the names at 1 and 2 differ (E_ICT_IB vs
    /// E_ICT_DIAMOND, E_ICT_CREDIT vs E_ICT_PRESTIGE), and only EItemCostTypes has 4.
    /// </summary>
    E_ICT_COIN = 0,
    E_ICT_IB = 1,
    E_ICT_CREDIT = 2,
    E_ICT_HONOUR = 3,
}

public enum EItemCostTypes
{
    E_ICT_GLOD = 0,
    E_ICT_DIAMOND = 1,
    E_ICT_PRESTIGE = 2,
    E_ICT_HONOR = 3,
    E_ICT_CONTRIBUTE = 4,
}

public enum EItemDesertInfo
{
    /// <summary>
    /// PERMIT is 0 here and in the two enums below, so an unset field reads as permitted.
    /// </summary>
    E_IDI_PERMIT = 0,
    E_IDI_FORBID = 1,
}

public enum EItemProfession
{
    /// <summary>
    /// Values are distinct powers of two, so OR-ing them never overlaps, e.g. WARRIOR | BOWMAN = 9;
    /// with no [Flags] attribute and no 0 member, ToString on 9 prints the number.
    /// </summary>
    E_IP_WARRIOR = 1,
    E_IP_ROBBER = 2,
    E_IP_RABBI = 4,
    E_IP_BOWMAN = 8,
}

public enum EItemResolvedInfo
{
    E_ISI_PERMIT = 0,
    E_ISI_FORBID = 1,
}

public enum EItemSoldInfo
{
    E_ISI_PERMIT = 0,
    E_ISI_FORBID = 1,
}

public enum EItemUsableFieldBit
{
    /// <summary>
    /// Values run 0 to 2 with no gaps, and 0 is both E_IUF_PVP and default(T).
    /// </summary>
    E_IUF_PVP = 0,
    E_IUF_PVE = 1,
    E_IUF_WOLRD = 2,
}

public enum ELoseOperateType
{
    /// <summary>
    /// NONE is 5 and EXIT is 0, so an unset field reads as EXIT, not NONE.
    /// </summary>
    EXIT = 0,
    RELIVE = 1,
    TO_MARKET = 2,
    TO_ENHANCE_GS = 3,
    ONE_MORE_TIME_AGAIN = 4,
    NONE = 5,
}

public enum ENUM_ACTIVITY
{
    /// <summary>
    /// Values fall in hundreds bands 1xx to 5xx, and integer division by 100 gives the band, e.g.
    /// WORLD_BOSS 206 / 100 = 2; members are not in numeric order, as LADDER 104 follows GANG_PVE
    /// 402.
    /// </summary>
    ENUM_ACTIVITY_NONE = 0,
    ENUM_ACTIVITY_PVP = 101,
    ENUM_ACTIVITY_PRACTICE = 102,
    ENUM_ACTIVITY_JTZ = 103,
    ENUM_ACTIVITY_PVE = 201,
    ENUM_ACTIVITY_SLZT = 202,
    ENUM_ACTIVITY_EXPFB = 203,
    ENUM_ACTIVITY_MONEYFB = 204,
    ENUM_ACTIVITY_SCENE_THROUGH = 205,
    ENUM_ACTIVITY_WORLD_BOSS = 206,
    ENUM_ACTIVITY_PUSH_TOWER = 207,
    ENUM_ACTIVITY_HAPPYTRIGER = 301,
    ENUM_ACTIVITY_GWGC = 302,
    ENUM_ACTIVITY_BJSH = 303,
    ENUM_ACTIVITY_YSWBZ = 304,
    ENUM_ACTIVITY_CASTLE = 305,
    ENUM_ACTIVITY_DIANTANG = 306,
    ENUM_ACTIVITY_GANG_BOSS = 401,
    ENUM_ACTIVITY_GANG_PVE = 402,
    ENUM_ACTIVITY_LADDER = 104,
    ENUM_ACTIVITY_PVStride = 105,
    ENUM_ACTIVITY_FieldBoss = 501,
    ENUM_ACTIVITY_SEVEN_PVP = 502,
    ENUM_ACTIVITY_GANG_GVG = 503,
    ENUM_ACTIVITY_FAME = 106,
    ENUM_ACTIVITY_LADDER_FB = 107,
    ENUM_ACTIVITY_BALANCE_TOWER = 108,
    ENUM_ACTIVITY_CONVOY = 504,
    ENUM_ACTIVITY_CHALLENGE = 505,
}

public enum ENUM_ANGEL_OPERATE
{
    ENUM_ANGEL_OPEARTE_NONE = 0,
    ENUM_ANGEL_OPEARTE_SELL = 1,
    ENUM_ANGEL_OPEARTE_PICKUP = 2,
}

public enum ENUM_BATTLE_EXIT_TYPE
{
    None = 0,
    ActiveExit = 1,
    FailExit = 2,
    DeadNone = 3,
    GVGExit = 4,
}

public enum ENUM_BATTLE_STATE
{
    /// <summary>
    /// States ascend 0 to 4 in declared order, so numeric comparisons follow the listing.
    /// </summary>
    ENUM_BATTLE_STATE_NONE = 0,
    ENUM_BATTLE_STATE_READY = 1,
    ENUM_BATTLE_STATE_FIGHT_COUNTDOWN = 2,
    ENUM_BATTLE_STATE_START = 3,
    ENUM_BATTLE_STATE_END = 4,
}

public enum ENUM_ENTERGANGBATTLE
{
    /// <summary>
    /// NONE is -1, so default(T) is CITY (0), and Enum.GetValues lists NONE last because it sorts
    /// by unsigned value.
    /// </summary>
    ENUM_ENTERGANGBATTLE_NONE = -1,
    ENUM_ENTERGANGBATTLE_CITY = 0,
    ENUM_ENTERGANGBATTLE_PVP = 1,
}

public enum ENUM_INTERFACETYPE
{
    ENUM_NO_ICON = 0,
    ENUM_ICON = 1,
}

public enum ENUM_MONSTERSTATE
{
    /// <summary>
    /// NONE is again -1, so an unset value is IDLE (0).
    /// </summary>
    ENUM_MONSTERSTATE_NONE = -1,
    ENUM_MONSTERSTATE_IDLE = 0,
    ENUM_MONSTERSTATE_WALK = 1,
}

public enum ENUM_OPENPVP_TYPE
{
    ENUM_OPENPVP_PRACTICE = 0,
    ENUM_OPENPVP_ASYNC = 1,
    ENUM_OPENPVP_ZSDT = 2,
    ENUM_OPENPVP_LADDER = 3,
    ENUM_OPENPVP_SEVEN_PK = 4,
    ENUM_OPENPVP_GANGGVG_PK = 5,
}

public enum ENUM_PLAYER_STATE
{
    /// <summary>
    /// NORAML is 14 though listed first; default(T) is INIT (0), and sorting by value puts NORAML
    /// after BATTLING (4).
    /// </summary>
    ENUM_PLAYER_STATE_NORAML = 14,
    ENUM_PLAYER_STATE_INIT = 0,
    ENUM_PLAYER_STATE_DEAD = 1,
    ENUM_PLAYER_STATE_SOUL = 2,
    ENUM_PLAYER_STATE_NOENEMY = 3,
    ENUM_PLAYER_STATE_BATTLING = 4,
}

public enum ENUM_SEVENPK_STATE
{
    /// <summary>
    /// Starts at 1, so 0 has no name here.
    /// </summary>
    None = 1,
    Ready = 2,
    Leave = 3,
}

public enum ENUM_SHOW_ACTIVITY
{
    ENUM_HIDE_ACTIVITY = 0,
    ENUM_SHOW_ACTIVITY = 1,
}

public enum EWDB_FIELD_TYPE
{
    WFT_NULL = 0,
    /// <summary>
    /// Members are not in ascending order, since 102 to 118 interleave; only WFT_NULL is 0.
    /// </summary>
    WFT_INT = 105,
    WFT_FLOAT = 102,
    WFT_STRING = 115,
    WFT_INDEX = 110,
    WFT_V_INDEX = 118,
    WFT_STRINGTABLE = 116,
    WFT_LONG = 108,
}

public enum E_ACTIVITY_FB_TYPE
{
    E_NONE = 0,
    E_EXP = 1,
    E_MONEY = 2,
    E_FAME = 3,
    E_LADDER = 4,
}

public enum E_DependAssetType
{
    E_Animation = 0,
    E_Equip = 1,
    E_Map = 2,
    E_Particle = 3,
}

public enum E_NPC_AI_STATE
{
    E_NONE = 0,
    E_STAND = 1,
    E_RUN = 2,
}

public enum EnmGem_ToolTip
{
    EnmGem_ToolTip_None = 0,
    EnmGem_ToolTip_ComposeMaterial = 1,
    EnmGem_ToolTip_ComposeGem = 2,
    EnmGem_ToolTip_Common = 3,
}

public enum EnterGameTriggerPostionType
{
    StartGameBtnClick = 0,
    EnterGameBtnClick = 1,
}

public enum EnumConstellationTypes
{
    None = 0,
    Active = 1,
    Up = 2,
}

public enum EnumRune_ToolTip
{
    EnmRune_ToolTip_None = 0,
    EnmRune_ToolTip_Bag = 1,
    EnmRune_ToolTip_Equip = 2,
}

public enum EnumSoulSneakState
{
    None = 0,
    FirstSneak = 1,
    AgainSneak = 2,
}

public enum Enum_XiLianType
{
    Enum_XiLian_None = 0,
    Enum_XiLian_Bag = 1,
    Enum_XiLian_Equip = 2,
}

public enum EquipEnumPos
{
    EquipEnumPos_NONE = 0,
    EquipEnumPos_Equip = 1,
    EquipEnumPos_LAYINTOP = 2,
    EquipEnumPos_LAYINBOTTOM = 3,
}

public enum EquipOperatorType
{
    Upgrade = 1,
    Wash = 2,
    Resolve = 3,
    Orange = 4,
    Refactor = 5,
}

public enum EquipRecommendType
{
    /// <summary>
    /// None is -1, so an unset value is OpenBag (0).
    /// </summary>
    None = -1,
    OpenBag = 0,
    Other = 1,
}

public enum FadeColorMode
{
    E_FCM_Default = 0,
    E_FCM_In = 1,
    E_FCM_Out = 2,
    E_FCM_Pingpong = 3,
}

public enum FileFrom
{
    cache = 1,
    resourse = 2,
    downnew = 3,
}

public enum FlushType
{
    ENUM_FLUSH_AUTO = 1,
    ENUM_FLUSH_MONEY = 2,
}

public enum FriendInviteAwardType
{
    OthersInviteMe = 1,
    IInviteOthers = 2,
}

public enum FunctionEnum
{
    /// <summary>
    /// SkillBook 506 and SkillCanJuan 90 equal ItemFunctionType.IFT_SKILLBOOK and
    /// IFT_SKILLBOOKPART, but SpriteFood 505 matches no ItemFunctionType member, and 0 has no name
    /// here.
    /// </summary>
    Invalid = -1,
    SpriteFood = 505,
    SkillBook = 506,
    SkillCanJuan = 90,
}

public enum GS_Type
{
    merge_sel = 1,
    heritage_sel = 2,
}

public enum GangCityState
{
    /// <summary>
    /// LOCK is -1, so an unset value is BIDDING_OR_SIGNING (0); the other members ascend 0 to 3.
    /// </summary>
    TERRITORY_STATE_LOCK = -1,
    TERRITORY_STATE_BIDDING_OR_SIGNING = 0,
    TERRITORY_STATE_READY_FOR_BATTLE = 1,
    TERRITORY_STATE_BATTLE = 2,
    TERRITORY_STATE_OCCUPIED = 3,
}

public enum GangGvGWaitType
{
    EnterWait = 0,
    DeathWait = 1,
}

public enum GemEquipType
{
    /// <summary>
    /// Values skip 4, and MercCompose is 5.
    /// </summary>
    Role = 1,
    Mercenary = 2,
    Compose = 3,
    MercCompose = 5,
}

public enum GhostOperateType
{
    DefaultState = 0,
    UpStar = 1,
    BreakUp = 2,
}

public enum GiftInfoTypes
{
    BigGiftBag = 1,
    NewServerAward = 2,
    PVPStrideRule = 3,
    WingRule = 4,
}

public enum GiftType
{
    CRASH = 1,
    GIFT = 2,
    Bank = 3,
}

public enum GuideState
{
    /// <summary>
    /// Both members are negative, so 0 and every positive int have no name; a cast from int never
    /// checks range, so such values can still be stored.
    /// </summary>
    GS_SECTION_OVER = -1,
    GS_NO_GUIDE = -2,
}

public enum GuideTrigger
{
    /// <summary>
    /// GT_UnlockHeroScene jumps to 100 after the run 1 to 9.
    /// </summary>
    GT_EnterHall = 1,
    GT_EnterPVE = 2,
    GT_EnterPVPUIScene = 3,
    GT_AcceptQuest = 4,
    GT_FinishQuest = 5,
    GT_PVEFailed = 6,
    GT_LevelUp = 7,
    GT_ObtainBetterItem = 8,
    GT_ObtainCraft = 9,
    GT_UnlockHeroScene = 100,
}

public enum HelpActionType
{
    /// <summary>
    /// Shares names with ItemGainActionType but not values, e.g. DoTips is 3 here and 2 there, so a
    /// plain cast between them changes which name a value carries.
    /// </summary>
    OpenUI = 1,
    LoadLevel = 2,
    DoTips = 3,
    GoBattle = 4,
    GangBattle = 5,
    DailyMission = 6,
    GoNPC = 7,
    BuyForce = 8,
    Unknown = 9,
}

public enum HelpAwardType
{
    /// <summary>
    /// HelpAwardType and HelpType number the same names differently, so a cast keeps the number and
    /// turns HelpType.Gold (1) into HelpAwardType.Star.
    /// </summary>
    Star = 1,
    Honour = 2,
    Gold = 3,
    Diamond = 4,
    Gem = 5,
    Exp = 6,
    SkillBookPiece = 7,
    Force = 8,
    Rune = 9,
    Power = 10,
    Essence = 11,
    SkillBook = 12,
    Unknown = 13,
}

public enum HelpType
{
    Gold = 1,
    Honour = 2,
    Star = 3,
    Force = 4,
    Diamond = 5,
    Upgrade = 6,
    Power = 7,
    Essence = 8,
    Gem = 9,
    SkillBook = 10,
    Unknown = 11,
}

public enum ItemFunctionType
{
    /// <summary>
    /// IFT_PETEQUIP 21 sits one above IFT_EQUIP 20, and 500 to 512 run consecutively except for
    /// 505.
    /// </summary>
    IFT_INVALID = 0,
    IFT_QUEST = 10,
    IFT_EQUIP = 20,
    IFT_PETEQUIP = 21,
    IFT_EQUIPCRAFT = 30,
    IFT_MAP = 40,
    IFT_MEDICINE = 50,
    IFT_RIDEPET = 60,
    IFT_SKILLBOOKPART = 90,
    IFT_DESTINY = 100,
    IFT_ANGLE1 = 200,
    IFT_ANGLE2 = 300,
    IFT_SKILL = 400,
    IFT_GIFT = 500,
    IFT_EXPBOOK = 501,
    IFT_MONEY = 502,
    IFT_HONOR = 503,
    IFT_TATTOO = 504,
    IFT_SKILLBOOK = 506,
    IFT_GEM = 507,
    IFT_TILI = 508,
    IFT_DIAMOND = 509,
    IFT_PRESTIGE = 510,
    IFT_EXP = 511,
    IFT_GODPOWERPART = 512,
    IFT_STONE = 600,
    IFT_VIPCARD = 700,
    IFT_SPRITECARD = 702,
    IFT_GHOST = 800,
    IFT_GODGHOST = 900,
}

public enum ItemGainActionType
{
    OpenUI = 1,
    DoTips = 2,
    GoBattle = 3,
    GangBattle = 4,
    GoNPC = 5,
    BuyForce = 6,
    DailyMission = 7,
    Activity = 8,
    GoBattleUI = 9,
    Unknown = 10,
}

public enum ItemOperCode
{
    /// <summary>
    /// Codes run from 200 to 243 with gaps at 209, 236, 237 and 241.
    /// </summary>
    E_IOC_Desert = 200,
    E_IOC_Equip = 201,
    E_IOC_Sale = 202,
    E_IOC_Open = 203,
    E_IOC_Use = 204,
    E_IOC_UnEquip = 205,
    E_IOC_PowerEquip = 206,
    E_IOC_PowerSell = 207,
    E_IOC_PowerUnLoad = 208,
    E_IOC_GemLayIn = 210,
    E_IOC_GemCompose = 211,
    E_IOC_GemUnLoad = 212,
    E_IOC_EquipLayIn = 213,
    E_IOC_RuneEquipLayIn = 214,
    E_IOC_RuneHeritage = 215,
    E_IOC_RuneXilian_Eqip = 216,
    E_IOC_RuneUnLoad = 217,
    E_IOC_RuneXilian_Bag = 218,
    E_IOC_CANCEL = 219,
    E_IOC_GEMBUY = 220,
    E_IOC_EQUIPBUY = 221,
    E_IOC_CONTRIBUTEBUY = 222,
    E_IOC_SKILLCOMPOSE = 223,
    E_IOC_MapChange = 224,
    E_IOC_LimitMarket = 225,
    E_IOC_SkillShopBuy = 226,
    E_IOC_GodSoulEquip = 227,
    E_IOC_MagicBoxLayin = 228,
    E_IOC_MagicBoxUnload = 229,
    E_IOC_GodSoulUnload = 230,
    E_IOC_RuneShopBuy = 231,
    E_IOC_PVSShopBuy = 232,
    E_IOC_SendPresent = 233,
    E_IOC_StoneEnchant = 234,
    E_IOC_StoneDeCompose = 235,
    E_IOC_FLOWER = 238,
    E_IOC_OrangeCombine = 239,
    E_IOC_GangGvGShopExchange = 240,
    E_IOC_PowerBreak = 242,
    E_IOC_BalanceShop = 243,
}

public enum ItemOperateAbstract
{
    E_ITEM_CANCLE = 0,
    E_ITEM_USE = 1,
    E_ITEM_SELL = 2,
    E_ITEM_BUY = 3,
    E_ITEM_CUSTOM = 4,
    E_ITEM_DISTILL = 5,
}

public enum ItemPaddingState
{
    Shrinking = 0,
    Shrinked = 1,
    Padding = 2,
    Padded = 3,
}

public enum LadderState
{
    None = 0,
    PaiWei = 1,
    JingJie = 2,
}

public enum LayoutStyle
{
    Horizontal = 0,
    Vertical = 1,
}

public enum LayoutType
{
    /// <summary>
    /// Sides are bits (top 1, left 2, bottom 4, right 8), and corners are their sums, e.g. top_left
    /// 3 = 1 | 2 and bottom_right 12 = 4 | 8; center is 0, with no bit set.
    /// </summary>
    Layout_center = 0,
    Layout_top = 1,
    Layout_left = 2,
    Layout_bottom = 4,
    Layout_right = 8,
    Layout_top_left = 3,
    Layout_top_right = 9,
    Layout_bottom_left = 6,
    Layout_bottom_right = 12,
}

public enum LineFlowLayoutAnchor
{
    /// <summary>
    /// Unlike LayoutType these are plain ordinals, so a cast maps Right (3) to
    /// LayoutType.Layout_top_left.
    /// </summary>
    Top = 0,
    Bottom = 1,
    Left = 2,
    Right = 3,
    Center = 4,
}

public enum LineFlowLayoutStyle
{
    Horizontal = 0,
    Vertical = 1,
}

public enum MarketTypes
{
    /// <summary>
    /// Values 0 to 21 are declared out of order, and 2, 3, 7 and 9 to 12 are unnamed.
    /// </summary>
    MARKEY_FIRSH_PAY = 0,
    MARKEY_ACCUMULATIVE_PAY = 4,
    MARKET_BIGGIFT = 5,
    MARKET_LIMIT_TIME = 13,
    MARKET_SPRITE_BLESS = 1,
    VIPNOTIFY = 14,
    TALUO = 8,
    CHARGE_WX_RED_GIFT = 15,
    DOWNLOAD_AWARD = 16,
    GODDESS_AWARD = 6,
    GVG = 17,
    WORLD_BOSS = 18,
    PVSTRIDE = 19,
    ANGLEGOLDFUSE = 20,
    FESTIVAL = 21,
}

public enum MemberState
{
    Default = 0,
    Joining = 1,
    Finghting = 2,
    Death = 3,
}

public enum MoneyCostType
{
    /// <summary>
    /// MoneyCostType and MoneyType both use 1 to 3 in the same order, while UIMoneyType starts at
    /// 0, so a UIMoneyType value plus 1 gives the MoneyType at the same position, e.g. BlueDiamond
    /// 1 + 1 = 2.
    /// </summary>
    Gold = 1,
    BlueDiamond = 2,
    RedDiamond = 3,
}

public enum MoneyType
{
    MONEY_TYPE_COIN = 1,
    MONEY_TYPE_BLUE_DIAMOND = 2,
    MONEY_TYPE_RED_DIAMOND = 3,
}

public enum MutexWeight
{
    /// <summary>
    /// Values rise with declaration order, so weights compare correctly with &lt; and &gt;.
    /// </summary>
    Low = 0,
    Normal = 1,
    High = 2,
    Max = 3,
}

public enum NPCTypes
{
    NT_NONE = 0,
    /// <summary>
    /// NT_Diamond_Man, NT_Equip_Man and NT_Map_Man share values 1 to 3 with ShopTypes.ST_Diamond,
    /// ST_Equip and ST_Map, but NT_Skill_Man is 4, where ShopTypes has ST_Contribute and ST_Skill
    /// is 6.
    /// </summary>
    NT_Diamond_Man = 1,
    NT_Equip_Man = 2,
    NT_Map_Man = 3,
    NT_Skill_Man = 4,
    NT_Statuary = 5,
    NT_MercenaryClub = 6,
    NT_ShowNpc = 7,
}

public enum PAwardType
{
    None = 0,
    /// <summary>
    /// Skips 1, so PVAIAWARD is 2.
    /// </summary>
    PVAIAWARD = 2,
    PVPAWARD = 3,
    PVPSTRIDE = 4,
}

public enum PVPWaitState
{
    None = 0,
    SendDead = 1,
    SendtimeOut = 2,
}

public enum PVP_RoomType
{
    TP_Pvp = 0,
    TP_Pvp_Practice = 1,
    TP_Pvp_Palace = 2,
}

public enum PVS_State
{
    Pvs_NoBattle = 0,
    Pvs_IntegralBattle = 1,
    Pvs_RankBattle = 2,
    Pvs_FinalBattle = 3,
}

public enum PerformanceLevel
{
    /// <summary>
    /// Unknown is -1 and the levels start at 1, so 0 has no name.
    /// </summary>
    Unknown = -1,
    LowLevel = 1,
    MiddleLevel = 2,
    HighLevel = 3,
}

public enum PlayersType
{
    /// <summary>
    /// Bit 1 is set for both enemy members and bit 0 for both mercenary members, e.g.
    /// EnemyMercenary 3 = 2 | 1.
    /// </summary>
    MySelf = 0,
    MyMercenary = 1,
    Enemy = 2,
    EnemyMercenary = 3,
}

public enum PokerJoker
{
    SmallJoker = 53,
    BigJoker = 54,
}

public enum PopUpType
{
    PT_NPC = 1,
    PT_Icon = 2,
    PT_OpenButton = 3,
    PT_GameHallBGIcon = 4,
    PT_PVPMainUI = 5,
    PT_OpenClub = 6,
}

public enum PrivilegeType
{
    Title = 1,
    Skill = 2,
    NameBorder = 3,
    Corner = 4,
    Atrribute = 5,
}

public enum PvPGangOrSevenType
{
    GangGvG = 0,
    SevenPK = 1,
}

public enum PvS_BattOrder
{
    PvS_BattOne = 1,
    PvS_BattTwo = 2,
    PvS_BattThree = 3,
    PvS_BattFour = 4,
    PvS_BattFive = 5,
}

public enum PvS_Type
{
    PvS_PvsOne = 1,
    PvS_PvsTwo = 2,
}

public enum QuestConditionType
{
    /// <summary>
    /// QCT_None is -1 and 0 has no name; members mostly ascend, but QCT_Revenue 190 precedes
    /// QCT_UpdateGhost 180.
    /// </summary>
    QCT_None = -1,
    QCT_EquipUpStar = 20,
    QCT_PassScene = 30,
    QCT_PassSceneCount = 31,
    QCT_AsynPVP = 40,
    QCT_PokerCombine = 50,
    QCT_EquipResolve = 60,
    QCT_EquipWash = 70,
    QCT_PVPAsync = 80,
    QCT_MercenaryUpdragde = 81,
    QCT_PVPOrPVPAsync = 82,
    QCT_RoleSkillUp = 90,
    QCT_MercenarySkillUp = 91,
    QCT_GodPower = 100,
    QCT_Tower = 110,
    QCT_Rune = 120,
    QCT_ConsumeDiamond = 130,
    QCT_FeedFariy = 140,
    QCT_PveMore = 150,
    QCT_CompleteGem = 160,
    QCT_InlayGem = 170,
    QCT_Revenue = 190,
    QCT_UpdateGhost = 180,
    QCT_FightGhost = 200,
    QCT_PassGodGhostScene = 210,
    QCT_MergeGodGhost = 220,
    QCT_Level = 1000,
    QCT_Talk = 2000,
    QCT_KillMonster = 3000,
    QCT_Item = 4000,
    QCT_Time = 5000,
    QCT_Power = 6000,
}

public enum QuestState
{
    /// <summary>
    /// States ascend 1 to 5 in declared order, and 0 has no name.
    /// </summary>
    QS_CanotAccept = 1,
    QS_Acceptable = 2,
    QS_Accepted = 3,
    QS_Finishable = 4,
    QS_Finished = 5,
}

public enum QuestType
{
    /// <summary>
    /// Values skip 4, and QT_Max is 6.
    /// </summary>
    QT_Main = 1,
    QT_Branch = 2,
    QT_Everyday = 3,
    QT_Gang = 5,
    QT_Max = 6,
}

public enum RadioBtnIndex
{
    /// <summary>
    /// Starts at 8, so 0 to 7 have no name.
    /// </summary>
    SceneThrough = 8,
    PushTower = 9,
    Ladder = 10,
}

public enum RouletteAwardStatus
{
    BAS_NotObtain = 0,
    BAS_CanObtain = 1,
    BAS_AlreadyObtain = 2,
}

public enum RouletteGridType
{
    RGT_Normal = 0,
    RGT_DoubleWalk = 1,
    RGT_DoubleAward = 2,
    RGT_MoreScore = 3,
}

public enum SDKPayType
{
    ThirdPartyFixed = 0,
    SDK_PAY_Type_Lk = 1,
    SDK_PAY_Type_Normal = 2,
    SDK_PAY_Type_Mi = 3,
    SDK_PAY_Type_Apple = 4,
}

public enum SDKUpdateMode
{
    DownloadFromServer = 0,
    SDK_Update_Lk = 1,
    SDK_Update_Self = 2,
}

public enum SUI_SelectUIType
{
    SUI_GhostDetailUI = 0,
    SUI_GhostMergeUI = 1,
    SUI_GhostTameUI = 2,
    SUI_GhostAccretaUI = 3,
    SUI_GhostHeritageUI = 4,
    SUI_BreakUI = 5,
}

public enum SceneGuideType
{
    SGT_None = 0,
    SGT_Quest = 1,
    SGT_Mat = 2,
}

public enum SceneOutType
{
    ENUM_NORMAL_OUT = 1,
    ENUM_DEATH_OUT = 2,
}

public enum Sections
{
    FirstAwardSection = 1,
    SecondAwardSection = 2,
    FinalAwardSection = 3,
    PointAwardSection = 4,
}

public enum SelectType
{
    CannotSelect = 0,
    LimitSoul = 1,
    NoneSelect = 2,
    OtherSelect = 3,
    SelfSelect = 4,
}

public enum ShopTypes
{
    /// <summary>
    /// Values 14 and 15 are unnamed, and ST_3V3Shop jumps to 100.
    /// </summary>
    ST_NONE = 0,
    ST_Diamond = 1,
    ST_Equip = 2,
    ST_Map = 3,
    ST_Contribute = 4,
    ST_LimitMarket1 = 5,
    ST_Skill = 6,
    ST_GodWeapon = 7,
    ST_GodWeaponUnload = 8,
    ST_MagicBox = 9,
    St_MagicBoxUnload = 10,
    ST_RUNE = 11,
    ST_PVPStride = 12,
    ST_LimitMarket = 13,
    ST_SoulShop = 16,
    ST_RedFragementShop = 17,
    ST_3V3Shop = 100,
}

public enum ShowPageName
{
    CatalogPage = 0,
    DetailInfoPage = 1,
}

public enum St_PvsNodeType
{
    Pvs_Kuang = 1,
    Pvs_Path = 2,
    Pvs_Flag = 3,
}

public enum St_RankBattTP
{
    Pvs_Rank = 1,
    Pvs_Final = 2,
}

public enum TRIGERENUM
{
    /// <summary>
    /// TRI_NONE is -1, so an unset value is TRI_TRANSFORM (0).
    /// </summary>
    TRI_NONE = -1,
    TRI_TRANSFORM = 0,
    TRI_BATTLE = 1,
}

public enum TitleType
{
    Power = 0,
    Activity = 1,
    Special = 2,
}

public enum UIMoneyType
{
    Gold = 0,
    BlueDiamond = 1,
    RedDiamond = 2,
}

public enum UniqueSkillType
{
    Disallow = 0,
    Free = 1,
    Charge = 2,
    Disable = 3,
}

public enum UpgreadeType
{
    None = 0,
    Success = 1,
    Lost = 2,
}
