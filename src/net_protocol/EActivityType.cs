using ProtoBuf;

namespace net_protocol
{
    [ProtoContract(Name=@"EActivityType")]
    public enum EActivityType
    {
        [ProtoEnum(Name=@"E_AT_LOGIN_7DAYS", Value=1)]
        E_AT_LOGIN_7DAYS = 1,

        [ProtoEnum(Name=@"E_AT_OPEN_SERVICE", Value=2)]
        E_AT_OPEN_SERVICE = 2
    }
}
