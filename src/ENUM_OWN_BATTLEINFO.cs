/// <summary>
/// Holds a single integer constant, ENUM_OWN_BATTLEINFO_NO, equal to zero.
/// </summary>
public class ENUM_OWN_BATTLEINFO
{
    public const int ENUM_OWN_BATTLEINFO_NO = 0;
}
