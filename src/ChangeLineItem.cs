/*
 * One row of a selectable line list. SetData stores the line ID and callback, reads the name from
 * a FieldBossConfig row, picks a colored sprite from the state and toggles the boss-killed marker.
 * A click highlights only this row among its siblings and reports its ID.
 */
using UnityEngine;

public class ChangeLineItem : MonoBehaviour
{
    public delegate void OnLineChoose(int lineId);

    public GameObject ChooseNode;
    public UISprite StateImage;
    public UISprite BossStateImage;
    public UILabel LineName;

    private int mLineID;
    private OnLineChoose mOnLineChoose;

    public int LineID
    {
        get { return mLineID; }
    }

    public void SetData(int lineId, int state, bool isBossKilled, OnLineChoose lineChooseCallback)
    {
        mLineID = lineId;
        mOnLineChoose = lineChooseCallback;

        LineName.text = CDataMgr.FieldBossConfig.GetData<string>(mLineID, WDB_FiledBossConfig.SceneName);

        // State 2 is yellow and 3 is red; any other value, including unexpected ones, falls back
        // to green.
        if (state == 2)
        {
            StateImage.spriteName = "yellowline";
        }
        else if (state == 3)
        {
            StateImage.spriteName = "redline";
        }
        else
        {
            StateImage.spriteName = "greenline";
        }

        if (isBossKilled)
        {
            BossStateImage.gameObject.SetActive(true);
        }
        else
        {
            BossStateImage.gameObject.SetActive(false);
        }
    }

    private void OnClick()
    {
        // The search runs under the shared parent, so it includes this item. Only this item gets
        // its ChooseNode shown and its callback invoked, and every other item is cleared.
        ChangeLineItem[] lineItemList = transform.parent.GetComponentsInChildren<ChangeLineItem>();

        for (int i = 0; i < lineItemList.Length; i++)
        {
            if (this == lineItemList[i])
            {
                lineItemList[i].ChooseNode.SetActive(true);
                if (mOnLineChoose != null) mOnLineChoose(mLineID);
            }
            else
            {
                lineItemList[i].ChooseNode.SetActive(false);
            }
        }
    }
}
