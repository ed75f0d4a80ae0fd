/*
 * Protobuf enum whose wire values are the numbers in each ProtoEnum attribute: 100 to 105, plus
 * 14.
 */
using ProtoBuf;

[ProtoContract(Name=@"WgType_NorMal")]
public enum WgType_NorMal
{
    [ProtoEnum(Name=@"PV_NORMAL", Value=100)]
    PV_NORMAL = 100,

    [ProtoEnum(Name=@"CHANPVE_NEW", Value=101)]
    CHANPVE_NEW = 101,

    [ProtoEnum(Name=@"CHANPVE_HUODONG", Value=102)]
    CHANPVE_HUODONG = 102,

    [ProtoEnum(Name=@"PV_TEST", Value=103)]
    PV_TEST = 103,

    [ProtoEnum(Name=@"CHANPVE_HOME", Value=104)]
    CHANPVE_HOME = 104,

    [ProtoEnum(Name=@"CHANPVE_ELITE", Value=105)]
    CHANPVE_ELITE = 105,

    /// <summary>
    /// This is the one value outside the 100 to 105 run, and the attribute value must stay equal to
    /// the member's value.
    /// </summary>
    [ProtoEnum(Name=@"CHANPVE_TOWER", Value=14)]
    CHANPVE_TOWER = 14
}
