/// <summary>
/// Single-player kinds (the EPveOneType numbers of PveOne_Type) as the result screens name them.
/// </summary>
public enum PVEOneType
{
    InstantBattle = EPveOneType.E_PVE_ONE_NORMAL,
    StrategyMaps = EPveOneType.E_PVE_ONE_GODPOWER,
    Attendant = EPveOneType.E_PVE_ONE_WING,
    PVEROBRANDODM_GOLD = EPveOneType.E_PVE_CHALLENGE,
    SceneThrough = EPveOneType.E_PVE_ONE_SceneThrough,
    GangBoss = EPveOneType.E_PVE_ONE_GANG,
    ActivityBoss = EPveOneType.E_PVE_ONE_ACTIVITY_BOSS,
    Rune = EPveOneType.E_PVE_ONE_ZODIAC,
}
