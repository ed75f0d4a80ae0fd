/*
 * Lucky-item cell for the up-star screen whose tooltip holds only the cancel button added by
 * AddTipsCancleBtn.
 */
using System.Collections.Generic;

/// <summary>
/// 升星放入幸运物品
/// </summary>
public class EquipUpStarLuckyRuneCell : EquipBaseCancleItemCell
{
    protected override List<ToolTipButton> DoAddCustomToolTipsBtn()
    {
        List<ToolTipButton> listBtn = new List<ToolTipButton>();
        AddTipsCancleBtn(ref listBtn);
        return listBtn;
    }
}
