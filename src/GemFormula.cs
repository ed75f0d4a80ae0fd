/// <summary>
/// Bit flags and clamping used by the item and skill rules.
/// </summary>
public static class GemFormula
{
    public static int Bit(int index)
    {
        return 1 << index;
    }

    /// <summary>
    /// The bits of flag that are set in value; 0 when none is.
    /// </summary>
    public static int CheckBitFlag(int flag, int value)
    {
        return flag & value;
    }

    public static float FixValue(float value, float min, float max)
    {
        if (value < min)
        {
            return min;
        }
        if (value > max)
        {
            return max;
        }
        return value;
    }
}
