/*
 * Wire enum with two named values, 1 and 2, encoded as a plain varint wherever a field of this
 * type is sent.
 */
using ProtoBuf;

namespace net_protocol
{
    [ProtoContract(Name=@"EAwardIDType")]
    public enum EAwardIDType
    {
        [ProtoEnum(Name=@"E_AT_EVERYDAY_LOGIN_AWARD", Value=1)]
        E_AT_EVERYDAY_LOGIN_AWARD = 1,

        [ProtoEnum(Name=@"E_AT_NEWBIE_WELFARE", Value=2)]
        E_AT_NEWBIE_WELFARE = 2
    }
}
