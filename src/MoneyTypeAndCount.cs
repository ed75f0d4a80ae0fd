/*
 * Pairs a currency type with an amount and checks the player's balance. The (type, count) overload
 * does the work: when the player has too little, it shows a message for that currency, also opens
 * the Dymond2Money window for gold, and returns false. The other overloads call it, and the list
 * form stops at the first currency that falls short.
 */
using System.Collections.Generic;

/// <summary>
/// 装备重铸花费模型
/// </summary>
public struct MoneyTypeAndCount
{
    public MoneyCostType MoneyType;
    public int MoneyCount;

    public MoneyTypeAndCount(MoneyCostType type, int count)
    {
        MoneyType = type;
        MoneyCount = count;
    }

    public static bool CheckMoneyIsEnough(MoneyTypeAndCount moneyCost)
    {
        return MoneyTypeAndCount.CheckMoneyIsEnough(moneyCost.MoneyType, moneyCost.MoneyCount);
    }

    public static bool CheckMoneyIsEnough(MoneyCostType moneyType, int count)
    {
        // Currency types other than Gold, BlueDiamond and RedDiamond drop out of the switch and
        // count as enough.
        switch (moneyType)
        {
            case MoneyCostType.Gold:
                // A balance equal to the count passes: 100 money against a cost of 100 returns
                // true.
                if (Client.ClientRole.money < count)
                {
                    Client.DoTishiCentreSimple(-21007, 1);
                    Client.DoOpenUI(null, "Dymond2Money");
                    return false;
                }
                break;
            case MoneyCostType.BlueDiamond:
                if (Client.BlueDiamond < count)
                {
                    Client.DoTishiCentreSimple(-1444, 1);
                    return false;
                }
                break;
            case MoneyCostType.RedDiamond:
                if (Client.RedDiamond < count)
                {
                    Client.DoTishiCentreSimple(-1445, 1);
                    return false;
                }
                break;
        }
        return true;

    }

    public static bool CheckMoneyIsEnough(List<MoneyTypeAndCount> moneyCostList)
    {
        // Stops at the first shortfall, so later entries are not checked and show no message.
        for (int i = 0; i < moneyCostList.Count; ++i)
        {
            if (!MoneyTypeAndCount.CheckMoneyIsEnough(moneyCostList[i]))
            {
                return false;
            }
        }
        return true;
    }
}
