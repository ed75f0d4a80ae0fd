/// <summary>
/// Results of a group battle.
/// </summary>
public enum GroupPVPResult
{
    LOSE = 0,
    WIN = 1,
}
