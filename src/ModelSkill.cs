using System.Xml.Serialization;

/// <summary>
/// Skill record loaded from the skill table. Level and BeginTime are runtime state; the factory
/// sets Level to 1 and BeginTime to -Cd.
/// </summary>
public class ModelSkill : ModelBufferBase
{
    public bool Valid = true;
    public string Skill_Name;	///< 中文名称
    public int MoveType;	///< 角色能否移动，固定为0
    public int Is_Turnback; ///< 角色行为执行过程中能否转身  
    public string Action_Name;	///< 动作ID
    public int UnLock;	///< 角色初始时是否解锁 
    public int Level_V;	///< 升级价格系数
    public int Skill_V;	///< 解锁价格系数
    public int SkillClass;///< 技能类型
    public int Skill_Type;///< 技能攻击类型
    public string Icon;	///< 技能图标
    public int Probability;	///< 该技能再选取时的系数
    public float X_Dis;	///< 攻击距离
    public float Attack_Width;///< 攻击距离X 
    public float Attack_Height;///< 攻击距离Y 
    public float Cd;	///< 基础protocol cd时间（秒）
    public float LvCD;	///< 升级后的protocol cd时间（秒）
    public float BeginTime; //上次使用之后开始经过的时间
    public int Emitter_Id;	///< 释放单元ID
    public int EndEffect_Id;///<  施放结束时产生的特效ID
    public int Cost;	///< 使用该protocol所消耗的能量值
    public int Money;	///< 使用该protocol所消耗的金钱
    public int Wait_Time;	///< 使用该protocol时优先级保护时间
    public int Contribution;	///< 公会贡献度
    public int Honor;	///< 活动积分
    public string BS_Effect;	///< 一剑破千军buff特效
    public int Is_Cancle;
    public int Is_ForceSkill;
    public int Is_Fly;
    public string Warn; //释放技能提示

    public int Level; //当前技能等级

    /// <summary>
    /// True unless Is_Cancle is exactly 1, so any other value, including 0, allows breaking the
    /// previous skill.
    /// </summary>
    public bool CanBreakLastSkill
    {
        get
        {
            return Is_Cancle == 1 ? false : true;
        }
    }

    /// <summary>
    /// Cooldown shrinks by LvCD per level above 1, e.g. Cd 10, LvCD 0.5, Level 5 gives 8. Nothing
    /// clamps it, so high levels can make it negative.
    /// </summary>
    public float ActualCD
    {
        get
        {
            return Cd - LvCD * (Level - 1);
        }
    }

}
