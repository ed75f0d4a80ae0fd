/// <summary>
/// Text ids of the cheat warnings.
/// </summary>
public enum ErrorCode
{
    CheatTypeOne = 900030,
    CheatTypeTwo = 900031,
}
