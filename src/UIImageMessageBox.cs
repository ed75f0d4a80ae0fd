/*
 * Image message box whose Message property reads and writes the label text. Its OK and close
 * handlers forward a message to the GameObject given through the set-only CallbackGO.
 */
using UnityEngine;

public class UIImageMessageBox : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
       
    }

   
    public GameObject CallbackGO
    {
        set
        {
            m_cb = value;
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
        }
    }

    public UISprite SpriteTitle
    {
        get
        {
            return m_SprTitle;
        }
        set
        {
            m_SprTitle = value;
        }
    }

    public UISprite SpriteContent
    {
        get
        {
            return m_SprContent;
        }
        set
        {
            m_SprContent = value;
        }
    }

    #region private members

    void OnClickOK()
    {
        // Unity's bool conversion is false for an unset or destroyed object, so no message is sent
        // then. DontRequireReceiver lets the receiver lack the method.
        if (m_cb)
        {
            m_cb.SendMessage("OnImageMessageBoxClickOK", SendMessageOptions.DontRequireReceiver);
        }
    }

    void OnClose()
    {
        if (m_cb)
        {
            m_cb.SendMessage("OnImageMessageBoxClickCancel", SendMessageOptions.DontRequireReceiver);
        }
    }
   
    public UILabel m_LabelMessage;

    public UISprite m_SprTitle;
    public UISprite m_SprContent;

    private GameObject m_cb;

    #endregion
}
