/*
 * Wire enum whose only member, ACTIVITY_OPEN, travels as varint 1 under the contract name
 * ActivityConst.
 */
using ProtoBuf;

namespace net_protocol
{
    [ProtoContract(Name=@"ActivityConst")]
    public enum ActivityConst
    {
        [ProtoEnum(Name=@"ACTIVITY_OPEN", Value=1)]
        ACTIVITY_OPEN = 1
    }
}
