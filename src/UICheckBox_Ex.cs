using UnityEngine;

/// <summary>
/// A check box that a click ticks or unticks, telling eventReceiver functionName with the new
/// state; set from code (isChecked, Set) it tells no one.
/// </summary>
public class UICheckBox_Ex : MonoBehaviour
{
    public GameObject checkSprite;
    public GameObject eventReceiver;
    public string functionName = "OnActivate";

    private bool mChecked = false;

    public bool isChecked
    {
        get { return mChecked; }
        set { Set(value); }
    }

    public void Set(bool state)
    {
        mChecked = state;
        if (checkSprite != null)
        {
            checkSprite.SetActive(state);
        }
    }

    void OnClick()
    {
        if (!enabled)
        {
            return;
        }
        Set(!mChecked);
        if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
        {
            eventReceiver.SendMessage(functionName, mChecked, SendMessageOptions.DontRequireReceiver);
        }
    }
}
