using UnityEngine;

/// <summary>
/// Removes an item from the refactor slot.
/// </summary>
public class EquipRefactorCancleItemCell : EquipBaseCancleItemCell {

  protected override void OnCancleItem(CItemProto item) {
    Client.DoCancleRefactorEquip(item as CItem);
  }

}
