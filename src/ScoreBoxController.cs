/*
 * Drives one reward box on a score track. SetData assigns the box's zero-based index and required
 * score. SetBoxState switches the label colour, button and claimed marker for the three BoxState
 * values. DoScoreBoxOpen builds the box's item list from the ConvoyApBox table and spawns an info
 * popup from a template. SetBoxState also decides whether that popup offers claiming, so it should
 * run before DoScoreBoxOpen.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScoreBoxController : MonoBehaviour
{
    public GameObject mHasGetSign = null;

    public UILabel mScoreLbl = null;

    public GameObject mShowInfoCloneHost = null;

    private int mCurBoxIndex = 0;

    private BoxState mBoxState = BoxState.NotOpen;

    private int mOpenNeedScore = 0;

    UIImageButton mImageBtn = null;

    BoxCollider mBoxColider = null;

    bool mCanGetReward = false;

    public int OpenNeedScore
    {
        get
        {
            return mOpenNeedScore;
        }
    }

    public BoxState CurBoxState
    {
        get
        {
            return mBoxState;
        }
    }

    public void SetData(int index, int score)
    {
        mCurBoxIndex = index;
        mOpenNeedScore = score;
        mScoreLbl.text = string.Format(CDataMgr.GetText(47502), score);
    }

    void OnDestroy()
    {
        mImageBtn = null;
        mBoxColider = null;
    }

    public void SetBoxState(BoxState boxState) 
    {
        mBoxState = boxState;
        // Only NotOpen, meaning reached but not yet claimed, allows claiming; CanotOpen and the
        // claimed state both leave this false.
        mCanGetReward = boxState == BoxState.NotOpen ? true : false;

        // Components are looked up on first use and cached, and OnDestroy drops the references.
        if (mImageBtn == null)
        {
            mImageBtn = GetComponent<UIImageButton>();
        }

        if (mBoxColider == null)
        {
            mBoxColider = GetComponent<BoxCollider>();
        }

        if (boxState == BoxState.CanotOpen)//不可以打开
        {
            mHasGetSign.SetActive(false);
            mScoreLbl.color = Color.gray;
            mImageBtn.enable = false;
            // The collider stays enabled while the button is disabled, so the box can still
            // receive input.
            mBoxColider.enabled = true;
        }
        else if (boxState == BoxState.NotOpen)//可打开
        {
            mImageBtn.enable = true;
            mScoreLbl.color = Color.green;
            mHasGetSign.SetActive(false);
        }
        else // 可以打开 已经获取了
        {
            mImageBtn.enable = true;
            mScoreLbl.color = Color.green;
            mHasGetSign.SetActive(true);
        }
    }

    void OnConfrimGetClicked()
    {
    }

    void DoScoreBoxOpen()
    {
        // Table rows are keyed from 1, so box index 0 reads row 1.
        WDBSheetLine scoreLine = CDataMgr.ConvoyApBox.GetData(mCurBoxIndex + 1);
        List<string> tempItemNameList = new List<string>();
        for (int i = 0; i < WDB_ConvoyApBox.ItemNum; i++)
        {
            int itemId = scoreLine.GetData<int>(WDB_ConvoyApBox.ItemID_X[i]);
            if (itemId > 0)
            {
                WDBSheetLine itemLine = CDataMgr.Item.GetData(itemId);
                string name = itemLine.GetData<string>(CItemTableField.ItemName);
                int itemNum = scoreLine.GetData<int>(WDB_ConvoyApBox.ItemNum_X[i]);
                string itemNameWithNum = name + ColorOperation.MakeGreenColor("+" + itemNum);
                tempItemNameList.Add(itemNameWithNum);
            }
            else
            {
                // Empty slots still add an entry so list position i matches item slot i; e.g. with
                // items only in slots 0 and 2, the list is [name+n, "", name+n].
                tempItemNameList.Add(string.Empty);
            }
        }

        GameObject CloneObj = NGUITools.AddChildNotLoseScale(gameObject, mShowInfoCloneHost);
        // Keeps the popup's x and y but sets z to -50.
        CloneObj.transform.localPosition = new Vector3(CloneObj.transform.localPosition.x, CloneObj.transform.localPosition.y, -50);

        ConvoyBoxInfoShowController ctrl = CloneObj.GetComponent<ConvoyBoxInfoShowController>();
        ctrl.SetData(mCanGetReward, mCurBoxIndex, tempItemNameList);
    }
}
