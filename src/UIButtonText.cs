using UnityEngine;

/// <summary>
/// A button with a caption.
/// </summary>
public class UIButtonText : MonoBehaviour
{
    public UILabel lable;

    public void SetText(string text)
    {
        if (lable == null)
        {
            lable = GetComponentInChildren<UILabel>();
        }
        if (lable != null)
        {
            lable.text = text;
        }
    }
}
