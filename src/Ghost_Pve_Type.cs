using ProtoBuf;

[ProtoContract(Name=@"Ghost_Pve_Type")]
public enum Ghost_Pve_Type
{
    [ProtoEnum(Name=@"landElimination", Value=1)]
    landElimination = 1,

    [ProtoEnum(Name=@"BalanceTower", Value=2)]
    BalanceTower = 2,

    [ProtoEnum(Name=@"crossBoss", Value=3)]
    crossBoss = 3
}
