/*
 * Protobuf enum with two arena info kinds, wire values 1 and 2.
 */
using ProtoBuf;

[ProtoContract(Name=@"EArenaInfoType")]
public enum EArenaInfoType
{
    [ProtoEnum(Name=@"EU_ARENA_INFO_FILENAME", Value=1)]
    EU_ARENA_INFO_FILENAME = 1,

    [ProtoEnum(Name=@"EU_ARENA_INFO_HASH", Value=2)]
    EU_ARENA_INFO_HASH = 2
}
