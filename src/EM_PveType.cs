/// <summary>
/// Single-player kinds (the EPveOneType numbers) as the hit handling names them.
/// </summary>
public enum EM_PveType
{
    PveTypeOutland = EPveOneType.E_PVE_ONE_Soul,
    FallingStarsActivity = EPveOneType.E_PVE_ONE_ACTIVITY_BOSS,
    ArenaBossChallengeWin = EPveOneType.E_PVE_CHALLENGE,
}
