/// <summary>
/// Indexes of the quick buy entries.
/// </summary>
public enum OpenIndex
{
    openHonorBuy = 1,
}
