/*
 * Protobuf enum with one PVP group type, TO_BE_LOST, value 5.
 */
using ProtoBuf;

[ProtoContract(Name=@"ENUM_PVP_GROUPTYPE")]
public enum ENUM_PVP_GROUPTYPE
{
    [ProtoEnum(Name=@"TO_BE_LOST", Value=5)]
    TO_BE_LOST = 5
}
