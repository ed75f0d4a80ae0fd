/// <summary>
/// ActionControl states as MoveControl compares them.
/// </summary>
public static class STATUSTYPE
{
    public const int NORMAL = ActionControl.STATE_STAND;
    /// <summary>
    /// WALK and WALK_CITY both take ActionControl.STATE_RUN, so comparing a state with either one
    /// gives the same answer. RUN takes STATE_BACKRUN.
    /// </summary>
    public const int WALK = ActionControl.STATE_RUN;
    public const int RUN = ActionControl.STATE_BACKRUN;
    public const int WALK_CITY = ActionControl.STATE_RUN;
    public const int ATTACK = ActionControl.STATE_ATTACK;
    public const int SKILL = ActionControl.STATE_SKILL;
    public const int HURT = ActionControl.STATE_UNDERATTACK;
    public const int CAST = ActionControl.STATE_INTERMISSION;
    public const int HOLD = ActionControl.STATE_DIZZY;
}
