/// <summary>
/// Pages of the co-op hall (the EPVEMoreUIStatus numbers).
/// </summary>
public enum HallStatus
{
    Hall_GamePage = EPVEMoreUIStatus.E_DA_TING,
}
