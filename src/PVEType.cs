/// <summary>
/// Scene play types as the lose screen compares them.
/// </summary>
public enum PVEType
{
    PVE_Stairs = 5,
}
