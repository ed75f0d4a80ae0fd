/*
 * Protobuf enum with a single member, _TIE, sent as 2.
 */
using ProtoBuf;

[ProtoContract(Name=@"WinTag_pb")]
public enum WinTag_pb
{
    [ProtoEnum(Name=@"_TIE", Value=2)]
    _TIE = 2
}
