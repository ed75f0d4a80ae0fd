using ProtoBuf;

namespace net_protocol
{
    [ProtoContract(Name=@"GameSceneType")]
    public enum GameSceneType
    {
        [ProtoEnum(Name=@"GSC_PVE", Value=1)]
        GSC_PVE = 1,

        [ProtoEnum(Name=@"GSC_PVE_MORE", Value=2)]
        GSC_PVE_MORE = 2,

        [ProtoEnum(Name=@"GSC_PVP", Value=3)]
        GSC_PVP = 3,

        [ProtoEnum(Name=@"ST_PVP_ASYNC", Value=5)]
        ST_PVP_ASYNC = 5
    }
}
