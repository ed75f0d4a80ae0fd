/// <summary>
/// States of the seven-against-seven matching.
/// </summary>
public enum SEVENVSSEVEN_MATCHER
{
    MATCHER_NONE = 0,
    MATCHER_ING = 1,
    MATCHER_REWARD = 2,
}
