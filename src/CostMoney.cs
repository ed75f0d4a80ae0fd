/// <summary>
/// What a cost is paid in: nothing, or the MoneyType numbers.
/// </summary>
public enum CostMoney
{
    CM_Free = 0,
    CM_Gold = MoneyType.MONEY_TYPE_COIN,
    CM_BlueDiamond = MoneyType.MONEY_TYPE_BLUE_DIAMOND,
    CM_RedDiamond = MoneyType.MONEY_TYPE_RED_DIAMOND,
}
