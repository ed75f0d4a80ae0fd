/*
 * Bag cell for fairy equipment whose click opens the shared tooltip with only a sell button, and
 * does nothing while wk is null.
 */
using UnityEngine;
using System.Collections.Generic;

internal class FairyEquipItemCell : EquipBaseItemCell {

    override protected void OnClick()
    {
        if (wk == null) { return; }
        CustomToolTips (DoAddCustomToolTipsBtn ());
    }

    override protected List<ToolTipButton> DoAddCustomToolTipsBtn()
    {
        List<ToolTipButton> buttons = new List<ToolTipButton> ();
        //添加出售button
        AddTipsSellBtn(ref buttons);
        return buttons;
    }


}
