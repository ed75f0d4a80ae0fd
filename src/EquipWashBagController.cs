/*
 * Builds the item list for the wash bag. It gathers equipment bag and current mercenary bag
 * equipment from GetWashEquipListByQuality(3), then adds main-bag items with the wash function
 * type and main-bag equipment of quality 3. EquipWashItemCell is used to display the cells.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class EquipWashBagController : EquipBaseBagController
{
    protected override List<CItem> GetAllNeedItemFromBag()
    {
        List<CItem> washList = Client.Inventory.GetEquipBag().GetWashEquipListByQuality(3);	// 获取洗炼列表
        List<CItem> swl = new List<CItem>();
        foreach(CContainer con in Client.Inventory.GetCurrentMercenaryBag())
        {
            foreach (CItem item in con.GetWashEquipListByQuality(3))
            {
                swl.Add(item);
            }
        }
        washList = ItemListCombine(washList, swl);
        // 加上洗炼符
        washList = ItemListCombine(washList, Client.Inventory.GetMainBag().GetItemListByFunction((int)CItemType.CITEM_FUNC_WASH_ZIZHI));
        washList = ItemListCombine(washList, Client.Inventory.GetMainBag().GetEquipByQuality(3));
        // Equipment without random attributes is dropped, while non-equipment entries such as wash
        // items are kept. The --i after RemoveAt re-checks the element that shifted into slot i,
        // so it is not skipped.
        for (int i = 0; i < washList.Count; i++)
        {
            if (!(washList[i] is CEquipItem))
            {
                continue;
            }
            CEquipItem ci = washList[i] as CEquipItem;
            if (ci.EquipRandom == null || ci.EquipRandom.RandomAttrs == null || ci.EquipRandom.RandomAttrs.Count == 0)
            {
                washList.RemoveAt(i);
                --i;
            }
        }
        return washList;
    }
  

    protected override Type GetItemCellComponentType()
    {
        return typeof(EquipWashItemCell);
    }
}
