/// <summary>
/// Pages of the crystal window (CryStalManager.StateID).
/// </summary>
public static class CryStalState
{
    public const int ENCHANT = 1;
}
