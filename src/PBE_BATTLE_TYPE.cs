using ProtoBuf;

/// <summary>
/// The kinds of PveOne_Type that the result screen names (the EPveOneType numbers).
/// </summary>
[ProtoContract(Name=@"PBE_BATTLE_TYPE")]
public enum PBE_BATTLE_TYPE
{
    [ProtoEnum(Name=@"PBE_TYPE_ACTIVITY_EXP", Value=EPveOneType.E_PVE_ONE_EXP)]
    PBE_TYPE_ACTIVITY_EXP = EPveOneType.E_PVE_ONE_EXP,

    [ProtoEnum(Name=@"PBE_TYPE_ACTIVITY_MONEY", Value=EPveOneType.E_PVE_ONE_MONEY)]
    PBE_TYPE_ACTIVITY_MONEY = EPveOneType.E_PVE_ONE_MONEY,

    [ProtoEnum(Name=@"PBE_TYPE_GANG", Value=EPveOneType.E_PVE_ONE_GANG)]
    PBE_TYPE_GANG = EPveOneType.E_PVE_ONE_GANG,

    [ProtoEnum(Name=@"PBE_TYPE_HEROWEAPON", Value=EPveOneType.E_PVE_ONE_FAME)]
    PBE_TYPE_HEROWEAPON = EPveOneType.E_PVE_ONE_FAME
}
