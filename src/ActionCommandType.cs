/// <summary>
/// The action state an attack command puts the actor in.
/// </summary>
public static class ActionCommandType
{
    public const int SKILLSKIP = ActionControl.STATE_SKILL;
}
