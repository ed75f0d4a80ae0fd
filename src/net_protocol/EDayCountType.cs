/*
 * Wire enum with a single named value, E_Friend, encoded as 1.
 */
using ProtoBuf;

namespace net_protocol
{
    [ProtoContract(Name=@"EDayCountType")]
    public enum EDayCountType
    {
        [ProtoEnum(Name=@"E_Friend", Value=1)]
        E_Friend = 1
    }
}
