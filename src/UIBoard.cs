using UnityEngine;

/// <summary>
/// A notice board: its Text shows in its label.
/// </summary>
public class UIBoard : MonoBehaviour
{
    public UILabel label;

    public string Text
    {
        get { return label != null ? label.text : string.Empty; }
        set
        {
            if (label != null)
            {
                label.text = value;
            }
        }
    }
}
