/*
 * Resolve bag cell: for items with function 20, a click or the tooltip button passes the item to
 * Client.DoPutResolveEquip, and every tooltip gets a cancel button.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipResolveItemCell : EquipBaseItemCell {

  void EquipResolve(CItemProto item) {
    Client.DoPutResolveEquip(item as CItem);
  }

  protected override void OnClick() {
    if (wk != null && wk.GetFunction() == 20) {
      EquipResolve(wk);
    }
  }

  protected override List<ToolTipButton> DoAddCustomToolTipsBtn() {
    List<ToolTipButton> toolTips = new List<ToolTipButton>();
    if (wk.GetFunction() == 20) {
      AddTipsCustomBtn(ref toolTips, 
          TipsCustomBtnText.DefaultText.DefaultText_228_EquipAttrChange,
          EquipResolve);
    }
    AddTipsCancleBtn(ref toolTips);
    return toolTips;
  }
}
