/*
 * Protobuf contract for entry business kinds. Each member's wire number is its explicit Value and
 * not its position in the list, which is why ePBGang (6) comes before 1.
 */
using ProtoBuf;

[ProtoContract(Name=@"PBE_ENTRY_BUSINESS_TYPE")]
public enum PBE_ENTRY_BUSINESS_TYPE
{
    [ProtoEnum(Name=@"ePBNull", Value=0)]
    ePBNull = 0,

    [ProtoEnum(Name=@"ePBGang", Value=6)]
    ePBGang = 6,

    [ProtoEnum(Name=@"ePBHeroWeapon", Value=1)]
    ePBHeroWeapon = 1,

    [ProtoEnum(Name=@"ePBWingsPve", Value=2)]
    ePBWingsPve = 2,

    [ProtoEnum(Name=@"ePBRune", Value=14)]
    ePBRune = 14
}
