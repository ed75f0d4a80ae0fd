/// <summary>
/// Broadcast types with their own text.
/// </summary>
public enum SplurgeType
{
    OccupyGangTower = 18,
    RopCross = 19,
    UnlockGhost = 20,
}
