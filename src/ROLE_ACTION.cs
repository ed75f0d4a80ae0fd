/// <summary>
/// Facing of a role avatar: asleep.
/// </summary>
public static class ROLE_ACTION
{
    public const int ROLE_ACT_SLEEP = 0;
}
