/// <summary>
/// Scene monster location behind the background (the scene config's "location").
/// </summary>
public enum LocationType
{
    LT_AfterBackground = 4,
}
