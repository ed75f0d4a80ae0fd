/*
 * Protobuf enum of scene kinds: two core values, 1 and 2, and a convoy scene at 9001.
 */
using ProtoBuf;

[ProtoContract(Name=@"EScene_Enum")]
public enum EScene_Enum
{
    [ProtoEnum(Name=@"E_Core_Pvp", Value=2)]
    E_Core_Pvp = 2,

    [ProtoEnum(Name=@"E_Core_Field", Value=1)]
    E_Core_Field = 1,

    [ProtoEnum(Name=@"E_Scene_Convoy", Value=9001)]
    E_Scene_Convoy = 9001
}
