/// <summary>
/// GameConfig row of the newbie scene dialog sound.
/// </summary>
public static class TABLE
{
    public const int GAMECONFIG = 348;
}
