/*
 * Protobuf enum with one PVE type, EPT_Tower, wire value 4.
 */
using ProtoBuf;

[ProtoContract(Name=@"EPveType")]
public enum EPveType
{
    [ProtoEnum(Name=@"EPT_Tower", Value=4)]
    EPT_Tower = 4
}
