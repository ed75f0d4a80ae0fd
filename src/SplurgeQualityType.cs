/// <summary>
/// Qualities named in a broadcast.
/// </summary>
public enum SplurgeQualityType
{
    Null = 0,
    Excellent = 1,
    Good = 2,
    Special = 3,
}
