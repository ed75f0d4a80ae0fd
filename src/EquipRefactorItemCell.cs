/*
 * Bag cell on the refactor screen: for items with function 20 the tooltip adds a button that
 * passes the item to Client.DoPutRefactorItem, and every tooltip gets a cancel button.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipRefactorItemCell : EquipBaseItemCell {

  void EquipRefactor(CItemProto item) {
    Client.DoPutRefactorItem(item as CItem);
  }

  protected override List<ToolTipButton> DoAddCustomToolTipsBtn() {
    List<ToolTipButton> toolTips = new List<ToolTipButton>();
    if (wk.GetFunction() == 20) {
      AddTipsCustomBtn(ref toolTips, 
        TipsCustomBtnText.DefaultText.DefaultText_228_EquipAttrChange,
        EquipRefactor);
    }
    AddTipsCancleBtn(ref toolTips);
    return toolTips;
  }
}
