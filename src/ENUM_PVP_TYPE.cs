/*
 * Protobuf enum with one PVP type, Norm_PVP_Old, wire value 1.
 */
using ProtoBuf;

[ProtoContract(Name=@"ENUM_PVP_TYPE")]
public enum ENUM_PVP_TYPE
{
    [ProtoEnum(Name=@"Norm_PVP_Old", Value=1)]
    Norm_PVP_Old = 1
}
