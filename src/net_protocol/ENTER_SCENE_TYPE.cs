/*
 * Wire enum with the values 18 and 2. Declaration order does not matter; only the numbers are
 * encoded.
 */
using ProtoBuf;

namespace net_protocol
{
    [ProtoContract(Name=@"ENTER_SCENE_TYPE")]
    public enum ENTER_SCENE_TYPE
    {
        [ProtoEnum(Name=@"CHALLENGE_BOSS", Value=18)]
        CHALLENGE_BOSS = 18,

        [ProtoEnum(Name=@"WORLD_BOSS_BATTLE", Value=2)]
        WORLD_BOSS_BATTLE = 2
    }
}
