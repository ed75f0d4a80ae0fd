/*
 * Wire enum with one named value, EPVP_GVG, encoded as 6.
 */
using ProtoBuf;

namespace net_protocol
{
    [ProtoContract(Name=@"EPVPTYPE")]
    public enum EPVPTYPE
    {
        [ProtoEnum(Name=@"EPVP_GVG", Value=6)]
        EPVP_GVG = 6
    }
}
