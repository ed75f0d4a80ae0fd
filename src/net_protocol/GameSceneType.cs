/*
 * Wire enum numbered 0 to 3. GSC_PVE is 0, so it is also what default(GameSceneType) and an unset
 * field of this type yield.
 */
using ProtoBuf;

namespace net_protocol
{
    [ProtoContract(Name=@"GameSceneType")]
    public enum GameSceneType
    {
        [ProtoEnum(Name=@"GSC_PVE", Value=0)]
        GSC_PVE = 0,

        [ProtoEnum(Name=@"GSC_PVE_MORE", Value=1)]
        GSC_PVE_MORE = 1,

        [ProtoEnum(Name=@"GSC_PVP", Value=2)]
        GSC_PVP = 2,

        [ProtoEnum(Name=@"ST_PVP_ASYNC", Value=3)]
        ST_PVP_ASYNC = 3
    }
}
