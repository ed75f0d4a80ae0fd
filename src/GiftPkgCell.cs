/*
 * Shows one charge-activity tier: its description with current progress, the award items, and
 * either a claim button or a recharge button. SetDate stores the activity info and tier condition
 * and rebuilds everything; RefreshUI writes the labels and award cells and then calls RefreshBtn.
 * Both compare total_amount with condition_value, so a tier counts as reached when the total is at
 * least the value.
 */
using UnityEngine;

public class GiftPkgCell : MonoBehaviour 
{
    public UILabel mCellDesc;
    public UILabel mCellConditionLbl;
    public UILineFlowLayout mAwardItemParent;
    public GameObject mAwardCellPrefab;
    public UIImageButton mDrawBtn;
    public UIImageButton mGoChargeBtn;

    private net_protocol.PBActivityChargeInfo mActivityInfo;
    private net_protocol.PBActivityChargeCondition mCellCondition;

    public void SetDate(net_protocol.PBActivityChargeInfo info, net_protocol.PBActivityChargeCondition condition)
    {
        mActivityInfo = info;
        mCellCondition = condition;
        RefreshUI(); 
    }

    private void RefreshUI()
    {
        // Reached tiers get the progress suffix in green; for total 50 and value 100 the text ends
        // in " (50/100)" uncolored.
        if (mActivityInfo.total_amount >= mCellCondition.condition_value)
        {

            mCellDesc.text = mCellCondition.description + ColorOperation.MakeGreenColor(string.Format(" ({0:d}/{1:d})", mActivityInfo.total_amount, mCellCondition.condition_value));
        }
        else
        {
            mCellDesc.text = mCellCondition.description + string.Format(" ({0:d}/{1:d})", mActivityInfo.total_amount, mCellCondition.condition_value);
        }
        mCellConditionLbl.text = string.Format("({0:d}/{1:d})", mActivityInfo.total_amount, mCellCondition.condition_value);
        // Empties the layout's child list before adding one cell per award; mRefreshCount is
        // incremented once, after all cells are added.
        mAwardItemParent.childrens.Clear();
        for (int i = 0; i < mCellCondition.awards.Count; i++)
        {
            GameObject awardCell = NGUITools.AddChild(mAwardItemParent.gameObject, mAwardCellPrefab);
            GameObjectOperator.SetGameObjectActive(awardCell);
            // param1 is cast to int as the item id, and param2 is passed as the second CItem
            // argument.
            awardCell.GetComponent<ItemCellData>().SetItemData(new CItem((int)mCellCondition.awards[i].param1, mCellCondition.awards[i].param2));
            mAwardItemParent.AddChild(awardCell, false);
        }
        mAwardItemParent.mRefreshCount++;

        RefreshBtn();
    }

    private void RefreshBtn()
    {
        // Both buttons are hidden first so that exactly one is shown after the branch.
        GameObjectOperator.SetGameObjectUnActive(mDrawBtn);
        GameObjectOperator.SetGameObjectUnActive(mGoChargeBtn);
        if (mActivityInfo.total_amount >= mCellCondition.condition_value)
        {
            GameObjectOperator.SetGameObjectActive(mDrawBtn);
            // When isAward is false, the draw button stays visible but disabled, its
            // LocalizationLabelText is turned off and its label is set to client text 3029.
            if (!mCellCondition.isAward)
            {
                mDrawBtn.enable = false;
                LocalizationLabelText local = mDrawBtn.GetComponentInChildren<LocalizationLabelText>();
                if (local != null)
                {
                    local.enabled = false;
                }
                mDrawBtn.GetComponentInChildren<UILabel>().text = CDataMgr.GetText(3029);
                mDrawBtn.enable = false;
            }
        }
        else
        {
            GameObjectOperator.SetGameObjectActive(mGoChargeBtn);
        }
    }

    private void OnGoChargeBtn()
    {
        Client.DoOpenVipUI();
    }

    private void OnDrawAwardBtn()
    {
        // Opens the LoginAward node and selects the crash activity award tab rather than sending a
        // claim from this cell.
        GameObject mdorn = Client.DoUINodeShow("LoginAward", true);
        AwardUI award = mdorn.GetComponentInChildren<AwardUI>();
        award.ChooseAward(AwardMaxType.Award_Type_Crash, AwardMinType.Award_Type_CrashAct);
    }
}
