using ProtoBuf;

[ProtoContract(Name=@"WgType_NorMal")]
public enum WgType_NorMal
{
    [ProtoEnum(Name=@"PV_NORMAL", Value=0)]
    PV_NORMAL = 0,

    [ProtoEnum(Name=@"CHANPVE_NEW", Value=1)]
    CHANPVE_NEW = 1,

    [ProtoEnum(Name=@"CHANPVE_HUODONG", Value=2)]
    CHANPVE_HUODONG = 2,

    [ProtoEnum(Name=@"PV_TEST", Value=3)]
    PV_TEST = 3,

    [ProtoEnum(Name=@"CHANPVE_HOME", Value=4)]
    CHANPVE_HOME = 4,

    [ProtoEnum(Name=@"CHANPVE_ELITE", Value=5)]
    CHANPVE_ELITE = 5,

    [ProtoEnum(Name=@"CHANPVE_TOWER", Value=6)]
    CHANPVE_TOWER = 6
}
