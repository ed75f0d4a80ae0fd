using UnityEngine;

/// <summary>
/// A button that a screen can switch off: while enable is false its clicks reach no one and it
/// shows grey.
/// </summary>
public class UISelectButton : MonoBehaviour
{
    private bool mEnable = true;

    public bool enable
    {
        get { return mEnable; }
        set
        {
            mEnable = value;
            if (collider != null)
            {
                collider.enabled = value;
            }
            foreach (UIWidget widget in GetComponentsInChildren<UIWidget>(true))
            {
                widget.color = value ? Color.white : Color.gray;
            }
        }
    }
}
