/// <summary>
/// Battle kinds (the EPvpType numbers of PvpType) as the PvP screens name them.
/// </summary>
public enum PVP_TYPE
{
    PVP_NONE = EPvpType.E_PVP_PRACTICE,
    PVP_ARENA = EPvpType.E_PVP_HONOR,
    PVP_CHALLENGE_KING = EPvpType.E_PVP_STRIDE,
    PVP_CHALLENGE_QUEEN = EPvpType.E_PVP_GANGBATTLE,
    SEVENPK_BATTLE = EPvpType.E_PVP_SEVENPK,
    GVG_BATTLE = EPvpType.E_PVP_GANG_GVGPK,
}
