/*
 * Tooltip cell for a skill-book item. Its tooltip offers a custom button, which sends the item's
 * id as a mercenary skill-use request, and a cancel button.
 */
using UnityEngine;
using System.Collections.Generic;

//雇佣兵技能书tips
public class MercenarySkillItemCell : EquipBaseItemCell 
{
	private void Skill(CItemProto item)
    {
		int nMercenaryItemId = (item as CItem).GetID();
        CClientSendMessage.SendMercenarySkillUseItem(nMercenaryItemId);
    }
	
	public override void SetItem(CItem item)
	{
		SetItemData(item);
	}
	
	protected override List<ToolTipButton> DoAddCustomToolTipsBtn()
    {
        List<ToolTipButton> showList = new List<ToolTipButton>();
		AddTipsCustomBtn(ref showList, 204, Skill, string.Empty);
        AddTipsCancleBtn(ref showList);
		return showList;
    }
}
