/*
 * Forwards the click message to the assigned delegate, and does nothing when none is set.
 */
using UnityEngine;

public class DelegateButton : MonoBehaviour
{
    public Button.OnClick click;

    void OnClick()
    {
        if (click != null)
        {
            click();
        }
    }
}
