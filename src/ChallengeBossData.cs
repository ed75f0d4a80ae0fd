/// <summary>
/// A boss of the Challenge table that a fighting power may meet, with the power the row gives.
/// </summary>
public class ChallengeBossData
{
    public int BossID;
    public int PowerValue;
}
