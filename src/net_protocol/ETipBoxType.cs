/*
 * Wire enum with one named value, ET_OK, encoded as 1.
 */
using ProtoBuf;

namespace net_protocol
{
    [ProtoContract(Name=@"ETipBoxType")]
    public enum ETipBoxType
    {
        [ProtoEnum(Name=@"ET_OK", Value=1)]
        ET_OK = 1
    }
}
