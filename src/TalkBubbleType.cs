/// <summary>
/// Where a scene object's talk bubble hangs.
/// </summary>
public enum TalkBubbleType
{
    Root = 0,
}
