using ProtoBuf;

[ProtoContract(Name=@"PBE_ENTRY_BUSINESS_TYPE")]
public enum PBE_ENTRY_BUSINESS_TYPE
{
    [ProtoEnum(Name=@"ePBNull", Value=0)]
    ePBNull = 0,

    [ProtoEnum(Name=@"ePBGang", Value=9)]
    ePBGang = 9,

    [ProtoEnum(Name=@"ePBHeroWeapon", Value=1)]
    ePBHeroWeapon = 1,

    [ProtoEnum(Name=@"ePBWingsPve", Value=11)]
    ePBWingsPve = 11,

    [ProtoEnum(Name=@"ePBRune", Value=12)]
    ePBRune = 12
}
