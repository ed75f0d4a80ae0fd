/*
 * Fills one award cell from a charge condition: the label shows the condition's description, and
 * one item cell is added to the flow layout for each award.
 */
using UnityEngine;

/// <summary>
/// An award of the single recharge activity: what one recharge of the amount asked gives.
/// </summary>
public class SingleRechargeCell : MonoBehaviour
{
    public UILabel mCellDesc;
    public UILineFlowLayout mAwardItemParent;
    public GameObject mAwardCellPrefab;

    public void SetDate(net_protocol.PBActivityChargeCondition item, string description)
    {
        mCellDesc.text = item.description;
        // The layout's child list is cleared first, so awards from an earlier call are not laid
        // out again with the new ones.
        mAwardItemParent.childrens.Clear();
        for (int i = 0; i < item.awards.Count; i++)
        {
            GameObject awardCell = NGUITools.AddChild(mAwardItemParent.gameObject, mAwardCellPrefab);
            GameObjectOperator.SetGameObjectActive(awardCell);
            // Each award becomes a CItem from its param1, cast to int, and its param2.
            awardCell.GetComponent<ItemCellData>().SetItemData(new CItem((int)item.awards[i].param1, item.awards[i].param2));
            mAwardItemParent.AddChild(awardCell, false);
        }
        // The refresh count is raised once, after all award cells have been added, rather than
        // once per cell.
        mAwardItemParent.mRefreshCount++;
    }

    private void OnGoChargeBtn()
    {
        Client.DoOpenVipUI();
    }
}
