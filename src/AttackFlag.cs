/// <summary>
/// Where a monster is in its attack: moving to the target, attacking, or done.
/// </summary>
public enum AttackFlag
{
    ATTACK_FLAG_END_ALL = 0,
    ATTACK_FLAG_MOVE = 1,
    ATTACK_FLAG_ATT_BEGIN = 2,
}
