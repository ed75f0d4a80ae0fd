/// <summary>
/// ActionControl states as the skill checks compare them.
/// </summary>
public static class ACTIONSTATUS
{
    public const int ACTION_STATUS_ATTACK = ActionControl.STATE_ATTACK;
    public const int ACTION_STATUS_INJURED = ActionControl.STATE_UNDERATTACK;
    public const int ACTION_STATUS_BREAKDOWN = ActionControl.STATE_DROPMOVE;
    public const int ACTION_STATUS_DEAD = ActionControl.STATE_DEAD;
}
