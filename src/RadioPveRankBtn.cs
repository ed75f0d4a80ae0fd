/*
 * Works as a radio button among its sibling buttons. Selecting one shows its checked sprite, sends
 * BtnSendMessage to ReceiveTarget, and switches every sibling back to its normal sprite.
 */
using UnityEngine;

public class RadioPveRankBtn : MonoBehaviour
{
    public UISprite NormalSprite; // 没选中时候的渲染图  
    public UISprite CheckSprite; // 选中时候的渲染图
    public GameObject ReceiveTarget; // 收消息目标  
    public string BtnSendMessage; // 按钮消息文本
    private bool mbActive = false;
    public UILabel TextLable;
    public object UserData;

    void Set(bool bActive)
    {
        // Nothing changes unless both sprites are assigned.
        if (NormalSprite != null && CheckSprite != null)
        {
            NormalSprite.gameObject.SetActive(false);
            CheckSprite.gameObject.SetActive(false);
            // Both sprites are hidden first, then exactly one is shown for the new state.
            mbActive = bActive;
            if (mbActive)
            {
                CheckSprite.gameObject.SetActive(true);
                if (ReceiveTarget != null && !string.IsNullOrEmpty(BtnSendMessage))
                {
                    // UserData goes with the message only when it is set; otherwise the message
                    // carries no argument.
                    if (UserData != null)
                    {
                        ReceiveTarget.SendMessage(BtnSendMessage, UserData, SendMessageOptions.DontRequireReceiver);
                    }
                    else
                    {
                        ReceiveTarget.SendMessage(BtnSendMessage, SendMessageOptions.DontRequireReceiver);
                    }
                }
                // Set(false) on the siblings only shows their normal sprite and sends nothing.
                // Each Set(true), even on a button already selected, sends the message again.
                RadioPveRankBtn[] comps = transform.parent.GetComponentsInChildren<RadioPveRankBtn>();

                foreach (RadioPveRankBtn comp in comps)
                {
                    if (comp != this)
                    {
                        comp.Set(false);
                    }
                }
            }
            else
            {
                NormalSprite.gameObject.SetActive(true);
            }
        }
    }

    void OnChooseButton()
    {
        Set(true);
    }

    /// <summary>
    /// A click and an OnChooseButton message both select this button.
    /// </summary>
    void OnClick()
    {
        Set(true);
    }
}
