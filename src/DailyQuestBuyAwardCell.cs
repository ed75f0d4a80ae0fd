/*
 * Shows one award option in the daily-quest finish window, and the cell works as one button in a
 * radio group of sibling cells. SetIndex fills the icon, rate, cost and flower count from the
 * DailyQuestBuy row keyed by the given index. Selecting a cell turns on its highlight, sends its
 * index to the target object as an OnSelectAward message, and clears the highlight on every
 * sibling cell.
 */
using UnityEngine;

public class DailyQuestBuyAwardCell : MonoBehaviour
{
    public ItemCellImageData mImage;

    public UISprite mSelectBack = null;

    public UILabel mAwardRateLbl = null;

    public Transform BlueGemCost;

    public UILabel VipLimiteLbl;

    public UILabel FlowerNum;

    /// <summary>
    /// Key into the DailyQuestBuy table given to SetIndex; it is sent back to mTarget when the cell
    /// is selected.
    /// </summary>
    private int mIndex = 0;

    private GameObject mTarget = null;

    private bool mSelected = false;

    private static readonly string ExpString = "Icon_Item_10068";
    private static readonly string GoldString = "Icon_Item_10064";

    public void SetIndex(int index, GameObject target)
    {
        mIndex = index;
        mTarget = target;
       
        // The rate label divides Num by 100 using integer division, so a Num of 15050 is shown as
        // "150%".
        int rate_per_person = CDataMgr.DailyQuestBuy.GetData<int>(index, WDB_DailyQuestBuy.Num);
        int blue = CDataMgr.DailyQuestBuy.GetData<int>(index, WDB_DailyQuestBuy.Cost);
        string title;
        if (Client.ClientRole.level < CDataMgr.GetGameConfigByIndex(96)) // 配置了GameConfig第96位.
        {
            mImage.SetImageData(ExpString);
            title = CDataMgr.GetText(41208);
        }
        else
        {
			mImage.SetImageData(GoldString);
			title = CDataMgr.GetText(41208);
		}
		mAwardRateLbl.text = ColorOperation.MakeGreenColor(rate_per_person / 100 + "%") + title;
		// Row 4 is gated by VIP: without EveryDayQuest the collider is turned off, so the cell
		// cannot be clicked, and the limit text takes the place of the cost.
		if (index == 4)
		{
			if (Client.VipMgr.Vip.EveryDayQuest)
			{
				gameObject.GetComponent<BoxCollider>().enabled = true;
				BlueGemCost.gameObject.SetActive(true);
				VipLimiteLbl.gameObject.SetActive(false);
			}
			else
			{
				VipLimiteLbl.text = ColorOperation.MakeYellowColor(CDataMgr.GetText(41207));
				BlueGemCost.gameObject.SetActive(false);
				gameObject.GetComponent<BoxCollider>().enabled = false;
			}
		}

        // A negative cost from the table is shown as 0.
        blue = blue > 0 ? blue : 0;
        BlueGemCost.GetChild(0).GetComponent<UILabel>().text = blue.ToString();
        // Flower_Num is divided by 10000 using integer division, so 25000 is shown as "x2".
        FlowerNum.text = "x" + (CDataMgr.DailyQuestBuy.GetData<int>(index, WDB_DailyQuestBuy.Flower_Num) / 10000).ToString();
    }

    void OnClick()
    {
        // Clicking the cell that is already selected does nothing, so the target is not sent the
        // same index again.
        if (!mSelected)
        {
            Set(true);
        }
    }

    void Set(bool state)
    {
        mSelected = state;
        
		if (mSelected)
		{
			GameObjectOperator.SetGameObjectActive(mSelectBack);
		}
		else
		{
			GameObjectOperator.SetGameObjectUnActive(mSelectBack);
		}


        if (mTarget != null && mSelected)
        {
            mTarget.SendMessage("OnSelectAward", mIndex, SendMessageOptions.DontRequireReceiver);
        }

        if (mSelected)
        {
            // Set(false) on the other cells only hides their highlight; it does not recurse,
            // because the loop runs only when a cell is being selected.
            DailyQuestBuyAwardCell[] cells = transform.parent.GetComponentsInChildren<DailyQuestBuyAwardCell>();
            for (int i = 0; i < cells.Length; ++i)
            {
                if (cells[i] != this)
                {
                    cells[i].Set(false);
                }
            }
        }
    }

}
