/// <summary>
/// Arena award kinds: the Type of their ArenaAward rows (2 the arena's daily rank award, 11 the
/// world war's score rank award).
/// </summary>
public enum EArenaAwardType
{
    Pvai = 2,
    WorldWarScore = 11,
}
