using System;

/// <summary>
/// An int kept in memory only masked with a per-value key, so a memory scanner cannot find it by
/// its value. The default value is 0.
/// </summary>
public struct SafeInteger
{
    private static readonly Random s_Random = new Random();

    private int m_Masked;
    private int m_Key;

    public SafeInteger(int value)
    {
        lock (s_Random)
        {
            m_Key = s_Random.Next(int.MinValue, int.MaxValue);
        }
        m_Masked = value ^ m_Key;
    }

    public int Value
    {
        get { return m_Masked ^ m_Key; }
    }

    public static implicit operator SafeInteger(int value)
    {
        return new SafeInteger(value);
    }

    public static implicit operator int(SafeInteger value)
    {
        return value.Value;
    }

    public override string ToString()
    {
        return Value.ToString();
    }
}
