/// <summary>
/// Gem kinds a player picks.
/// </summary>
public enum Player_select_GemType
{
    Player_Life = 1,
    Player_Shaojiang = 2,
    Player_Zhanling = 3,
    Player_Mingjue = 4,
}
