/// <summary>
/// Answers of a confirm window.
/// </summary>
public enum WinStatus
{
    WinStatus_Cancel = 0,
    WinStatus_Sure = 1,
}
