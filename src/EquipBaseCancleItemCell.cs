/*
 * Equipment cell whose tooltip shows a custom button wired to OnCancleItem, followed by the cancel
 * button.
 */
using System.Collections.Generic;

public class EquipBaseCancleItemCell :EquipBaseItemCell
{
    /// <summary>
    /// Empty here, so subclasses override it to act on the chosen item.
    /// </summary>
    protected virtual void OnCancleItem(CItemProto item)
    {
        
    }

    protected override List<ToolTipButton> DoAddCustomToolTipsBtn()
    {
        List<ToolTipButton> custom = new List<ToolTipButton>();
        AddTipsCustomBtn(ref custom, 205, OnCancleItem, string.Empty);
        AddTipsCancleBtn(ref custom); 
        return custom;
    }
}
