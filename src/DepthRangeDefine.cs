/// <summary>
/// Defines named depth bands for ordering 2D sprites, from near-front through far, inside 0..1023.
/// It maps a movable object's y position within its MoveRange into the near-inside band, so a
/// sprite's depth follows its height on screen.
/// </summary>
public static class DepthRangeDefine
{
    public const string NearName = "Near";
    public const string MiddleName = "Middle";
    public const string FarName = "Far";

    public const string NearFrontName = "NearFront";
    public const string NearBehindName = "NearBehind";
    public const string NearFloorName = "NearFloor";    

    public static readonly int MostTopDepth = 0;
    public static readonly int MostBottomDepth = 1023;

    public static readonly int FrontDepthOffset = -1;
    public static readonly int BehindDepthOffset = 1;

    /// <summary>
    /// The bands are inclusive and ordered front to back, with one unused value left between each
    /// pair of neighbouring bands.
    /// </summary>
    public static readonly RangePair NearFrontDepthRange = new RangePair(5, 19);
    public static readonly RangePair NearInsideDepthRange = new RangePair(21, 799);
    public static readonly RangePair NearBehindDepthRange = new RangePair(801, 920);
    public static readonly RangePair NearFloorDepthRange = new RangePair(922, 949);
    public static readonly RangePair MiddleDepthRange = new RangePair(951, 999);
    public static readonly RangePair FarDepthRange = new RangePair(1001, 1022);

    public static readonly RangePair NearPixelRange = new RangePair(1, 700);

    public static void UpdateMovableObjectDepth(EasyMotion2D.SpriteRenderer spriteRenderer, MoveRange moveRange)
    {
        // This reads the transform's current y, so it must run after the object has moved for the
        // depth to match.
        int depth = CalcNearObjectDepth(spriteRenderer.transform.position.y, moveRange);
        spriteRenderer.depth = depth;
    }

    public struct RangePair
    {
        public int RangeFrom;
        public int RangeTo;

        public RangePair(int from, int to)
        {
            RangeFrom = from;
            RangeTo = to;
        }

        public int Range
        {
            // The count is inclusive at both ends, so (21, 799) gives 779.
            get { return RangeTo - RangeFrom + 1; }
        }
    }

    /// <summary>
    /// Returns 0 when moveRange is null. Otherwise it clamps posY into [bottom, top] and scales its
    /// offset from bottom by VerticalRange into the near-inside band, so higher positions get
    /// larger depths.
    /// </summary>
    public static int CalcNearObjectDepth(float posY, MoveRange moveRange)
    {
        if (moveRange == null)
            return 0;

        posY = UnityEngine.Mathf.Clamp(posY, moveRange.bottom, moveRange.top);
        // When posY - bottom is half of VerticalRange, this gives 0.5 * 779 + 21 = 410.5, which
        // the cast truncates to 410.
        int depth = (int)((posY - moveRange.bottom) / moveRange.VerticalRange * NearInsideDepthRange.Range + NearInsideDepthRange.RangeFrom);
        return depth;
    }
}
