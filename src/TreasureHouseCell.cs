using UnityEngine;

/// <summary>
/// A good of the treasure house: its price, and the buy button that pays it (the answer updates the
/// good through TreasureHouseBuy).
/// </summary>
public class TreasureHouseCell : MonoBehaviour
{
    public UILabel mCostLbl;

    private net_protocol.PBChargeShop mItem;
    private int mSlotIndex;

    public void SetDate(net_protocol.PBChargeShop item, string description, int slotIndex)
    {
        mItem = item;
        mSlotIndex = slotIndex;
        mCostLbl.text = item.cost_value.ToString();
    }

    private void OnBuyBtn()
    {
        Client.RechargeMgr.curSelSlotIndex = mSlotIndex;
        CClientSendMessage.SendTreasureHouseBuyMsg(mItem.cost_type, mItem.cost_value);
    }
}
