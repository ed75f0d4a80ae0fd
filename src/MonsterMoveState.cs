/// <summary>
/// The monster AI states (the Type column of the MonsterAI table).
/// </summary>
public enum MonsterMoveState
{
    MOVE_STATE_STAND = 1,
    MOVE_STATE_WALK = 2,
    MOVE_STATE_NORMAL_ATTACK = 3,
    MOVE_STATE_KEEP_NORMAL_ATTACK = 4,
    MOVE_STATE_KEEP_SKILL_ATTACK = 5,
    MOVE_STATE_FLEE = 6,
    MOVE_STATE_KEEP_DIS = 7,
    MOVE_STATE_INYINSHEN = 8,
    MOVE_STATE_AWAKE = 9,
    MOVE_STATE_SKIP_PLANES = 10,
    MOVE_STATE_ASSIOL_SKILL = 11,
    MOVE_STATE_ATTACKVIEW_SKILL = 12,
}
