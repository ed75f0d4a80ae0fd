/// <summary>
/// Whether a scene object may leave the scene bounds (the Is_Out column).
/// </summary>
public enum isOut
{
    No = 0,
}
