using ProtoBuf;

namespace net_protocol
{
    [ProtoContract(Name=@"roleType")]
    public enum roleType
    {
        [ProtoEnum(Name=@"ROLE_BOSS", Value=4)]
        ROLE_BOSS = 4
    }
}
