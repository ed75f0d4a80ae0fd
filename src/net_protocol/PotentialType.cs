/*
 * Names five integer codes, 1 to 5, that protobuf-net maps to and from the wire by value. There is
 * no member for 0, so default(PotentialType) matches none of them.
 */
using ProtoBuf;

namespace net_protocol
{
    [ProtoContract(Name=@"PotentialType")]
    public enum PotentialType
    {
        [ProtoEnum(Name=@"E_PT_LIFE", Value=1)]
        E_PT_LIFE = 1,

        [ProtoEnum(Name=@"E_PT_PHYSICS_ATTACK", Value=2)]
        E_PT_PHYSICS_ATTACK = 2,

        [ProtoEnum(Name=@"E_PT_MAGIC_ATTACK", Value=3)]
        E_PT_MAGIC_ATTACK = 3,

        [ProtoEnum(Name=@"E_PT_PHYSICS_DEFENCE", Value=4)]
        E_PT_PHYSICS_DEFENCE = 4,

        [ProtoEnum(Name=@"E_PT_MAGIC_DEFENCE", Value=5)]
        E_PT_MAGIC_DEFENCE = 5
    }
}
