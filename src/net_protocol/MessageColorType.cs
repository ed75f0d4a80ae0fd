/*
 * Wire enum with one named value, Name_MessageGreen, encoded as 1.
 */
using ProtoBuf;

namespace net_protocol
{
    [ProtoContract(Name=@"MessageColorType")]
    public enum MessageColorType
    {
        [ProtoEnum(Name=@"Name_MessageGreen", Value=1)]
        Name_MessageGreen = 1
    }
}
