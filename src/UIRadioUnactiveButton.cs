/// <summary>
/// A radio button that a screen may switch off (enabled = false) so that clicks no longer choose it.
/// </summary>
public class UIRadioUnactiveButton : UIRadioButton
{
    /// <summary>
    /// Shows the button selected or not without telling the receivers or the others.
    /// </summary>
    public void InitCheck(bool state)
    {
        SetBackSelect(state);
    }
}
