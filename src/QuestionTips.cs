/*
 * Popup that shows a localized title and either text-id or plain content. The third overload also
 * shows a confirm button, wired by name to OnOkClick, which runs the stored callback and then
 * destroys the popup.
 */
using UnityEngine;

public class QuestionTips : MonoBehaviour {


    public delegate void OkCallBack();

    public MutileLocalizationLabelText ContentLbl;
    public UILabel TitleLbl;
    public UIButtonMessage MsgBtn;

    private OkCallBack mOkCb = null;
    public void SetQuestionTips(int TitleNameID, int[] contentTextIds)
    {
        ContentLbl.SetText(contentTextIds);
        TitleLbl.text = CDataMgr.GetText(TitleNameID);
    }
    public void SetQuestionTips(int TitleNameID, string content)
    {
        ContentLbl.SetText(content);
        TitleLbl.text = CDataMgr.GetText(TitleNameID);
    }

    public void SetQuestionTips(int TitleNameID, string content,int btnTextId,OkCallBack okCB)
    {
        ContentLbl.SetText(content);
        TitleLbl.text = CDataMgr.GetText(TitleNameID);
        // With a null callback the button is not activated or rewired, and mOkCb stays null.
        if (okCB != null)
        {
            mOkCb = okCB;
            GameObjectOperator.SetGameObjectActive(MsgBtn);
            MsgBtn.GetComponentInChildren<UILabel>().text = CDataMgr.GetText(btnTextId);
            MsgBtn.target = this.gameObject;
            // UIButtonMessage calls the method by this name on the target, so renaming OnOkClick
            // breaks the button.
            MsgBtn.functionName = "OnOkClick";
        }
    }

    private void OnOkClick()
    {
        if (mOkCb != null)
        {
            mOkCb();
        }
        // The callback runs before the popup is destroyed, so it can still read this popup's
        // state.
        OnClose();
    }

    void OnEnable()
    {
        gameObject.AddComponent<RealCloseIfNotTouchThis>();
    }

    void OnClose()
    {
        // Destroys the whole popup object, so each instance can only be shown once.
        Destroy(gameObject);
    }
}
