/*
 * Equipment cell for the wash screen. Its tooltip offers custom button 228 only for items whose
 * function is CITEM_FUNC_WASH_ZIZHI, then always the cancel button. Choosing 228 passes the item
 * to Client.DoPutWashItem.
 */
using System.Collections.Generic;

/// <summary>
/// 装备洗练的item
/// </summary>
public class EquipWashItemCell : EquipBaseItemCell
{
    /// <summary>
    /// 装备洗练
    /// </summary>
    /// <param name="item"></param>
    private void EquipWash(CItemProto item)
    {
        Client.DoPutWashItem(item as CItem);
    }

    protected override List<ToolTipButton> DoAddCustomToolTipsBtn()
    {
        List<ToolTipButton> listBtn = new List<ToolTipButton>();
        if (wk.GetFunction() == (int)CItemType.CITEM_FUNC_WASH_ZIZHI)
        {
			AddTipsCustomBtn(ref listBtn,228, new ToolTipButtonCallback(EquipWash), string.Empty);
        }
        
        AddTipsCancleBtn(ref listBtn);
        return listBtn;
    }


}
