/// <summary>
/// A radio button on an object of the world (a card or a model) rather than on a UI widget.
/// </summary>
public class UIWorldRadioButton : UIRadioButton
{
}
