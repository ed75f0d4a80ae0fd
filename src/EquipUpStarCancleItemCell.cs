/*
 * Cancel cell that withdraws its item from star-up through Client.DoCancleUpStarEquip.
 */
using UnityEngine;

public class EquipUpStarCancleItemCell : EquipBaseCancleItemCell {

  protected override void OnCancleItem(CItemProto item) {
    Client.DoCancleUpStarEquip(item as CItem);
  }


}
