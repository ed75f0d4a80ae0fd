/*
 * Protobuf enum holding one notice type, ENUM_NOTICE_PRETTY, wire value 1.
 */
using ProtoBuf;

[ProtoContract(Name=@"ENUM_NOTICE_TYPE")]
public enum ENUM_NOTICE_TYPE
{
    [ProtoEnum(Name=@"ENUM_NOTICE_PRETTY", Value=1)]
    ENUM_NOTICE_PRETTY = 1
}
