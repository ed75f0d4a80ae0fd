/*
 * Protobuf enum with one group type, E_Group_Enemy, wire value 1.
 */
using ProtoBuf;

[ProtoContract(Name=@"EGroupType")]
public enum EGroupType
{
    [ProtoEnum(Name=@"E_Group_Enemy", Value=1)]
    E_Group_Enemy = 1
}
