/*
 * Forwards clicks to a receiver by configurable message name and switches which one of two sprites
 * is visible.
 */
using UnityEngine;

public class PveRankCheckBox : MonoBehaviour
{
    public UISprite normalSprite;
    public UISprite checkSprite;
    public GameObject eventReceiver;
    public string functionName = "OnBtnClieck";

    void OnClick()
    {
        if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
        {
            eventReceiver.SendMessage(functionName,SendMessageOptions.DontRequireReceiver);
        }
    }

    public void SetEnable(bool state)
    {
        normalSprite.gameObject.SetActive(false);
        checkSprite.gameObject.SetActive(false);
        if (!state)
        {
            checkSprite.gameObject.SetActive(true);
        }
        else
        {
            normalSprite.gameObject.SetActive(true);
        }
    }
}
