/*
 * Protobuf enum of scene kinds: normal is sent as 0 and PvP as 2.
 */
using ProtoBuf;

[ProtoContract(Name=@"WGType_pb")]
public enum WGType_pb
{
    [ProtoEnum(Name=@"E_WEGAME_SCENE_NORMAL", Value=0)]
    E_WEGAME_SCENE_NORMAL = 0,

    [ProtoEnum(Name=@"E_WEGAME_SCENE_PVP", Value=2)]
    E_WEGAME_SCENE_PVP = 2
}
