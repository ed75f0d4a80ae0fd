/*
 * Fills one question row's labels from the given strings, shortening the answer for display, and
 * on its tip button plays a one-second effect and passes the full answer to the callback given in
 * SetData.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class GmQuestCell : MonoBehaviour
{
    public OnTipBtn mTipBtn;
    public UILabel lbl_QuestType;
    public UILabel lbl_Title;
    public UILabel lbl_Question;
    public UILabel lbl_Resoult;
    public UISprite mSpr;
    public delegate void OnTipBtn(string text);

    private string mResoult = "";

    public void SetData(string questtype, string title, string question, string resoult, OnTipBtn tipbtn)
    {
        lbl_QuestType.text = questtype;
        lbl_Title.text = title;
        lbl_Question.text = question;
        // A 14-character answer shows its first 10 characters plus "...", and an answer of 10
        // characters or fewer shows whole.
        lbl_Resoult.text = resoult.Length > 10 ? resoult.Substring(0, 10) + "..." : resoult;
        mResoult = resoult;
        // Only the first callback is kept, so later SetData calls leave the earlier one in place.
        if (mTipBtn == null)
        {
            mTipBtn = tipbtn;
        }
        float classheight = NGUIMath.CalculateRelativeWidgetBounds(mSpr.transform).size.y + mSpr.aspectRatio + 10;
        mSpr.height = (int)(Mathf.Max(classheight, 180));
    }

    void OnTipButton()
    {
        if (mTipBtn != null)
        {
            Object.Destroy(NGUITools.AddChild(gameObject, ClientMain.m_UICommonDataCache.audiot_kdj), 1f);
            mTipBtn(mResoult);
        }
    }
}
