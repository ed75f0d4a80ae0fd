/*
 * Builds the item list for the upgrade-star bag by merging four sources with ItemListCombine:
 * equip-bag equipment asked for with quality 2, the same query on each current mercenary bag,
 * main-bag items of function 518, and main-bag equipment with quality 2. Its cells are built as
 * EquipUpStarItemCell.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EquipUpStarBagController : EquipBaseBagController
{
    protected override List<CItem> GetAllNeedItemFromBag()
    {
        List<CItem> fromMain = Client.Inventory.GetEquipBag().GetEquipByQuality(2);
        List<CItem> fromMercenary = new List<CItem>();
        foreach(var bag in Client.Inventory.GetCurrentMercenaryBag())
        {
            foreach(var item in bag.GetEquipByQuality(2))
            {
                fromMercenary.Add(item);
            }
        }
        fromMain = ItemListCombine(fromMain, fromMercenary);
        fromMain = ItemListCombine(fromMain, Client.Inventory.GetMainBag().GetItemListByFunction(518));
        
        fromMain = ItemListCombine(fromMain, Client.Inventory.GetMainBag().GetEquipByQuality(2));
        return fromMain;
    }

    protected override Type GetItemCellComponentType()
    {
        return typeof(EquipUpStarItemCell);
    }
}
