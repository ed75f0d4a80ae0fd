/*
 * A slot-machine check button that shows either its normal or its checked sprite; when clicked in
 * the normal state, it sends its local x position to the receiver by message.
 */
using UnityEngine;

public class TigerMachineButtonClick : MonoBehaviour
{
    public UISprite normalSprite;
    public UISprite checkSprite;
    public UISprite okSprite;
    public BoultAnimation SpriteAnimation;
    public GameObject eventReceiver;
    public string functionName = "OnMachineButton";
    void OnClick()
    {
        // While the check sprite is visible the button counts as disabled, and clicks are dropped.
        if (!checkSprite.gameObject.active)
        {
            if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
            {
                eventReceiver.SendMessage(functionName, transform.localPosition.x, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    public void SetEnable(bool state)
    {
        normalSprite.gameObject.SetActive(false);
        checkSprite.gameObject.SetActive(false);
        if (state)
        {
            normalSprite.gameObject.SetActive(true);
        }
        else
        {
            checkSprite.gameObject.SetActive(true);
        }
    }
}
