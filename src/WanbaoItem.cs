/// <summary>
/// Where the soul list was opened from (Client.CurrentScene.OpenSoulListType).
/// </summary>
public class WanbaoItem
{
    public enum OpenSoulListType
    {
        FromMain = 0,
        FromDoor = 1,
    }
}
