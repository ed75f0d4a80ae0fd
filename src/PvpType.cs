/// <summary>
/// Battle kinds as the attack messages and the tower matches name them.
/// </summary>
public enum PvpType
{
    Information_sync = EPvpType.E_PVP_PRACTICE,
    PUSH_TOWER = EPveMoreType.E_PVE_MORE_PUSH_TOWER,
    MATCH_HERO_TOWER = EPveMoreType.E_PVE_BALANCE_TOWER,
}
