/*
 * Gem cell in the break bag. A click opens a tooltip whose single button (text 47565) passes this
 * cell's item to Client.DoPutDistillGem.
 */
using System.Collections.Generic;
using UnityEngine;

public class DiamondBreakItemCell : EquipBaseItemCell
{
    protected override void OnClick()
    {
        ToolTips();
    }

    protected override List<ToolTipButton> DoAddDiamondDistillToolTipsBtn()
    {
        List<ToolTipButton> tipsBtns = new List<ToolTipButton>();

        AddTipsDistillBtn(ref tipsBtns, 47565, DoDistillGem, string.Empty);
        return tipsBtns;
    }

    /// <summary>
    /// The item parameter is ignored. The cell's own wk is cast and forwarded, and nothing happens
    /// if wk is null.
    /// </summary>
    void DoDistillGem(CItemProto item)
    {
        if (wk != null)
        {
            Client.DoPutDistillGem(wk as CItem);
        }
    }
}
