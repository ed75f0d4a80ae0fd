/*
 * Works out what dismantling one piece of equipment yields. The constructor picks the
 * resolve-table row from the equipment's quality and use level, and GetResolveItemList reads the
 * item slots from that row. Items whose function is 518 get extra count from an EquipUpStarManager
 * built at the equipment's current star level. GetResolveGetoldCountStr uses that same manager to
 * derive a money amount and adds the item's price.
 */
using System.Collections.Generic;
using System;
public class EquipResolveItem {
    WDBSheetLine mRightLine;
    CItem m_Equip;

    public EquipResolveItem(CItem equip) {
        m_Equip = equip;
        mRightLine = GetRightLine(equip);
    }

    public CItem Equip {
        get { return m_Equip; }
    }

    public WDBSheetLine RightLine {
        get { return mRightLine; }
    }

    public string GetResolveGetoldCountStr() {
        CEquipItem equip = m_Equip as CEquipItem;
        EquipUpStarManager man = new EquipUpStarManager(m_Equip, m_Equip.Mutable.StrLevel);
        int rate = man.GetQualityRate();
        int costMoney1 = man.GetMoney1();
        int partRate = EquipUpStarManager.GetEquipPartRate(equip);
        // Rates are out of 10000: Money1 2000, quality rate 15000 and part rate 5000 give
        // floor(2000 × 1.5 × 0.5) = 1500, then the item price is added.
        int getOldCount = (int)Math.Floor(costMoney1 * (rate / 10000f) * (partRate / 10000f));
        getOldCount += m_Equip.GetPrice();
        return Helper.GetBagItemNum(getOldCount);
    }

    int GetUpStarExtraItemCount() {
        EquipUpStarManager man = new EquipUpStarManager(m_Equip, m_Equip.Mutable.StrLevel);
        int qualityRate = man.GetQualityRate();
        int baseCount = man.GetResolveGetItemCount();
        int addCount = (int)Math.Floor(baseCount * (qualityRate / (float)Client.TENTHOUSAND));
        return addCount;
    }

    public List<ItemIdAndCount> GetResolveItemList() {
        List<ItemIdAndCount> list = new List<ItemIdAndCount>();
        for (int i = 0; i < CEquipResolveTableField.MAX_RESOVLE_ITEM; i++) {
            int itemId = mRightLine.GetData<int>(CEquipResolveTableField.ResolveItem[i, 0]);
            int itemCount = mRightLine.GetData<int>(CEquipResolveTableField.ResolveItem[i, 1]);
            // A -1 in either the id or the count column marks an unused slot, which is left out of
            // the list.
            if (itemId == -1 || itemCount == -1)
                continue;
            // This CItem is built only to read the function of the configured item id.
            CItem item = new CItem(itemId, 0);
            int function = item.GetFunction();
            if (function == 518) {
                itemCount += GetUpStarExtraItemCount();
            }

            list.Add(new ItemIdAndCount(itemId, itemCount));
        }

        return list;
    }

    WDBSheetLine GetRightLine(CItem equip) {
        WDBData data = CDataMgr.EquipResolve;
        int equipQua = equip.GetQuality();
        int greatestCount = data.GetRecordCount();
        // The first row whose quality equals the equipment's and whose inclusive [LvMin, LvMax]
        // range holds its use level wins; if no row matches, the table's last row is used.
        for (int i = 0; i < greatestCount; i++) {
            int tableQuality = (int)data.GetDataByNumber(i, CEquipResolveTableField.Quality);
            if (tableQuality != equipQua) {
                continue;
            }

            int lor = (int)data.GetDataByNumber(i, CEquipResolveTableField.LvMin);
            int hor = (int)data.GetDataByNumber(i, CEquipResolveTableField.LvMax);
            int useLv = equip.GetUseLevel();
            if (useLv <= hor && useLv >= lor) {
                return data.GetDataByNumber(i);
            }
        }

        return data.GetDataByNumber(greatestCount - 1);
    }
}
