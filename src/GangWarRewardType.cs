/// <summary>
/// Gang war award types.
/// </summary>
public enum GangWarRewardType
{
    INTERR_PROP = 1,
    FIRST_OCC_PROP = 2,
}
