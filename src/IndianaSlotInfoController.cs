/*
 * Fills one Indiana reward slot: builds a CItem from the two award parameters and shows it with
 * its colored name.
 */
using UnityEngine;

public class IndianaSlotInfoController : MonoBehaviour 
{
    public ItemCellData item;
    public UILabel itemName;
    public UIRadioButton radioBtn;

    public void SetSlotInfo(int param1, int param2)
    {
        CItem cItem = new CItem(param1, param2);
        
        item.SetItemData(cItem);
        itemName.text = cItem.GetColorName();
    }
}
