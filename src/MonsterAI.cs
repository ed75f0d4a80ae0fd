/*
 * Defines integer codes for monster AI states, attack-phase states and monster attack stages as
 * constant classes rather than enums.
 */
using UnityEngine;




/// <summary>
/// 静态结构 怪物的状态
/// </summary>
public class EMonsterAIState
{
    public const int E_ATTACK = 1;
    public const int E_WALKROUND = 2;
    public const int E_STAND = 3;
    public const int E_ATTACK2 = 4;
    public const int E_SKILL = 5;
    public const int E_ESCAPE = 6;
    public const int E_KEEP = 7;
    public const int E_WAITING = 8;
    public const int E_INTERIM = 9;

    //////////////////////////////////////////////////////////////////////////
    /// 攻城战怪物
    public const int E_CastleWalk = 11;
    /// <summary>
    /// The siege codes continue from 11, so 10 is left unassigned.
    /// </summary>
    public const int E_AssoilSkill = 12;
    public const int E_ViewSkill = 13;
}

public class EAttackAIState
{
    /// <summary>
    /// Values 1 and 2 recur across these classes, so a code only means something alongside its
    /// class.
    /// </summary>
    public const int E_MOVE = 1;
    public const int E_ATTACK = 2;
}

public class EMonsterAttackAIState
{
    public const int E_ATTACK_BEGIN = 1;
    public const int E_ATTACK_OVER = 2;
    public const int E_ATTACK_MOVE = 3;
}
