/*
 * Cancel cell that withdraws its item from resolving through Client.DoCancleResolveEquip.
 */
using UnityEngine;

public class EquipResolveCancleItemCell : EquipBaseCancleItemCell {

  protected override void OnCancleItem(CItemProto item) {
    Client.DoCancleResolveEquip(item as CItem);
  }

}
