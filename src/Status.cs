/// <summary>
/// ActionControl states as the monster AI compares them.
/// </summary>
public enum Status
{
    /// <summary>
    /// Each value equals its ActionControl state constant, so an ActionControl state can be cast to
    /// Status and compared directly.
    /// </summary>
    PLAYER_IDLE_STATUS = ActionControl.STATE_STAND,
    PLAYER_WALK_STATUS = ActionControl.STATE_RUN,
    PLAYER_SCURRY_STATUS = ActionControl.STATE_BACKRUN,
    PLAYER_SKILL_STATUS = ActionControl.STATE_SKILL,
    PLAYER_KNOCKBACK_STATUS = ActionControl.STATE_UNDERATTACK,
    PLAYER_FLY_STATUS = ActionControl.STATE_DROPMOVE,
    PLAYER_DEATH_STATUS = ActionControl.STATE_DEAD,
    PLAYER_AWAKE_STATUS = ActionControl.STATE_SCENE_PLAY,
    PLAYER_FLEE_STATUS = ActionControl.STATE_INTERMISSION,
    /// <summary>
    /// The only value given as a literal, 13, rather than tied to an ActionControl constant.
    /// </summary>
    PLAYER_WALK_INYINSHEN_STATUS = 13,
}
