[ClientDefine]
public class EAreaType
{
    public const int E_RECTANGLE = 1;         // erectangle
    public const int E_SECTOR = 2;            // sector
    public const int E_CENTER_RECTANGLE = 3;  // 以中心矩形
}

[ClientDefine]
public class ECommandType
{
    public const int E_STAND = 1;
    public const int E_WALK = 2;
    public const int E_RUN = 3;
    public const int E_ATTACK = 4;
    public const int E_SKILL_MOVE = 5;
    public const int E_SKILL_STOP = 6;
    public const int E_UNDER_ATTACK = 7;
    public const int E_DEATH = 8;
}

// 问答题
[ClientDefine]
public class ECrossType
{
    public const int E_NPC = 1;   //  答题
    public const int E_BLOOD = 2; //  喝血
    public const int E_BUILD = 3; //  破坏建筑
    public const int E_MONEY = 4; // 金币
    public const int E_CHUANSONG = 5; // 传送门
}

[ClientDefine]
public class ECrossOutType
{
    public const int E_CROSS = 1;
    public const int E_MONSTER = 2;
    public const int E_SCENE = 3;
}

[ClientDefine]
public class ECrossEnterType
{
    public const int E_LOCATION = 1;
    public const int E_MOVE = 2;
    public const int E_BEFORE = 3;
    public const int E_END = 4;
}

[ClientDefine]
public class ECrossStatus
{
    public const int E_INIT = 1;
    public const int E_STAND = 2;
    public const int E_NEXT = 3;
    public const int E_CLEAR = 4;
}

/// <summary>
/// 角色的类别
/// </summary>
[ClientDefine]
public class SceneActorType
{
    /// <summary>
    /// All is -1 so it cannot collide with any real actor type, which start at 0.
    /// </summary>
    public const int All = -1;
    public const int Player = 0;  //自己角色
    public const int CommonMonster = 1;  //普通怪物
    public const int RefineMonster = 2;   //精英怪物
    public const int Boss = 3;               //boss
    public const int Trap = 4;
    public const int Mercenary = 5;
    public const int PushedTower = 6;	// 推塔的塔
    public const int PushedTowerBase = 7;	// 推塔的塔
    public const int CloneMan = 8; //克隆人
}

/// <summary>
/// 攻击效果
/// </summary>
[ClientDefine]
public class EAttackEffectType
{
    public const int E_GEDANG = 1;
    public const int E_BAOJI = 2;
    public const int E_POJIA = 3;
}

/// <summary>
/// 雇佣兵的职业
/// </summary>
public static class MercenaryProfessionDefine
{
    public static readonly int Warrior = 1;
    public static readonly int Wizard = 2;
    public static readonly int Bowman = 3;
}

public static class MercenaryQualityDefine
{
    public static readonly int Green = 1;  //绿色品质
    public static readonly int Bule = 2;  //蓝色品质
    public static readonly int Purple = 3;  //紫色品质
    public static readonly int Orange = 4;  //橙色品质
}

/// <summary>
/// 潜力类型
/// </summary>
public static class MercenaryPotentialDefine
{
    public static readonly int Attack = 1;  //攻击
    public static readonly int Defense = 2;  //防御
    public static readonly int Life = 3;  //生命
}

public static class MercenaryDefine
{
    public static readonly int MaxInitiativeSkillNum = 3;
    public static readonly int MaxPassivitySkillNum = 8;
}

/// <summary>
/// 怪物的配置表配置
/// </summary>
[ClientDefine]
public class EMonsterInit
{
    public const int E_RIGHT_LEFT = 1;
    public const int E_BEFORE = 5;     // 正向
    public const int E_RIGHT = 6; 
}

/// <summary>
/// 行走类型
/// </summary>
[ClientDefine]
public class EMoveModeType
{
    public const int E_NOTMOVE = 0;
    public const int E_AVERAGE_MOVE = 1; // 均速移动
    public const int E_INTERMISSION = 2; // 断连地板技术
    public const int E_FLASH = 3; // 闪现
}

/// <summary>
///  pvp类型
/// </summary>
[ClientDefine]
public class EPVPType
{
    public const int E_1V1 = 1;
    public const int E_2V2 = 2;
}

/// <summary>
///  匹配时候选择的等级区间
/// </summary>
[ClientDefine]
public class EPVPLevelLimit
{
    public const int E_NO_Limit = 0;//没有等级限制
    public const int E_Level1 = 1;//等级区间
    public const int E_Level2 = 2;//等级区间
    /// <summary>
    /// Values run up to 14 even though only two level ranges are named here.
    /// </summary>
    public const int E_MaxLimit = 14; // 保护之前的邀请赛用的
}

/// <summary>
///  pvp 类型
/// </summary>
[ClientDefine]
public class EPVPMode
{
    public const int E_Melee = 1; // 斗技
    public const int E_Arena = 2; // 竞技
}

/// <summary>
///  PVP 房间状态
/// </summary>
public class EPVPRoomState
{
    public const int E_Waiting = 1; // 等待
    public const int E_Full = 2;    // 满员
}

[ClientDefine]
public class EArenaRecord
{
    public const int E_Win = 1;
    public const int E_Lost = 2;
    public const int E_HitWin = 3;
    public const int E_HitLost = 4;
}

/// <summary>
/// 职业
/// </summary>
[ClientDefine]
public class EPlayerProfession
{
    public const int E_WARRIOR = 0;        // 战士
    public const int E_ROBBER = 1;         // 盗贼
    public const int E_RABBI = 2;          // 牧师
    public const int E_GUNNER = 3;         // 法师
    /// <summary>
    /// E_MAX is the count of professions, so valid values are 0 to 3.
    /// </summary>
    public const int E_MAX = 4;            // 最大个数
}

/// <summary>
/// 玩家技能类型
/// </summary>
[ClientDefine]
public class ESkillType
{
    public const int E_INITIATIVE = 1; // 主动技能
    public const int E_MERCENARY_INITIATIVE = 4; // 雇佣兵主动技能
    /// <summary>
    /// The jump to 10 leaves the values between unused by these constants.
    /// </summary>
    public const int E_FAIRYSKILL = 10;      // 辅助技能 {1, 新手}
}

/// <summary>
/// 玩家动作验证
/// </summary>
[ClientDefine]
public class EPlayerAction
{
    public const int E_STAND = 1;       // 站立    
    public const int E_WALK = 2;      //  行走
    public const int E_RUN = 3;     // 跑动
    public const int E_ATTACK = 4;     //  普通攻击
    public const int E_SKILL = 5;      //  技能
    public const int E_UNDER_ATTACK = 6; // 受击
    public const int E_ATTACK_FLY = 7; // 浮空
    public const int E_DEATH = 8; // 死亡
    public const int E_INIT = 9; // 出生
    public const int E_WIN = 10; // 胜利
    public const int E_INTERMISSION = 11; // 断技 释放大招卡住那种
    public const int E_SWIM = 12;
}

/// <summary>
/// 战斗属性
/// </summary>
[ClientDefine]
public class EAttackType
{
    public const int E_PHYSICS = 1;   // 物理攻击
    public const int E_MAGIC = 2;     // 法术攻击
}

/// <summary>
/// 副本类型
/// </summary>
[ClientDefine]
public class ESceneLevel
{
    public const int E_COMMON = 1;  //普通关卡
    public const int E_HERO = 2;  //精英副本
}

/// <summary>
/// 连接副本的时候的状态
/// </summary>
[ClientDefine]
public class SceneConnectState
{
    /// <summary>
    /// -1 means no reply yet; 3 is not assigned.
    /// </summary>
    public const int E_NONE = -1; // 服务器没返回消息
    public const int E_WAITING = 1; // 等待通知连接信息
    public const int E_OVER_TIME = 2; // 连接副本超时
    public const int E_DISCONNECT = 4; // 服务器断开连接
}

/// <summary>
/// 副本结果
/// </summary>
[ClientDefine]
public class SceneResultState
{
    /// <summary>
    /// Undefined is -1 so that 0 can mean failure and 1 a win.
    /// </summary>
    public const int Undefined = -1; //未定义
    public const int Failed = 0; // 失败
    public const int Win = 1; // 胜利
}

[ClientDefine]
public class ESceneType
{
    /// <summary>
    /// -1 marks no scene type; the real types start at 0.
    /// </summary>
    public const int E_Undefined = -1; // 没有
    public const int E_PVE_ONE = 0; // 单人副本
    public const int E_PVE_MORE = 1; // 多人副本
    public const int E_PVP = 2;      // pvp
    public const int E_PVPAsync = 3; // pvp异步
}

[ClientDefine]
public class EPveOneType
{
    public const int E_Undefined = -1; // 没有

    public const int E_PVE_ONE_NORMAL = 0; // 普通
    public const int E_PVE_ONE_GODPOWER = 1; // 神力
    public const int E_PVE_ONE_WING = 2; // 羽毛
    public const int E_PVE_ONE_EXP = 3; // 经验
    public const int E_PVE_ONE_MONEY = 4; // 金币
    public const int E_PVE_ONE_SceneThrough = 5; // 关卡挑战
    public const int E_PVE_ONE_GANG = 6;       // 帮派副本
    public const int E_PVE_ONE_MonsterAttack = 7; // 怪物入侵
    public const int E_PVE_ONE_Soul = 8;          // 女神之神的审判
    /// <summary>
    /// Values 9 to 12 are not assigned in this list.
    /// </summary>
    public const int E_PVE_ONE_ACTIVITY_BOSS = 13;  // 活动BOss
    public const int E_PVE_ONE_ZODIAC = 14;       // 星座副本
    public const int E_PVE_ONE_FAME = 15;         // 历史名人
    public const int E_PVE_ONE_LADDER = 16;         // 天梯副本
    public const int E_PVE_ACHIEVE = 17;   // 成就副本
    public const int E_PVE_CHALLENGE = 18;   // 爬塔活动
}

[ClientDefine]
public class EPveMoreType
{
    public const int E_PVE_MORE_DEFAULT = 1; // 默认类型
    public const int E_PVE_MORE_PUSH_TOWER = 2; // 推塔
    public const int E_PVE_MORE_FIELD_BOSS = 3; // 野外BOSS
    public const int E_PVE_MORE_CASTLE = 4; // 攻城战
    public const int E_PVE_BALANCE_TOWER = 5; // 平衡之塔
}

[ClientDefine]
public class EPvpType
{
    public const int E_PVP_PRACTICE = 0; // 切磋
    public const int E_PVP_HONOR = 1;
    public const int E_PVP_LADDER = 2; //天梯比武
    public const int E_PVP_GANGBATTLE = 3; // 成员比武
    public const int E_PVP_STRIDE = 4; // 跨服比武
    public const int E_PVP_SEVENPK = 5; // 七日比武
    public const int E_PVP_GANG_GVGPK = 6; // 帮派战（GVG）
    /// <summary>
    /// Practice starts at 0, unlike most of these lists, which start at 1.
    /// </summary>
    public const int E_PVP_GHOST	=	7;  // 天梯比武 - 镜像
    public const int E_PVP_CONVOY = 8; // 护送比武
}

// BOSS副本类型
[ClientDefine]
public class ActivityBossSceneType
{
	public const int E_BOSS_SCENE_TYPE_NONE		= 0;
	public const int E_BOSS_SCENE_TYPE_GANG		= 1;
	public const int E_BOSS_SCENE_TYPE_WORLD	= 2;
}
