/*
 * Shows one question row with its type, title, question and answer, and shortens long answers
 * while offering a tip button that passes the full answer to a handler.
 */
using UnityEngine;

public class GmQuestCell : MonoBehaviour {

    const int LIMITLENGTH = 70;                 //超过限制长度弹出tip

    public UILabel Lbl_Type;
    public UILabel Lbl_Title;
    public UILabel Lbl_Quest;
    public UILabel Lbl_Resoult;
    public UIImageButton TipBtn;

    private string mResoult;

    public delegate void OnTipBtn(string text);
    private event OnTipBtn mHandle;

    public void SetData(string type, string title, string quest, string resoult, OnTipBtn handle)
    {
        Lbl_Type.text = type;
        Lbl_Title.text = title;
        Lbl_Quest.text = quest;
        Lbl_Resoult.text = resoult;
        mResoult = resoult;
        // Reads Length, so resoult must not be null. For example, an 85-character answer shows its
        // first 70 characters plus "...", and the tip button appears.
        TipBtn.gameObject.SetActive(mResoult.Length > LIMITLENGTH);
        if (mResoult.Length > LIMITLENGTH)
        {
            Lbl_Resoult.text = resoult.Substring(0, LIMITLENGTH)+"...";
        }

        mHandle = handle;
    }
    void OnBtnClick()
    {
        // Passes the full untruncated answer to the handler given to SetData, and does nothing
        // when none was given.
        if (mHandle != null)
        {
            mHandle(mResoult);
        }
    }
}
