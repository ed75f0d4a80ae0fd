/*
 * Lists award type codes for protobuf-net, with several names sharing the same number.
 */
using ProtoBuf;

namespace net_protocol
{
    /// <summary>
    /// Only the number goes on the wire, so PBAwardType_GOLD, EPBAT_GOLD and PB_AWARD_GOLD all
    /// encode and decode as the same value 2, and comparing any two of them with == gives true.
    /// </summary>
    [ProtoContract(Name=@"PBAwardType")]
    public enum PBAwardType
    {
        [ProtoEnum(Name=@"PBAwardType_EXP", Value=1)]
        PBAwardType_EXP = 1,

        [ProtoEnum(Name=@"PBAwardType_GOLD", Value=2)]
        PBAwardType_GOLD = 2,

        [ProtoEnum(Name=@"PBAwardType_ITEM", Value=3)]
        PBAwardType_ITEM = 3,

        /// <summary>
        /// ToString on a value with several names, such as 1, may return any one of them, so code
        /// should compare values, not names.
        /// </summary>
        [ProtoEnum(Name=@"EPBAT_EXP", Value=1)]
        EPBAT_EXP = 1,

        [ProtoEnum(Name=@"EPBAT_GOLD", Value=2)]
        EPBAT_GOLD = 2,

        [ProtoEnum(Name=@"EPBAT_ITEM", Value=3)]
        EPBAT_ITEM = 3,

        [ProtoEnum(Name=@"EPBAT_BINDGOLD", Value=26)]
        EPBAT_BINDGOLD = 26,

        [ProtoEnum(Name=@"EPBAT_XIAOWU", Value=27)]
        EPBAT_XIAOWU = 27,

        [ProtoEnum(Name=@"PB_AWARD_GOLD", Value=2)]
        PB_AWARD_GOLD = 2,

        [ProtoEnum(Name=@"PB_AWARD_ITEM", Value=3)]
        PB_AWARD_ITEM = 3,

        [ProtoEnum(Name=@"PB_AWARD_REPUTATION", Value=4)]
        PB_AWARD_REPUTATION = 4,

        [ProtoEnum(Name=@"PB_AWARD_MONEY", Value=6)]
        PB_AWARD_MONEY = 6,

        [ProtoEnum(Name=@"PB_AWARD_ENERGY", Value=8)]
        PB_AWARD_ENERGY = 8,

        [ProtoEnum(Name=@"PB_AWARD_SKILLEXP", Value=22)]
        PB_AWARD_SKILLEXP = 22,

        [ProtoEnum(Name=@"PB_AWARD_KEY", Value=23)]
        PB_AWARD_KEY = 23,

        [ProtoEnum(Name=@"PB_AWARD_EXP_STONE", Value=24)]
        PB_AWARD_EXP_STONE = 24,

        [ProtoEnum(Name=@"PB_AWARD_SOUL", Value=25)]
        PB_AWARD_SOUL = 25
    }
}
