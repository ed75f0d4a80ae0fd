/// <summary>
/// City trigger types (the CityTrigger table's Type column).
/// </summary>
public enum TriggerType
{
    MapTrigger = 1,
    FuctionTrigger = 2,
}
