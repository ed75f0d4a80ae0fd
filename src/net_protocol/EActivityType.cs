/*
 * Wire enum with two named activity values, 3 and 8; the numbers between them have no names here.
 */
using ProtoBuf;

namespace net_protocol
{
    [ProtoContract(Name=@"EActivityType")]
    public enum EActivityType
    {
        [ProtoEnum(Name=@"E_AT_LOGIN_7DAYS", Value=3)]
        E_AT_LOGIN_7DAYS = 3,

        [ProtoEnum(Name=@"E_AT_OPEN_SERVICE", Value=8)]
        E_AT_OPEN_SERVICE = 8
    }
}
