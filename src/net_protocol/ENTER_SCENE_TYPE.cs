using ProtoBuf;

namespace net_protocol
{
    [ProtoContract(Name=@"ENTER_SCENE_TYPE")]
    public enum ENTER_SCENE_TYPE
    {
        [ProtoEnum(Name=@"CHALLENGE_BOSS", Value=13)]
        CHALLENGE_BOSS = 13,

        [ProtoEnum(Name=@"WORLD_BOSS_BATTLE", Value=7)]
        WORLD_BOSS_BATTLE = 7
    }
}
