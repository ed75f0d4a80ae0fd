using ProtoBuf;

[ProtoContract(Name=@"PBE_BATTLE_TYPE")]
public enum PBE_BATTLE_TYPE
{
    [ProtoEnum(Name=@"PBE_TYPE_ACTIVITY_EXP", Value=7)]
    PBE_TYPE_ACTIVITY_EXP = 7,

    [ProtoEnum(Name=@"PBE_TYPE_ACTIVITY_MONEY", Value=8)]
    PBE_TYPE_ACTIVITY_MONEY = 8,

    [ProtoEnum(Name=@"PBE_TYPE_GANG", Value=9)]
    PBE_TYPE_GANG = 9,

    [ProtoEnum(Name=@"PBE_TYPE_HEROWEAPON", Value=10)]
    PBE_TYPE_HEROWEAPON = 10
}
