/*
 * Declares a protobuf enum whose single member ROLE_BOSS travels as the value 1.
 */
using ProtoBuf;

namespace net_protocol
{
    [ProtoContract(Name=@"roleType")]
    public enum roleType
    {
        [ProtoEnum(Name=@"ROLE_BOSS", Value=1)]
        ROLE_BOSS = 1
    }
}
