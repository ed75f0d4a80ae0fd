/// <summary>
/// Arena award kinds.
/// </summary>
public enum EArenaAwardType
{
    Pvai = 1,
    WorldWarScore = 2,
}
