using UnityEngine;

/// <summary>
/// A radio button with a caption label. Choosing it shows it selected, the others of its parent
/// unselected, and sends userDataSendName with userData to each of userDataRecv_Order.
/// </summary>
public class UIRadioLableButton : MonoBehaviour
{
    public UILabel lable;
    public GameObject SelectBack;
    public object userData;
    public GameObject[] userDataRecv_Order;
    public string userDataSendName = "OnChoosedButton";

    void Set(bool state)
    {
        if (!state)
        {
            OnReset();
            return;
        }

        GameObjectOperator.SetGameObjectActive(SelectBack);
        foreach (UIRadioLableButton bro in transform.parent.GetComponentsInChildren<UIRadioLableButton>(true))
        {
            if (bro != this)
            {
                bro.OnReset();
            }
        }

        if (userDataRecv_Order != null)
        {
            foreach (GameObject recv in userDataRecv_Order)
            {
                if (recv != null)
                {
                    recv.SendMessage(userDataSendName, userData, SendMessageOptions.DontRequireReceiver);
                }
            }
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
        GameObjectOperator.SetGameObjectUnActive(SelectBack);
    }
}
