/*
 * Protobuf enum of three entity PVP types with wire values 8, 6 and 5, declared out of order.
 */
using ProtoBuf;

[ProtoContract(Name=@"EPvp_Enum")]
public enum EPvp_Enum
{
    [ProtoEnum(Name=@"E_Entity_PvpType_Convoy", Value=8)]
    E_Entity_PvpType_Convoy = 8,

    [ProtoEnum(Name=@"E_Entity_PvpType_GangGvG", Value=6)]
    E_Entity_PvpType_GangGvG = 6,

    [ProtoEnum(Name=@"E_Entity_PvpType_Seven", Value=5)]
    E_Entity_PvpType_Seven = 5
}
