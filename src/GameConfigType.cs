/// <summary>
/// Row ids of the GameConfig table read by the poker screens.
/// </summary>
public enum GameConfigType
{
    SeizePokerNeed = 406,
}
