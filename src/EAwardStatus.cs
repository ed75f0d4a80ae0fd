/// <summary>
/// States of an arena award button.
/// </summary>
public enum EAwardStatus
{
    WillGet = 0,
    CanGet = 1,
    AlreadyGet = 2,
}
