/// <summary>
/// How an item is got (the ItemGain table's Type column).
/// </summary>
public enum ItemGetType
{
    CampaignID = 1,
}
