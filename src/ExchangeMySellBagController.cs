/*
 * Sell-picker bag that lists the main bag's unbound items and uses ExchangeMySellBagCell for each
 * slot. Fetching the cell type also closes the BagBackground.
 */
using System;
using System.Collections.Generic;
public class ExchangeMySellBagController : EquipBaseBagController
{
    protected override List<CItem> GetAllNeedItemFromBag()
    {
        return Client.Inventory.GetMainBag().GetGetUnBindItem();
    }

    protected override Type GetItemCellComponentType()
    {
        BagBackground bg = GetComponent<BagBackground>();
        bg.CloseBackGround();
        return typeof(ExchangeMySellBagCell);
    }

}
