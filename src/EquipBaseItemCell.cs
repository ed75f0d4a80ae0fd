/*
 * Item cell for equipment that keeps its item in wk and, when clicked, opens a tooltip built from
 * an overridable button list.
 */
using System.Collections.Generic;
using UnityEngine;

public class EquipBaseItemCell : ItemCellData
{
    public CItem GetItem() 
    {
        // Returns null when wk holds something other than a CItem.
        return wk as CItem;
    }

    public virtual void SetItem(CItem item)
    {
        IsHowEquipCornorShow = true;
        SetItemData(item);
    }

    public void SetItemCountStr(string text)
    {
        UILabel mText = GetItemCountLable();
        if (mText == null)
            return;
        mText.text = text;
    }
    protected virtual void OnClick()
    {
        if (wk == null)
            return;
        // Because the call is virtual, subclasses such as EquipBaseCancleItemCell supply their own
        // buttons.
        CustomToolTips(this.DoAddCustomToolTipsBtn());
    }
    protected override List<ToolTipButton> DoAddCustomToolTipsBtn()
    {
        List<ToolTipButton> btnList = new List<ToolTipButton>();
        AddTipsCancleBtn(ref btnList);
        return btnList;
    }
}
