/*
 * Wire enum with a single member, MonthCard, encoded on the wire as varint 1.
 */
using ProtoBuf;

namespace net_protocol
{
    [ProtoContract(Name=@"AwardChannel")]
    public enum AwardChannel
    {
        [ProtoEnum(Name=@"MonthCard", Value=1)]
        MonthCard = 1
    }
}
