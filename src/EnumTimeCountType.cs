/// <summary>
/// How an award log entry counts time.
/// </summary>
public enum EnumTimeCountType
{
    ENUM_TIME_TYPE_DAY = 1,
}
