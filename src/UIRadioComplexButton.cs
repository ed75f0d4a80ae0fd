using UnityEngine;

/// <summary>
/// A radio button with its own caption.
/// </summary>
public class UIRadioComplexButton : UIRadioButton
{
    public UILabel TextLabel;

    public string Text
    {
        get { return TextLabel != null ? TextLabel.text : string.Empty; }
        set
        {
            if (TextLabel != null)
            {
                TextLabel.text = value;
            }
        }
    }
}
