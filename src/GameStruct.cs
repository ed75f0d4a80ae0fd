/*
 * Holds shared enums and delegate types for award categories and types, battle modes, button, box
 * and collect states, bundle errors, cheat kinds and task conditions. Enums with explicit values
 * keep their numbers if members are reordered. Enums with implicit values renumber whenever a
 * member is inserted before others.
 */
using System;

public enum AngelType
{
    None,
    BlessEnum,
    FusionEnum
}
/// <summary>
/// Parameterless callback with no result.
/// </summary>
public delegate void AnimationTrigger();
/// <summary>
/// Has no access modifier, so it is internal to this assembly.
/// </summary>
enum AnimationWaitStatus
{
    Default,
    WaitBefore,
    WaitAnimation,
    WaitAfter
}
/// <summary>
/// Numbering starts at 1, so the default value 0 is not a named member.
/// </summary>
public enum AssetBundleDependDataType
{
    Node = 1,       // 节点
    Leaf = 2,       // 叶子(allname中不包含点，不合法类名)
    Reference = 3,  // 被引用的类名
    ReferenceNode = 4, // 被引用的节点
}

/// <summary>
/// Callback that returns a bool.
/// </summary>
public delegate bool AutoAiDelegate();
public enum AwardBtn
{
    FirstPay,
    AccumulativePay,
    BigGift,
    LimitMarket,
    SpriteBless,
    VipNotify,
    ChargeActivity,
    DownloadAward,
    TaLuo,
    Festival,
    GoddessAward,
    GVG,
    WORLD_BOSS,
    PVSTRIDE,
    ANGELGODFUSE,
    /// <summary>
    /// Count equals 15, one past ANGELGODFUSE, and so gives the number of real buttons.
    /// </summary>
    Count,
}
public enum AwardMaxType
{
    Award_Type_None,				//无效年类型
    Award_Type_EveryDay,			//日常奖励
    Award_Type_Crash,				//冲级奖励
    Award_Type_Activity,			//活动奖励
    Award_Type_PayBack,				//回馈奖励
    /// <summary>
    /// Award_Type_Max equals 5 and follows the last real category.
    /// </summary>
    Award_Type_Max
}
public enum AwardMinType
{
    Award_Type_None,				//无效类型
    Award_Type_Login,				//登陆
    Award_Type_Pvx,					//挑战
    Award_Type_Growup,				//成长
    Award_Type_CrashAct,			//冲级
    Award_Type_Vip,					//vip领取
    Award_Type_Gift,				//赠送领取
    Award_Type_NewServer,			//新服活动
    Award_Type_OpenServer,			//开服活动
    Award_Type_FristCrash,			//首次冲级
    Award_Type_GiftCode,			//激活码领取
    Award_Type_MonthCard,			//月卡领取
    Award_Type_AccumulativePay,			//累计充值领取
    Award_Type_Charge,				//充值领取
    Award_Type_Stamina,				//体力领取
    Award_Type_Indiana,				//圣灵
    /// <summary>
    /// Award_Type_Max equals 16, one past Award_Type_Indiana.
    /// </summary>
    Award_Type_Max
}
/// <summary>
/// 奖励的类型
/// </summary>
public enum AwardType
{
    /// <summary>
    /// AT_None is -1, and value 16 has no member.
    /// </summary>
    AT_None = -1,

    AT_EXP = 1,			//经验
    AT_Money = 2,			//游戏币
    AT_Item = 3,			//物品
    AT_Honour = 4,			//声望
    AT_DragonStone = 5,			//龙之石
    AT_Diamond = 6,			//钻石
    AT_Prestige = 7,			//威望
    AT_Tili = 8,			//体力
    AT_Luck = 9,            //祈福
    AT_XZ = 10,			//爵位
    AT_JiFen = 11,			//积分
    AT_RouletteScore = 12,          //大转盘分数
    AT_PotentialPoint = 13,		//潜能点
    AT_Gang_Contribute = 14,        //帮贡
    AT_Combo_EXP=15,   //连击经验
    AT_EXTRA_EXP = 17,  //额外居然可以加成 
    AT_SceneThroughPoints=18,  //扫荡的奖励的关卡点数
    AT_Extra_SceneThroughPoints = 19,	//额外的关卡点数
    AT_FAME=20,
    AT_GeniusPoint=21, //职业点

    /// <summary>
    /// AT_Max follows AT_GeniusPoint and so equals 22. It is not a count of members.
    /// </summary>
    AT_Max,
};
public enum BUNDLE_ERROR_TYPE
{
    UNKNOW_ERROR,
    LOCAL_ASSET_ERROR,
    LOCAL_ASSET_NOT_FOUNT,
    NET_ASSET_NOT_FOUNT,
    NET_DOWNLOAD_FAILD,
    SYSTEM_ERROR,
}
public enum BattleType
{
    /// <summary>
    /// Starts at 1, so 0 has no member.
    /// </summary>
    BATTLE_TYPE_NORMAL = 1,
    BATTLE_TYPE_PVP = 2,
    BATTLE_TYPE_ZODIAC = 3,
}
/**
 * @brief 战斗类型  
 */
public enum BattleTypes
{
    /// <summary>
    /// Values are spaced apart rather than consecutive, and BT_CASTLE sits at 1001.
    /// </summary>
    BT_None = -1,
    BT_PVEMore = 500,	//  普通模式
    BT_PVP = 800,			//  pvp
    BT_CASTLE = 1001,         //  攻城战
    BT_EXP = 2000,			    // 经验副本１
    BT_MONEY = 3000,			//  游戏币副本2
    BT_Fame = 4000,     //  报名大赛
    BT_Ladder = 5000,    //  天梯  
    BT_Achieve = 6000,  // 挑战六芒星成就
}
public enum BoxState
{
    /// <summary>
    /// HasGet is 0, so a default BoxState reads as already collected.
    /// </summary>
    HasGet = 0,
    NotOpen = 1,
    CanotOpen = 2
}
public enum BtnEffectType
{
    ENUM_BUTTON_MAIN,
    ENUM_BUTTON_SKILL,
    ENUM_BUTTON_POKER,
    ENUM_BUTTON_FRIEND,
    ENUM_BUTTON_BAG,
    ENUM_BUTTON_DAILY_QUEST,
    ENUM_BUTTON_TRANCATION,
    ENUM_BUTTON_PERSON,
    ENUM_BUTTON_SOUL
}

public enum BtnState
{
    Default,
    AwardState,
    JoingState,
    WaitingState,
}
/// <summary>
/// Internal, and its values run in reverse: CheckRed is 3 and CheckBlue is 2.
/// </summary>
enum CheckType
{
    CheckRed = 3,
    CheckBlue = 2
}
public enum CircleMode
{
    ENUM_CIRCLEMODE_ONCE = 1,
    ENUM_CIRCLEMODE_LOOP = 2,
};
/// <summary>
/// 外挂类型 
/// </summary>
public enum ClientCheatType
{
    None = 0,
    Binary = 1,
    Data = 2,
    Version = 3,
    Hook = 4,
    ProgressHook = 5,
    BlueStacks = 6,
}
public enum CollectState
{
    /// <summary>
    /// Collecting and Harvest follow as 1 and 2.
    /// </summary>
    NotStart = 0,
    Collecting,
    Harvest
}
public enum CombineType
{
    GemStone = 1,       //宝石
    Other = 2,
    Orange = 3,
    RedCombine = 4,
    RedUpgrade = 5      //升品
}
public delegate void CommonEndCallBack(object obj);
/// <summary>
/// Starts at 2, so 0 and 1 have no member.
/// </summary>
public enum ConditionTypes
{
    CT_PassScene = 2,       //通关指定的关卡
    CT_BattleStar = 3,      //获得指定的关卡后获得的星数
}
