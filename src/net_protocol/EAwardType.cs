/*
 * Wire enum of award kinds in which two naming sets share numbers. E_AWARD_PLAYER_EXP and
 * EAT_PLAYER_EXP are both 1, E_AWARD_PLAYER_COINS and EAT_PLAYER_MONEY are both 2, and
 * E_AWARD_PLAYER_DIAMONDS and EAT_DIAMOND are both 6.
 */
using ProtoBuf;

namespace net_protocol
{
    [ProtoContract(Name=@"EAwardType")]
    public enum EAwardType
    {
        [ProtoEnum(Name=@"E_AWARD_PLAYER_EXP", Value=1)]
        E_AWARD_PLAYER_EXP = 1,

        [ProtoEnum(Name=@"E_AWARD_PLAYER_COINS", Value=2)]
        E_AWARD_PLAYER_COINS = 2,

        [ProtoEnum(Name=@"E_AWARD_ITEM", Value=3)]
        E_AWARD_ITEM = 3,

        [ProtoEnum(Name=@"E_AWARD_PLAYER_DIAMONDS", Value=6)]
        E_AWARD_PLAYER_DIAMONDS = 6,

        [ProtoEnum(Name=@"E_AWARD_SOUL", Value=25)]
        E_AWARD_SOUL = 25,

        [ProtoEnum(Name=@"E_AWARD_BOSS_EXP", Value=28)]
        E_AWARD_BOSS_EXP = 28,

        [ProtoEnum(Name=@"E_AWARD_BOSS_WAR_FLAG", Value=29)]
        E_AWARD_BOSS_WAR_FLAG = 29,

        [ProtoEnum(Name=@"E_AWARD_MODEL", Value=30)]
        E_AWARD_MODEL = 30,

        /// <summary>
        /// This alias equals E_AWARD_PLAYER_EXP, so comparisons and switch cases see one value. A
        /// switch may not list both names as labels, and ToString on 1 may return either name.
        /// </summary>
        [ProtoEnum(Name=@"EAT_PLAYER_EXP", Value=1)]
        EAT_PLAYER_EXP = 1,

        [ProtoEnum(Name=@"EAT_PLAYER_MONEY", Value=2)]
        EAT_PLAYER_MONEY = 2,

        [ProtoEnum(Name=@"EAT_DIAMOND", Value=6)]
        EAT_DIAMOND = 6,

        [ProtoEnum(Name=@"EAT_BOUND_DIAMOND", Value=26)]
        EAT_BOUND_DIAMOND = 26,

        [ProtoEnum(Name=@"EAT_AVC", Value=31)]
        EAT_AVC = 31,

        [ProtoEnum(Name=@"EAT_GODWEAPON", Value=32)]
        EAT_GODWEAPON = 32,

        [ProtoEnum(Name=@"EAT_GODWEAPON_ITEM", Value=33)]
        EAT_GODWEAPON_ITEM = 33,

        [ProtoEnum(Name=@"EAT_COUPONS", Value=34)]
        EAT_COUPONS = 34
    }
}
