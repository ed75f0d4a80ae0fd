/// <summary>
/// Pages of the co-op hall.
/// </summary>
public enum HallStatus
{
    Hall_GamePage = 1,
}
