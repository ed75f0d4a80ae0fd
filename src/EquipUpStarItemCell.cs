/*
 * Equipment cell for the up-star screen; clicking an equipment item, or opening its tooltip,
 * passes the cell's item to Client.DoPutUpStarEquip.
 */
using System.Collections.Generic;

/// <summary>
/// 装备功能部分的装备格子
/// </summary>
public class EquipUpStarItemCell : EquipBaseItemCell
{
	/// <summary>
	/// 快速放入装备
	/// </summary>
	/// <param name="item"></param>
	private void EquipUpStar(CItemProto item)
	{
        // Casts the cell's own wk, not the item argument.
        Client.DoPutUpStarEquip(wk as CItem);
	}
	protected override void OnClick()
	{
		if (wk == null) return;
		if (wk.IsEquip() == true)
		{
			EquipUpStar(wk);
		}
	}

    protected override List<ToolTipButton> DoAddCustomToolTipsBtn()
    {
		// Opening the tooltip puts the item in at once; the returned list is empty.
		if (wk.IsEquip() == true)
		{
			EquipUpStar(wk);
		}

        List<ToolTipButton> listBtn = new List<ToolTipButton>();
        return listBtn;
    }
}
