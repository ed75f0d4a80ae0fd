/*
 * Shows one award row: a group label, progress toward a required count, and the award item.
 * SetItemData stores the index, callback, group and total, and then RefreshItemData clamps the
 * current count, picks a colour and rebuilds the label. Later RefreshItemData calls update only
 * the progress. OnAwardBtn passes the index and the completion flag to the stored callback.
 */
using UnityEngine;

public class TaLuoAwardCellController : MonoBehaviour {

    public delegate void OnBtnClickHandle(int pos,bool sucss);
    public UILabel Lbl_Group;
    public EquipBaseItemCell AwardItemCell;

    private int mCurIndex;
    public int CurIndex
    {
        get
        {
            return mCurIndex;
        }
    }

    private int mCurCount;
    private int mTotleCount;
    public int TotleCount
    {
        get
        {
            return mTotleCount;
        }
    }

    private int mGroup;
    public int Group
    {
        get
        {
            return mGroup;
        }
    }

    /// <summary>
    /// True only when the clamped count equals the total; it is handed to the click callback.
    /// </summary>
    private bool bSucssChange;

    private OnBtnClickHandle mClickHandle;

    public void SetItemData(int index,OnBtnClickHandle handle,int group,int curcount,int totleCount,int awardId)
    {
        mCurIndex = index;
        mClickHandle = handle;
        mGroup = group;
        mTotleCount = totleCount;

        // Must come after group and total are assigned, because RefreshItemData reads both.
        RefreshItemData(curcount);

        CItem awardItem = new CItem(awardId, 0);
        AwardItemCell.SetItem(awardItem);
    }

    public void RefreshItemData(int count)
    {
        // Counts above the total are clamped, so 7 of 5 shows as 5/5 and counts as complete.
        mCurCount = (count > mTotleCount) ? mTotleCount : count;

        string mColor = string.Empty;
        if (mCurCount == mTotleCount)
        {
            mColor = "6fff21";
            bSucssChange = true;
        }
        else
        {
            mColor = "ff0000";
            bSucssChange = false;
        }

        string mGroupText = string.Empty;
        // Groups 1 and 2 have their own text; any other value, including 0, uses a third text.
        if (mGroup == 1)
        {
            mGroupText = CDataMgr.GetText(EClientText.E_CT_7173);

        }
        else if (mGroup == 2)
        {
            mGroupText = CDataMgr.GetText(EClientText.E_CT_7174);

        }
        else
        {
            mGroupText = CDataMgr.GetText(EClientText.E_CT_7180);
        }

        // Only the current count is wrapped in colour tags. With a total of 5 and a count of 3,
        // the suffix is x5 ([ff0000]3[-]/5).
        string totleCountText = "x" + mTotleCount.ToString()  + " (" + string.Format("[{0:s}]{1:d}{2:s}", mColor, mCurCount, "[-]")
                             +"/" + mTotleCount.ToString() + ")";
        Lbl_Group.text = mGroupText + totleCountText;
    }
	
	void OnAwardBtn()
    {
        // Until SetItemData supplies a callback, clicks do nothing.
        if (mClickHandle != null)
        {
            mClickHandle(mCurIndex,bSucssChange);
        }
    }
}
