/// <summary>
/// Reads the up-star table row for one piece of equipment and derives its costs, success odds and
/// resolve values from it. The row is looked up by a record index equal to a star level: the
/// single-argument constructor takes the level after the current one, and the two-argument one
/// takes the given level. Gold and item costs are scaled by per-quality and per-part rates from
/// other tables. CheckEquipCanUpStar chains the max-level, gold and item checks before an upgrade.
/// </summary>
public class EquipUpStarManager {
    WDBSheetLine m_RightLine;
    CItem m_Equip;
    public EquipUpStarManager(CItem equip) {
        m_Equip = equip;
        m_RightLine = GetEquipUpStarRightLine(equip, equip.Mutable.StrLevel + 1);
    }

    public EquipUpStarManager(CItem equip, int level) {
        m_Equip = equip;
        m_RightLine = GetEquipUpStarRightLine(equip, level);
    }

    public WDBSheetLine RightLine {
        get { return m_RightLine; }
    }

    public CItem Equip {
        get { return m_Equip; }
        set { m_Equip = value; }
    }

    public long GetItemId() {
        return m_Equip.m_lItemID;
    }

    public static int GetLuckyRunProbabilityPromote(CItem lucky) {
        if (lucky == null) {
            return 0;
        }
        int probabilityPromote = 0;
        if (lucky != null) {
            // Every lucky-rune row is scanned with no early exit, so if several rows share the
            // rune's id, the last one's LuckyNum is returned; no match gives 0.
            int luckyRuneCount = CDataMgr.EquipUpStarLucky.GetRecordCount();
            for (int i = 0; i < luckyRuneCount; i++) {
                WDBSheetLine luckyRune = CDataMgr.EquipUpStarLucky.GetDataByNumber(i);
                if (luckyRune.GetData<int>(EquipUpStarLuckyTableField.LuckyItemID) == lucky.GetID()) {
                    probabilityPromote = luckyRune.GetData<int>(EquipUpStarLuckyTableField.LuckyNum);
                }
            }
        }
        return probabilityPromote;
    }

    public int GetCostItemId() {
        if (m_RightLine != null) {
            return m_RightLine.GetData<int>(CEquipUpStarTableField.CostItem);
        }
        return -1;
    }

    public int GetCostItemCount() {
        if (m_RightLine != null) {
            int costCountConfig = m_RightLine.GetData<int>(CEquipUpStarTableField.CostItemNum);
            int qualityRate = GetQualityRate();
            // The configured count is scaled by the quality rate over Client.TENTHOUSAND and
            // rounded to the nearest whole number.
            return (int)System.Math.Round(costCountConfig * qualityRate / (float)Client.TENTHOUSAND);
        }
        return 0;
    }

    public string GetUpStarProbabilityStr(CItem luckyRune = null) {
        // This fail bonus is only appended to the text as a green "(+N%)" suffix and is not added
        // into the capped percentage.
        int failUpgradePro = (m_Equip as CEquipItem).UpgradeFailCount * CDataMgr.GetGameConfigByIndex(67) / 100;
        int upStarProbability = m_RightLine != null ? m_RightLine.GetData<int>(CEquipUpStarTableField.UpStarPro) : 0;
        upStarProbability += GetLuckyRunProbabilityPromote(luckyRune);
        // UpStarPro plus the rune bonus is held in hundredths of a percent: 7550 becomes 75 by
        // integer division, and anything above 10000 shows as 100%.
        int probabiliy = upStarProbability / 100;
        probabiliy = probabiliy > 100 ? 100 : probabiliy;
        string probabiliyStr = probabiliy + "%";
        if (failUpgradePro > 0) {
            probabiliyStr += ColorOperation.MakeGreenColor("(+" + failUpgradePro + "%)");
        }

        return probabiliyStr;
    }

    public int GetUpStarProbability() {
        if (m_RightLine != null) {
            return m_RightLine.GetData<int>(CEquipUpStarTableField.UpStarPro);
        }
        return 0;
    }

    public int GetGoldCost() {
        if (m_RightLine != null) {
            int moneyCost = m_RightLine.GetData<int>(CEquipUpStarTableField.Money0);
            moneyCost = (int)System.Math.Floor(moneyCost * (GetEquipPartRate(m_Equip as CEquipItem) / (float)Client.TENTHOUSAND) * (GetQualityRate() / (float)Client.TENTHOUSAND));
            return moneyCost;
        }
        return 0;
    }

    public int GetFailReturnGoldCount() {
        int costGold = GetGoldCost();
        int returnRate = CDataMgr.GetGameConfigByIndex(66);
        // Rounds up: a 600 gold cost with a return rate of 5000 gives ceil(600 × 5000 / 10000) =
        // 300.
        return (int)System.Math.Ceiling(costGold * returnRate / 10000f);
    }

    public int GetMoney1() {
        if (m_RightLine != null) {
            return m_RightLine.GetData<int>(CEquipUpStarTableField.Money1);
        }
        return 0;
    }

    public int GetResolveGetItemCount() {
        if (m_RightLine != null) {
            return m_RightLine.GetData<int>(CEquipUpStarTableField.ResolveNum0);
        }
        return 0;
    }

    public int GetQualityRate() {
        int qualityRate = CDataMgr.EquipQuality.GetData<int>(m_Equip.GetQuality(), WDB_EquipQualityRate.QualityNum);
        return qualityRate;
    }

    public static int GetEquipPartRate(CEquipItem equip) {
        int equipPartId = equip.GetPartId();
        int equipPartRate = CDataMgr.EquipMasterICON.GetData<int>(equipPartId, WDB_MasterIconField.PartNum);
        return equipPartRate;
    }

    public bool CheckEquipCanUpStar() {
        // Checks run in order and stop at the first failure; the max-level case shows a tip, and
        // an item shortage opens the quick-buy window for the cost item.
        if (m_Equip.Const.GetMaxStrLevel() <= m_Equip.Mutable.StrLevel) {
            var tip = CDataMgr.GetText(30017);
            Client.DoTishiCentre(0, tip, 1);
            return false;
        }

        if (!MoneyTypeAndCount.CheckMoneyIsEnough(MoneyCostType.Gold, GetGoldCost()))
            return false;

        int costItemId = GetCostItemId();
        int costItemCount = GetCostItemCount();
        if (!ItemIdAndCount.CheckItemIsEnough(costItemId, costItemCount)) {
            ClientOperator.DoItemQuickBuyUI(costItemId);
            return false;
        }

        return true;
    }

    WDBSheetLine GetEquipUpStarRightLine(CItem equip, int level) {
        // The equipment argument is not used; the row is picked purely by level as a record index.
        return CDataMgr.EquipUpStar.GetDataByNumber(level);
    }
}
