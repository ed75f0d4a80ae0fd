/*
 * Fills the resolve screen's bag with blue-quality equipment plus items of functions 516 and 517,
 * merged through ItemListCombine, and shows each in an EquipResolveItemCell.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipResolveBagController : EquipBaseBagController {

  protected override List<CItem> GetAllNeedItemFromBag() {
    List<CItem> tempItemList = Client.Inventory.GetMainBag().GetEquipByQuality(ColorType.TYPE_BLUE);
    tempItemList = ItemListCombine(tempItemList, Client.Inventory.GetMainBag().GetItemListByFunction(516));
    tempItemList = ItemListCombine(tempItemList, Client.Inventory.GetMainBag().GetItemListByFunction(517));
    return tempItemList;
  }

  protected override System.Type GetItemCellComponentType() {
    return typeof(EquipResolveItemCell);
  }
}
