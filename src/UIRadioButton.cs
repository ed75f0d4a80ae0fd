using UnityEngine;

/// <summary>
/// A button of a radio group: the buttons of the same type under the same parent. Choosing one
/// (a click, OnChooseButton, Set(true) or check = true) shows it selected, shows the others
/// unselected and sends user_data_send_name with user_data to each of user_data_recvs.
/// </summary>
public class UIRadioButton : MonoBehaviour
{
    public UISprite Background;
    public string ActiveSprite;
    public string UnactiveSprite;
    public UILabel LblTarget;

    public object user_data;
    public GameObject[] user_data_recvs;
    public string user_data_send_name = "OnRadioBtnClick";

    private bool mChecked = false;

    public bool check
    {
        get { return mChecked; }
        set { Set(value); }
    }

    protected void Set(bool state)
    {
        SetBackSelect(state);
        if (!state)
        {
            return;
        }

        if (transform.parent != null)
        {
            foreach (UIRadioButton bro in transform.parent.GetComponentsInChildren<UIRadioButton>(true))
            {
                if (bro != this && bro.GetType() == GetType())
                {
                    bro.SetBackSelect(false);
                }
            }
        }

        if (user_data_recvs != null && !string.IsNullOrEmpty(user_data_send_name))
        {
            foreach (GameObject recv in user_data_recvs)
            {
                if (recv != null)
                {
                    recv.SendMessage(user_data_send_name, user_data, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }

    /// <summary>
    /// Shows the button selected or not, telling no one.
    /// </summary>
    public void SetBackSelect(bool state)
    {
        mChecked = state;
        if (Background != null)
        {
            Background.spriteName = state ? ActiveSprite : UnactiveSprite;
        }
    }

    void OnClick()
    {
        if (enabled)
        {
            Set(true);
        }
    }

    void OnChooseButton()
    {
        Set(true);
    }

    void OnReset()
    {
        SetBackSelect(false);
    }
}
