/*
 * Defines a protobuf enum whose only member maps to wire value 1; it has no zero member.
 */
using ProtoBuf;

namespace net_protocol
{
    [ProtoContract(Name=@"PBLoginCountType")]
    public enum PBLoginCountType
    {
        [ProtoEnum(Name=@"PB_LOGIN_MERCENARY_TAVERN_MERCENARYS", Value=1)]
        PB_LOGIN_MERCENARY_TAVERN_MERCENARYS = 1
    }
}
