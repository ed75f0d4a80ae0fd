/*
 * Wire enum whose one member, DAIYLY, is named and numbered 1 on the wire.
 */
using ProtoBuf;

namespace net_protocol
{
    [ProtoContract(Name=@"AwardGainItemType")]
    public enum AwardGainItemType
    {
        [ProtoEnum(Name=@"DAIYLY", Value=1)]
        DAIYLY = 1
    }
}
