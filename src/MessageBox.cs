/*
 * Builds modal dialogs from the Prefab/UI/MessageBox prefab. The public Show, ShowSingleBtn and
 * ShowTime methods and the static helpers only fill defaults, and all end in the private
 * thirteen-argument Show. That method instantiates the prefab under the UI root camera, sets its
 * depth, message and label pivot, wires button texts, styles and callbacks, and returns the
 * created object. Single-button mode hides cancel and centres OK; the timed variants switch the
 * controller into its time mode after creation. ShowSingleForm is separate and places any named
 * Resources prefab under a given parent.
 */
using UnityEngine;

public class MessageBox
{
    /// <summary>
    /// Default local z for new boxes; the boxDepth overload lets callers choose another.
    /// </summary>
    private static readonly int DefaultMessageBoxUIDepth = -302;
    public delegate void OnCancel();
    public delegate void OnOK();

    public delegate void OnCheckBox(bool isClick);
    
    /// <summary>
    /// The static helpers create a new instance each time, since Show keeps no state on it.
    /// </summary>
    public static void ShowWithCheckBox(string showMsg, GameObject parrentGo, MessageBox.OnOK ok, MessageBox.OnCancel cancle, MessageBox.OnCheckBox checkBox)
    {
        MessageBox mb = new MessageBox();
        mb.Show(showMsg, parrentGo, ok, cancle, checkBox);
    }
 
    public static void JustShow(string msg, MessageBox.OnOK ok, MessageBox.OnCancel cancel = null)
    {
        MessageBox mb = new MessageBox();
        mb.Show(msg, null, ok, cancel);
    }

    /// <summary>
    /// Goes straight to the full Show so a label pivot can be set with only an OK callback and no
    /// receiver.
    /// </summary>
    public static void JustShow(string msg, MessageBox.OnOK ok, UIWidget.Pivot labelPivot)
    {
        MessageBox mb = new MessageBox();
        
        mb.Show(msg, null, null, false, null, ok, null, null, DefaultMessageBoxUIDepth, labelPivot, ToolTipButton.BackStyle.CommonBlack, ToolTipButton.BackStyle.CommonBlack, null);
    }

    /// <summary>
    /// Unlike Show, this uses the given parent, and it sets x to 0 and z to the default depth; a
    /// missing prefab only logs a warning and creates nothing.
    /// </summary>
    public void ShowSingleForm(string prefabname, GameObject parent)
    {
        GameObject src = (GameObject)Resources.Load(prefabname, typeof(GameObject));

        if (null == src)
        {
            Debug.LogWarning(prefabname + ": have no the prefab");
            return;
        }

        GameObject mbGo = NGUITools.AddChild(parent, src);

        Vector3 pos = mbGo.transform.localPosition;
        pos.z = DefaultMessageBoxUIDepth;
        pos.x = 0;

        mbGo.transform.localPosition = pos;
    }

    /// <summary>
    /// No receiver object and two buttons; the check box is shown only if onCheckFun is not null.
    /// </summary>
    public GameObject Show(string message, GameObject parent, MessageBox.OnOK ok, MessageBox.OnCancel cancel, string okStr, string cancelStr, MessageBox.OnCheckBox onCheckFun)
    {
        return Show(message, parent, null, false, okStr, ok, cancelStr, cancel, DefaultMessageBoxUIDepth,UIWidget.Pivot.Center,ToolTipButton.BackStyle.CommonBlack,ToolTipButton.BackStyle.CommonBlack, onCheckFun);
    }


    public GameObject Show(string message, GameObject parent, MessageBox.OnOK ok, MessageBox.OnCancel cancel, MessageBox.OnCheckBox onCheckFun)
    {
        return Show(message, parent, ok, cancel, null, null, onCheckFun);
    }

    /// <summary>
    /// Two-button box with no callbacks, so the prefab's own button labels and handlers stay.
    /// </summary>
    public GameObject Show(string message, GameObject parentGO)
    {
        return Show(message, parentGO, null, null);
    }

    /// <summary>
    /// cbgo is assigned to the controller's CallbackGO.
    /// </summary>
    public GameObject Show(string message, GameObject parentGO, GameObject cbgo)
    {
        return Show(message, parentGO, cbgo, DefaultMessageBoxUIDepth);
    }

    public GameObject Show(string message, GameObject parentGO, GameObject cbgo, int boxDepth)
    {
        return Show(message, parentGO, cbgo, false, null, null, null, null, boxDepth);
    }

    /// <summary>
    /// The two trailing nulls select the overload with optional pivot and styles, since the
    /// check-box overload needs seven arguments.
    /// </summary>
    public GameObject Show(string message, GameObject parent, MessageBox.OnOK ok, MessageBox.OnCancel cancel = null)
    {
        return Show(message, parent, ok, cancel, null, null);
    }

    public GameObject Show(string message, GameObject parent, OnOK ok, OnCancel cancel, string okStr, string cancelStr, UIWidget.Pivot labelPivot = UIWidget.Pivot.Center, ToolTipButton.BackStyle okStyle = ToolTipButton.BackStyle.CommonBlack, ToolTipButton.BackStyle cancelStyle = ToolTipButton.BackStyle.CommonBlack)
    {
        return Show(message, parent, null, false, okStr, ok, cancelStr, cancel, DefaultMessageBoxUIDepth, labelPivot, okStyle, cancelStyle, null);
    }

    public GameObject ShowSingleBtn(string message, GameObject parent = null)
    {
        return ShowSingleBtn(message, parent, null);
    }

    public GameObject ShowSingleBtn(string message, GameObject parent, OnOK ok)
    {
        return ShowSingleBtn(message, parent, ok, null);
    }

    public GameObject ShowSingleBtn(string message, GameObject parent, OnOK ok, string Btntext)
    {
        return ShowSingleBtn(message, parent, null, Btntext, ok);
    }
    /// <summary>
    /// Single mode: cancel is hidden, so only the OK text and callback apply.
    /// </summary>
    private GameObject ShowSingleBtn(string message, GameObject parent, GameObject receiverGO, string btnStr, OnOK btnFun)
    {
        return Show(message, parent, receiverGO, true, btnStr, btnFun, null, null, DefaultMessageBoxUIDepth, UIWidget.Pivot.Center, ToolTipButton.BackStyle.CommonBlack, ToolTipButton.BackStyle.CommonBlack, null);
    }

    /// <summary>
    /// Same single-button box, then the controller's time mode is enabled with time and cancel.
    /// </summary>
    public GameObject ShowTimeSingleBtn(string message, GameObject parent, GameObject receiverGO, string btnStr, OnOK btnFun,float time, OnCancel cancel = null)
    {
        GameObject msgBox = ShowSingleBtn(message, parent, receiverGO, btnStr, btnFun);
        UIMessageBoxController UIC = msgBox.GetComponent<UIMessageBoxController>();
        UIC.SetTimeModel(true, time, cancel);
        return msgBox;
    }

    /// <summary>
    /// Unlike ShowTimeSingleBtn, cancel here is wired to the cancel button, and the time mode gets
    /// null.
    /// </summary>
    public GameObject ShowTimeBtn(string message, GameObject parent, OnOK ok, OnCancel cancel,float time, UIWidget.Pivot labelPivot = UIWidget.Pivot.Center)
    {
        GameObject msgBox = Show(message, parent, ok, cancel, null, null,labelPivot);
        UIMessageBoxController UIC = msgBox.GetComponent<UIMessageBoxController>();
        UIC.SetTimeModel(true, time,null);
        return msgBox;
    }
    
    private GameObject Show(string message, GameObject parentGO, GameObject receiverGO,
        bool isSingle, string okStr, OnOK okFun, string cancelStr, OnCancel cancelFun, int boxDepth,UIWidget.Pivot labelPivot = UIWidget.Pivot.Center, 
                            ToolTipButton.BackStyle okStyle = ToolTipButton.BackStyle.CommonBlack, ToolTipButton.BackStyle cancelStyle = ToolTipButton.BackStyle.CommonBlack,
                            OnCheckBox onCheckFun = null)
    {
        // The prefab is loaded from Resources on each call, and each call adds a new box.
        GameObject src = (GameObject)Resources.Load("Prefab/UI/MessageBox", typeof(GameObject));
        GameObject mbGo = NGUITools.AddChild(UIRoot.mSelf.mCamera.gameObject, src);

        Vector3 pos = mbGo.transform.localPosition;
        // Only z is changed; x and y keep the prefab's values.
        pos.z = boxDepth;

        mbGo.transform.localPosition = pos;

        UIMessageBoxController msgBox = mbGo.GetComponent<UIMessageBoxController>();
        msgBox.m_LabelPivot = labelPivot;
        msgBox.Message = message;
        // Cancel is hidden before SetImageBtnLabel runs, so that method's activeSelf check skips
        // its label.
        if (isSingle)
        {
            msgBox.m_CancelBtn.gameObject.SetActive(false);
            Vector3 itemPos = msgBox.m_OkBtn.transform.localPosition;
            itemPos.x = 0;
            msgBox.m_OkBtn.transform.localPosition = itemPos;
        }
        if (receiverGO != null)
            msgBox.CallbackGO = receiverGO;

        SetImageBtnLabel(msgBox.m_OkBtn, okStr, okStyle);
        SetImageBtnLabel(msgBox.m_CancelBtn, cancelStr,cancelStyle);

        // Null callbacks leave whatever the prefab's controller already holds.
        if (okFun != null)
            msgBox.mOnOK = okFun;
        if (cancelFun != null)
            msgBox.mOnCancel = cancelFun;

        // The check box appears only when a callback is given, and only if the prefab has one.
        if (msgBox.m_CheckBox != null)
        {
            Helper.SetGameObjVisible(msgBox.m_CheckBox.gameObject, onCheckFun == null ? false : true);
            if (onCheckFun != null)
                msgBox.mOnCheckClick = onCheckFun;
        }

        return mbGo;
    }

    private void SetImageBtnLabel(UIImageButton btn, string labelStr, ToolTipButton.BackStyle style)
    {
        // A null text leaves the prefab label untouched. The localization component is disabled
        // before writing so it does not replace the custom text. Only GreenLight changes sprites,
        // and it then sends OnHover false to the button without requiring a receiver.
        if (labelStr != null && btn.enable && btn.gameObject.activeSelf)
        {
            UILabel label = btn.GetComponentInChildren<UILabel>();
            if (label != null)
            {
                InnerLocalizationText ilt = label.GetComponent<InnerLocalizationText>();
                if (ilt != null)
                {
                    ilt.enabled = false;
                }
                label.text = labelStr;
            }

            if (style == ToolTipButton.BackStyle.GreenLight)
            {
                btn.normalSprite = ToolTipsCtrl.GreenSpriteBackNo;
                btn.hoverSprite = ToolTipsCtrl.GreenSpriteBackNo;
                btn.pressedSprite = ToolTipsCtrl.GreenSpriteBackOn;
                btn.SendMessage("OnHover", false, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
    
}
