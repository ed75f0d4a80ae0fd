/*
 * Protobuf enum of three Ghost PVE types with wire values 2, 5 and 3.
 */
using ProtoBuf;

[ProtoContract(Name=@"Ghost_Pve_Type")]
public enum Ghost_Pve_Type
{
    [ProtoEnum(Name=@"landElimination", Value=2)]
    landElimination = 2,

    [ProtoEnum(Name=@"BalanceTower", Value=5)]
    BalanceTower = 5,

    [ProtoEnum(Name=@"crossBoss", Value=3)]
    crossBoss = 3
}
