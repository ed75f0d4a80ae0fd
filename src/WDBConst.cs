/// <summary>
/// Shared constants: two invalid-id sentinels of -1 and a header mark value.
/// </summary>
public class WDBConst
{
  public static readonly int INVAILD_STRINGID = -1;
  public static readonly int INVAILD_VINDEX_ID = -1;
  public static readonly uint HeadMark = 1111771991;
}
