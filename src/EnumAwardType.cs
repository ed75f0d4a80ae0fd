/// <summary>
/// Award types: AWARD_TYPE_* of the award log, AT_* of a game's end awards (PBAward.type, beside AwardType).
/// </summary>
public enum EnumAwardType
{
    AWARD_TYPE_CASH = 1,
    AWARD_TYPE_ITEM = 2,
    AWARD_TYPE_SKILL = 3,
    AWARD_TYPE_RMB = 4,
    AWARD_TYPE_VOUCHER = 5,
    AWARD_TYPE_EXP = 6,
    AWARD_TYPE_SCORE = 7,
    AWARD_TYPE_CARD = 8,
    AWARD_TYPE_PREFIX_STUFF = 9,
    AWARD_TYPE_LIANDUN = 10,
    AWARD_TYPE_STRATEGY = 11,
    AWARD_TYPE_FUSE = 12,
    AWARD_TYPE_GEAR_LEVEL_UP = 13,
    AWARD_TYPE_GEAR_STEP_UP = 14,
    AT_GOLD = AwardType.AT_Money,
    AT_PVP_OLD = 23,
    AT_WORLDWAR_SCORE = 24,
    AT_WORLDWAR_KILL_COUNT = 25,
}
