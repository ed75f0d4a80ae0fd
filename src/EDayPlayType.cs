/// <summary>
/// Per-day counter type (PBDayCount.type) of soul possession, after the DayCountEnum range.
/// </summary>
public enum EDayPlayType
{
    E_DAYPLAY_SOUL_POSSESS = 100,
}
