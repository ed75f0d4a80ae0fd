/*
 * Controls a message box. It sets the label text and picks its alignment. On OK or cancel it
 * notifies an optional callback object by SendMessage and then the assigned delegates, then
 * destroys the box at once. A timed mode can schedule an automatic cancel.
 */
using UnityEngine;

public class UIMessageBoxController : MonoBehaviour
{
    public UILabel m_LabelMessage;

    public UIImageButton m_OkBtn;
    public UIImageButton m_CancelBtn;
    public UICheckBox_Ex m_CheckBox;

    public UIWidget.Pivot m_LabelPivot = UIWidget.Pivot.Center;

    public MessageBox.OnOK mOnOK;
    public MessageBox.OnCancel mOnCancel;
    public MessageBox.OnCheckBox mOnCheckClick;

    public UISlicedSprite BackGround;

    private UnityEngine.GameObject m_cb;
    public UnityEngine.GameObject CallbackGO
    {
        set
        {
            m_cb = value;
        }
    }

    public string __JustText
    {
        get
        {
            return m_LabelMessage.text;
        }
        set
        {
            m_LabelMessage.text = value;
        }
    }
    public string Message
    {
        get
        {
            return m_LabelMessage.text;
        }
        set
        {
            m_LabelMessage.text = value;
            // Printed size is scaled by the label's x scale so it can be compared with lineWidth.
            // For example, text measuring 300 against a lineWidth of 200 switches to the left
            // pivot and moves the label left by 100.
            Vector2 Sredict = m_LabelMessage.font.CalculatePrintedSize(value, m_LabelMessage.lineSpacingY, true, m_LabelMessage.FontSize) * m_LabelMessage.transform.localScale.x;
            if (Sredict.x > m_LabelMessage.lineWidth)
            {
                m_LabelMessage.pivot = UIWidget.Pivot.Left;
                Vector3 Spos = m_LabelMessage.transform.localPosition;
                Spos.x = Spos.x - (m_LabelMessage.lineWidth / 2);
                m_LabelMessage.transform.localPosition = Spos;
            }
            else
            {
                m_LabelMessage.pivot = UIWidget.Pivot.Center;
            }

            // A requested left pivot applies only when the text fits. The label moves left by half
            // the printed width: text 120 wide moves 60, so it stays where the centered text was.
            if (m_LabelPivot == UIWidget.Pivot.Left && Sredict.x < m_LabelMessage.lineWidth)
            {
                Vector3 Spos = m_LabelMessage.transform.localPosition;
                Spos.x = Spos.x - (Sredict.x / 2);
                m_LabelMessage.transform.localPosition = Spos;
                m_LabelMessage.pivot = m_LabelPivot;
            }
        }
    }

    private void OnClickOK()
    {
        if (m_cb != null)
            m_cb.SendMessage("OnMessageBoxClickOK", UnityEngine.SendMessageOptions.DontRequireReceiver);
        if (mOnOK != null)
            mOnOK();
        // The box is destroyed only after both callbacks have run.
        GameObject.DestroyImmediate(gameObject);
    }

    private void OnClickCancel()
    {
        if (m_cb)
            m_cb.SendMessage("OnMessageBoxClickCancel", UnityEngine.SendMessageOptions.DontRequireReceiver);

        if (mOnCancel != null)
            mOnCancel();

        // CancelInvoke drops the timed cancel when the user cancels before it fires.
        if(m_isTimeModel)
        {
            if(m_CancelFunc != null)
            {
                m_CancelFunc();
            }

            CancelInvoke("OnClickCancel");
        }

        GameObject.DestroyImmediate(gameObject);
    }

    private void OnCheckBoxClick(bool isChecked)
    {
        if (mOnCheckClick != null)
            mOnCheckClick(isChecked);
    }

    private bool m_isTimeModel;
    private MessageBox.OnCancel m_CancelFunc;
    public void SetTimeModel(bool isTime, float time, MessageBox.OnCancel cancel = null)
    {
        if(isTime)
        {
            m_isTimeModel = isTime;
            m_CancelFunc = cancel;
            // Invoke calls OnClickCancel after time seconds, as if cancel were clicked. When
            // isTime is false, no state changes.
            Invoke("OnClickCancel", time);
        }
    }
}
