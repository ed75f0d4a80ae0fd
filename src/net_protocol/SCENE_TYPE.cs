/*
 * Maps scene names to protobuf enum values. Since SOUL_MATH is 0, an unset variable or field of
 * this type holds SOUL_MATH.
 */
using ProtoBuf;

namespace net_protocol
{
    [ProtoContract(Name=@"SCENE_TYPE")]
    public enum SCENE_TYPE
    {
        [ProtoEnum(Name=@"SEVEN_PVP", Value=5)]
        SEVEN_PVP = 5,

        [ProtoEnum(Name=@"SOUL_PVP", Value=7)]
        SOUL_PVP = 7,

        [ProtoEnum(Name=@"SOUL_MATH", Value=0)]
        SOUL_MATH = 0,

        [ProtoEnum(Name=@"GHOST_BATTLE", Value=9002)]
        GHOST_BATTLE = 9002
    }
}
