using UnityEngine;

/// <summary>
/// A tier of the recharge rebate: the tier's text with the total recharged against what it asks,
/// its award items, and the go-charge button while the tier is not reached.
/// </summary>
public class RechargeAwardCell : MonoBehaviour
{
    public UILabel mCellDesc;
    public UILineFlowLayout mAwardItemParent;
    public GameObject mAwardCellPrefab;
    public GameObject mGoChargeBtn;
    public GameObject mReachedSign;

    public void SetDate(net_protocol.PBActivityChargeCondition condition, int totalAmount, string description)
    {
        bool reached = totalAmount >= condition.condition_value;
        string progress = string.Format(" ({0:d}/{1:d})", totalAmount, condition.condition_value);
        mCellDesc.text = condition.description + (reached ? ColorOperation.MakeGreenColor(progress) : progress);

        mAwardItemParent.childrens.Clear();
        for (int i = 0; i < condition.awards.Count; i++)
        {
            GameObject awardCell = NGUITools.AddChild(mAwardItemParent.gameObject, mAwardCellPrefab);
            GameObjectOperator.SetGameObjectActive(awardCell);
            awardCell.GetComponent<ItemCellData>().SetItemData(new CItem((int)condition.awards[i].param1, condition.awards[i].param2));
            mAwardItemParent.AddChild(awardCell, false);
        }
        mAwardItemParent.mRefreshCount++;

        mGoChargeBtn.SetActive(!reached);
        mReachedSign.SetActive(reached);
    }

    private void OnGoChargeBtn()
    {
        Client.DoOpenVipUI();
    }
}
