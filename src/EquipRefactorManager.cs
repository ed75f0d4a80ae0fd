/// <summary>
/// 重构管理器
/// </summary>
public class EquipRefactorManager
{
    /// <summary>
    /// Cost row chosen once in the constructor from the equipment's quality, prefix level and use
    /// level; every cost getter reads from it.
    /// </summary>
    private WDBSheetLine m_RightLine;
    private CItem m_Equip;

    public EquipRefactorManager(CEquipItem equip)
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
        return m_RightLine.GetData<int>(WDB_EquipRefactor.UseItem);
    }

    public string GetCostItemColorStr()
    {
        int itemId = GetCostItemId();
        // A negative item id gives empty text instead of a name and count.
        if (itemId < 0)
        {
            return string.Empty;
        }
        int haveCount = Client.Inventory.GetMainBag().GetItemCountByItemId(itemId);
        int needCount = GetCostItemCount();
        // Green when the main bag holds at least the needed count, red otherwise; 3 held against 5
        // needed gives the item name followed by " *5" in red.
        if (haveCount >= needCount)
        {
            return new CItem(itemId, 0).GetName() + ColorOperation.MakeGreenColor(" *" + needCount);
        }
        else
        {
            return new CItem(itemId, 0).GetName() + ColorOperation.MakeRedColor(" *" + needCount);
        }
    }

    public string GetCostCountColorStr()
    {
        int itemId = GetCostItemId();
        int haveCount = Client.Inventory.GetMainBag().GetItemCountByItemId(itemId);
        int needCount = GetCostItemCount();
        if (haveCount >= needCount)
        {
            // Shows held over needed, e.g. "3/5", coloured by the same comparison.
            return ColorOperation.MakeGreenColor(haveCount + "/" + needCount);
        }
        else
        {
            return ColorOperation.MakeRedColor(haveCount + "/" + needCount);
        }
    }

    public bool CheckEquipCanRefactor()
    {
        int itemId = GetCostItemId();
        // The item check is skipped for ids of 0 or below; when short, the quick-buy window opens
        // for that item and money is not checked.
        if (itemId > 0 && !ItemIdAndCount.CheckItemIsEnough(itemId, GetCostItemCount()))
        {
            ClientOperator.DoItemQuickBuyUI(itemId);
            return false;
        }

        // Money costs are read as pairs from this row, column 0 as the count and column 1 as the
        // money type; the first pair with a count of 0 or less ends the scan, so pairs after it
        // are not checked.
        for (int i = 0; i < CEquipWashTableField.MAX_WASH_MONEY; ++i)
        {
            int _count = m_RightLine.GetData<int>(CEquipWashTableField.MoneyCost[i, 0]);
            if (_count <= 0)
            {
                break;
            }
            MoneyCostType _type = (MoneyCostType)m_RightLine.GetData<int>(CEquipWashTableField.MoneyCost[i, 1]);
            if (!MoneyTypeAndCount.CheckMoneyIsEnough(_type, _count))
            {
                // Stops at the first currency the player lacks; CheckMoneyIsEnough shows the
                // message for it.
                return false;
            }
        }
        return true;
    }

    public int GetCostItemCount()
    {
        return m_RightLine.GetData<int>(WDB_EquipRefactor.UseItems);
    }

    public int GetCostGoldCount()
    {
        // Reads only the MoneyCord0 field as the gold amount, apart from the pairs that
        // CheckEquipCanRefactor walks.
        return m_RightLine.GetData<int>(WDB_EquipRefactor.MoneyCord0);
    }

    /// <summary>
    /// Scans the refactor table for the first row whose quality and prefix level equal the
    /// equipment's and whose EquiLvMin to EquiLvMax range holds its use level.
    /// </summary>
    private WDBSheetLine GetRightLine(CEquipItem equip)
    {
        WDBData _Data = CDataMgr.EquipRefactor;

        int _irQuality = equip.GetQuality();
        int _irPrefixlevel = equip.GetPrefixLevel();
        int _iRecordNum = _Data.GetRecordCount();
        for (int i = 0; i < _iRecordNum; ++i)
        {
            int _q = (int)_Data.GetDataByNumber(i, WDB_EquipRefactor.Quality);
            if (_q != _irQuality)
            {
                continue;
            }
            int _p = (int)_Data.GetDataByNumber(i, WDB_EquipRefactor.PrefixLevel);
            if (_p != _irPrefixlevel)
            {
                continue;
            }
            int _l = (int)_Data.GetDataByNumber(i, WDB_EquipRefactor.EquiLvMin);
            int _l2= (int)_Data.GetDataByNumber(i, WDB_EquipRefactor.EquiLvMax);
           
            int _irLevel = equip.GetUseLevel();
            // Both ends are inclusive: use level 30 matches a row with range 30 to 39 and also one
            // with range 20 to 30, and the earlier row wins.
            if (_irLevel <= _l2 && _irLevel >= _l)
                return _Data.GetDataByNumber(i);
        }
        // With no matching row, the last table row is used, so equipment outside every range still
        // gets a cost row.
        return _Data.GetDataByNumber(_iRecordNum - 1);

    }
}
