/*
 * Shows one presentable gift: its item slot, item name and cost as a number.
 */
using UnityEngine;

public class FriendPresentGiftCell : MonoBehaviour
{
    public FriendPresentGiftItemCell ItemCell;
    public UILabel NameLbl;
    public UILabel CostLbl;

    public void SetGiftInfo(CItem item, int cost)
    {
        ItemCell.SetItemData(item);
        NameLbl.text = item.GetName();
        CostLbl.text = cost.ToString();
    }
}
