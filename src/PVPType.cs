/// <summary>
/// Battle kinds (the EPvpType numbers) as the scene setup names them.
/// </summary>
public static class PVPType
{
    public const int Ladder = EPvpType.E_PVP_LADDER;
    public const int SevenPK = EPvpType.E_PVP_SEVENPK;
    public const int ArenaSevenPK = EPvpType.E_PVP_SEVENPK;
    public const int FamilyConquerWar = EPvpType.E_PVP_GANG_GVGPK;
    public const int GhostPvp = EPvpType.E_PVP_GHOST;
    public const int Convoy = EPvpType.E_PVP_CONVOY;
}
