/*
 * Fills one row of the equipment-craft material list with an icon, the name with an owned/required
 * count, and a short description. A click asks the guide view to open a battle tied to the
 * material. EquipCraftUIController creates the row with OnSetData and later refreshes it with
 * ResetData.
 */
using System;
using UnityEngine;

public class EquipCraftMaterialCellController : MonoBehaviour
{
    public UIDragObject drag;
    public ItemCellProto icon;
    public UILabel desc_1;
    public UILabel desc_2;
    private CItemProto matItem;
    private GuideViewController guide;
    public void OnSetData(GuideViewController guide_view,Transform parent, CItemProto item, int currentCount, int maxCount)
    {
        // Dragging the row moves the whole list transform, not the row alone.
        drag.target = parent;
        guide = guide_view;
        ResetData(item, currentCount, maxCount);
    }

    public void ResetData(CItemProto item, int currentCount, int maxCount)
    {
        icon.SetItemProto(item);
        // When fewer are owned than required, the owned count is wrapped in red color markup. For
        // example, 2 of 5 renders as [ff0000]2[-]/5.
        if (currentCount >= maxCount)
        {
            desc_1.text = string.Format("{0}   {1:d}/{2:d}",item.GetColorName() ,currentCount, maxCount);
        }
        else
        {
            desc_1.text = string.Format("{0}   [ff0000]{1:d}[-]/{2:d}",item.GetColorName(), currentCount, maxCount);
        }
        // Items with function code 20 that are CItem instances show their craft level string.
        // Items with that code that are not CItem show the full description.
        if (item.GetFunction() == 20)
        {
            var equip_data = item as CItem;
            if (null == equip_data)
            {
                desc_2.text = item.GetDesc();
            }
            else
            {
                desc_2.text = (equip_data as CEquipItem).GetEquipCraftDataLevelString();
            }    
        }
        else
        {
            // Other descriptions are cut before the first '['. An index of 0, or no bracket at
            // all, keeps the whole text; for example, "Ore[x]" becomes "Ore".
            int index = item.GetDesc().IndexOf(@"[");
            if (index>0)
                desc_2.text = item.GetDesc().Substring(0,index);
            else
                desc_2.text = item.GetDesc();
        }
        matItem = item;
    }

    public void OnClick()
    {
        if (null != matItem)
        {
            // Column 1 of the material's row is read as a battle id. A missing row and a refusal
            // from the guide both show the same system text.
            WDBSheetLine t = CDataMgr.GSMaterial.GetData(matItem.GetID());
            if (null != t)
            {
                int battle_global_id = (int)t.GetData(1);
                if (!guide.OpenMatBattle(battle_global_id))
                {
                    Client.ShowSystemText(EClientText.E_CT_110);
                }
            }
            else
            {
                Client.ShowSystemText(EClientText.E_CT_110);
            }
        }
    }
}
