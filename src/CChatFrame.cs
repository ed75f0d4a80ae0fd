/// <summary>
/// The chat frame's channel numbers.
/// </summary>
public class CChatFrame
{
    public enum ESubChannel
    {
        SYSTEM = 0,
    }
}
