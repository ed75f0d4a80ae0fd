/*
 * Gift item slot whose click opens a tooltip with a text 7332 present button and a cancel button;
 * presenting passes the item, cast to CItem, to Client.DoPresentGift.
 */
using UnityEngine;
using System.Collections.Generic;

public class FriendPresentGiftItemCell : ItemCellData
{
    protected virtual void OnClick()
    {
        if (wk == null)
        {
            return;
        }
        CustomToolTips(DoAddCustomToolTipsBtn());
    }

    private void DoPresent(CItemProto item)
    {
        if (item == null)
        {
            return;
        }
        Client.DoPresentGift(item as CItem);
    }

    protected override List<ToolTipButton> DoAddCustomToolTipsBtn()
    {
        List<ToolTipButton> lst = new List<ToolTipButton>();
        AddTipsCustomBtn(ref lst, 7332, DoPresent, string.Empty);
        AddTipsCancleBtn(ref lst);
        return lst;
    }
}
