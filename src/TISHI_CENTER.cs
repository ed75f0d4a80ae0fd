/// <summary>
/// Text ids of centre tips.
/// </summary>
public enum TISHI_CENTER
{
    TISHI_CENTER_ARENA_COUNT = 900040,
}
