/// <summary>
/// Mutable mercenary trial state: an entry flag, the viewed slot and an enemy mercenary ID.
/// </summary>
public class MercenaryTrialInfo
{
    public MercenaryTrialInfo()
    {
    }
    public bool isEnterMercenaryTrial{get;set;}
    public int ViewMercenarySlotId{get;set;}
    public int enemyMercenaryID { get; set; }
}
