/// <summary>
/// Co-op kinds (the EPveMoreType numbers of PveMoreType, and the kinds only the battle code names).
/// </summary>
public enum PveMoreType
{
    PushTower = EPveMoreType.E_PVE_MORE_PUSH_TOWER,
    ENUM_PVE_MORE_PUSH_TOWER = EPveMoreType.E_PVE_MORE_PUSH_TOWER,
    FieldBoss = EPveMoreType.E_PVE_MORE_FIELD_BOSS,
    ENUM_PVE_MORE_PLAY_FIELBOSS = EPveMoreType.E_PVE_MORE_FIELD_BOSS,
    Castle = EPveMoreType.E_PVE_MORE_CASTLE,
    ENUM_PVE_MORE_BALANCE_TOWER = EPveMoreType.E_PVE_BALANCE_TOWER,
    EradicationDevil = 8,
    // the balance tower fight's, whose greeting panel (GreetingUIInBattle) checks it
    PveDaPao = EPveMoreType.E_PVE_BALANCE_TOWER,
    PVE_MORE_TYPE_OBELISK = 10,
    PVE_MORE_TYPE_SAFEGUARD = 11,
    PVE_MORE_TYPE_SHADOW = 12,
}
