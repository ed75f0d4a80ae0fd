/// <summary>
/// Kinds of points on the convoy map (the ConvoyWay table's way numbers).
/// </summary>
public enum ConvoyWayType
{
    CW_None = 0,
    CW_One = 1,
    CW_Two = 2,
    CW_RedFlag = 3,
    CW_Castle = 4,
}
