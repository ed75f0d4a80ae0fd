/*
 * Reward item slot whose click opens a tooltip with only a cancel button; the click does nothing
 * while wk is null.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 物款物品框，会根据情况显示对应数量，和TooTips
/// </summary>
public class FriendInviteAwardItemCell : ItemCellData
{
    protected virtual void OnClick()
    {
        if (wk == null)
        {
            return;
        }
        CustomToolTips(DoAddCustomToolTipsBtn());
    }

    protected override List<ToolTipButton> DoAddCustomToolTipsBtn()
    {
        List<ToolTipButton> lst = new List<ToolTipButton>();
        AddTipsCancleBtn(ref lst);
        return lst;
    }
}
