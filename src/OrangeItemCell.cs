/*
 * Item cell whose tooltip offers a select button and a cancel button; selecting puts the item into
 * the orange combine.
 */
using UnityEngine;
using System.Collections.Generic;


public class OrangeItemCell : EquipBaseItemCell
{
    void SelectItem(CItemProto item)
    {
		// Function code 20 goes to the combine-item slot, and any other code goes to the formula
		// slot.
		if(item.GetFunction() == 20)
		{
			Client.DoPutOrangeCombineItem((object)item as CItem);
		}
		else
		{
			Client.DoPutOrangeFormulal((object)item as CItem);
		}
    }

    protected override List<ToolTipButton> DoAddCustomToolTipsBtn()
    {
        List<ToolTipButton> buttons = new List<ToolTipButton>();
        AddTipsCustomBtn(ref buttons, 4, SelectItem,string.Empty);
        AddTipsCancleBtn(ref buttons);
        return buttons;
    }

}
