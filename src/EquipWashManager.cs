/*
 * Works out and checks the cost of washing one piece of equipment. The constructor picks a
 * wash-table row from the item's quality and use level. Item and gold costs scale that row's base
 * values by a multiplier from the wash-cost table, found by wash type and quality. The colour
 * strings and CheckEquipCanWash call the same cost methods, so the costs on the page match the
 * costs checked.
 */
using System;

/// <summary>
/// 重铸管理器
/// </summary>
public class EquipWashManager
{
    /// <summary>
    /// Row chosen once in the constructor; all cost reads use it, so a manager belongs to one item.
    /// </summary>
    private WDBSheetLine m_RightLine;
    private CItem m_Equip;

    public EquipWashManager(CItem equip)
    {
        m_Equip = equip;
        m_RightLine = GetRightLine(equip);
    }

    public WDBSheetLine RightLine
    {
        get { return m_RightLine; }
    }

    public int GetCostItemId()
    {
        return m_RightLine.GetData<int>(CEquipWashTableField.ItemCost);
    }

    public string GetCostItemColorStr( int washType, int quality)
    {
        int itemId = GetCostItemId();
        // A negative item id gives empty text instead of a name and count.
        if (itemId < 0)
        {
            return string.Empty;
        }
        int haveCount = Client.Inventory.GetMainBag().GetItemCountByItemId(itemId);
        int needCount = GetCostItemCount(washType,quality);
        if (haveCount >= needCount)
        {
            return new CItem(itemId, 0).GetName() + ColorOperation.MakeGreenColor(" *" + needCount);
        }
        else
        {
            return new CItem(itemId, 0).GetName() + ColorOperation.MakeRedColor(" *" + needCount);
        }
    }

    public string GetCostCountColorStr( int washType, int quality)
    {
        int itemId = GetCostItemId();
        int haveCount = Client.Inventory.GetMainBag().GetItemCountByItemId(itemId);
        int needCount = GetCostItemCount(washType, quality);
        if (haveCount >= needCount)
        {
            return ColorOperation.MakeGreenColor(haveCount + "/" + needCount);
        }
        else
        {
            return ColorOperation.MakeRedColor(haveCount + "/" + needCount);
        }
    }

    /// <summary>
    /// Gold cost is the row multiplier in parts per 10000, times the item price, times the
    /// wash-cost gold multiplier, floored: 5000, price 200 and Goldmul 15000 give 0.5 × 200 × 1.5 =
    /// 150.
    /// </summary>
    public int GetGoldCostCount( int washType, int quality)
    {
        float count=0f;
        // The multiplier comes from the second value of the first money pair; the first is the
        // currency type.
        float goldMul = m_RightLine.GetData<int>(CEquipWashTableField.MoneyCost[0,1])/10000f;
        float goldValue = m_Equip.GetPrice();
        float costMulNum = GetCostMulNum(washType,quality,true);

        count = goldMul * goldValue * costMulNum;

        return (int)System.Math.Floor(count);
    }

    public int GetCostItemCount( int washType, int quality)
    {

        int count =0;
        int itemCost = m_RightLine.GetData<int>(CEquipWashTableField.ItemCostCount);
        float costMulNum = GetCostMulNum(washType, quality, false);

        // The cast drops the fraction: a base of 3 with Itemmul 15000 gives 3 × 1.5 = 4.5, so 4
        // items.
        count = (int)(itemCost * costMulNum);
        
        return count;
    }

    /// <summary>
    /// Returns the gold or item multiplier, divided by 10000, of the first wash-cost row whose Type
    /// and Quality equal the arguments.
    /// </summary>
    private float GetCostMulNum(int washType,int quality,bool isGold)
    {
        int lineCount = CDataMgr.EquipWashCost.GetRecordCount();
        for (int i = 0; i < lineCount; ++i )
        {
            WDBSheetLine line = CDataMgr.EquipWashCost.GetDataByNumber(i);
            if (line.GetData<int>(CEquipWashCostTableField.Type) == washType && line.GetData<int>(CEquipWashCostTableField.Quality) == quality)
            {
                if (isGold)
                {
                    return line.GetData<int>(CEquipWashCostTableField.Goldmul)/10000f;
                }
                return line.GetData<int>(CEquipWashCostTableField.Itemmul)/10000f;
            }
        }
        // With no matching row the multiplier is 0, so both costs come out 0; the item check then
        // passes and the money loop ends on its first pass.
        return 0f;
    }

    public bool CheckEquipCanWash( int washType , int quality)
    {
        int itemId = GetCostItemId();
        // The item check uses the scaled count from GetCostItemCount, and the money the scaled
        // gold cost from GetGoldCostCount, the costs the page shows.
        if (itemId > 0 && !ItemIdAndCount.CheckItemIsEnough(itemId, GetCostItemCount(washType,quality)))
        {
            ClientOperator.DoItemQuickBuyUI(itemId);
            return false;
        }

        // Each pass computes the same gold cost and reads the currency type from column 0 of pair
        // i, so every currency up to the loop's end is checked against that one amount.
        for (int i = 0; i < CEquipWashTableField.MAX_WASH_MONEY; ++i)
        {
            int _count = GetGoldCostCount(washType, quality);
            if (_count <= 0)
            {
                // A cost of 0 or less ends the check at once.
                break;
            }
            MoneyCostType _type = (MoneyCostType)m_RightLine.GetData<int>(CEquipWashTableField.MoneyCost[i, 0]);
            if (!MoneyTypeAndCount.CheckMoneyIsEnough(_type, _count))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Scans the wash table for the first row with the equipment's quality whose inclusive LvMin to
    /// LvMax range holds its use level; if none matches, the last row is used.
    /// </summary>
    private WDBSheetLine GetRightLine(CItem equip)
    {
        WDBData _Data = CDataMgr.EquipWash;

        int _irQuality = equip.GetQuality();
        int _iRecordNum = _Data.GetRecordCount();
        for (int i = 0; i < _iRecordNum; ++i)
        {
            int _q = (int)_Data.GetDataByNumber(i, CEquipWashTableField.Quality);
            if (_q != _irQuality)
            {
                continue;
            }
            int _l = (int)_Data.GetDataByNumber(i, CEquipWashTableField.LvMin);
            int _l2 = (int)_Data.GetDataByNumber(i, CEquipWashTableField.LvMax);
            int _irLevel = equip.GetUseLevel();
            if (_irLevel <= _l2 && _irLevel >= _l)
                return _Data.GetDataByNumber(i);
        }
        return _Data.GetDataByNumber(_iRecordNum - 1);

    }
}
