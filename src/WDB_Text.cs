/// <summary>
/// Ids of Texts lines named by key.
/// </summary>
public class WDB_Text
{
    public enum Key
    {
        KeyNotEnoughReachable = 90001,
        KeyDiamondCost = 90002,
        KeyWouldLikeAccessIt = 90003,
    }
}
