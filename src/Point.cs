/// <summary>
/// A stop point on the scene plane.
/// </summary>
public class Point
{
    public float x;
    public float y;

    public bool IsEqual(Point other)
    {
        return other != null && x == other.x && y == other.y;
    }
}
