using UnityEngine;

/// <summary>
/// Places screen elements by a LayoutType.
/// </summary>
public static class LayoutTool
{
    /// <summary>
    /// The centre of a width x height element laid at the given edges of the screen, offX and offY
    /// pixels in from them, in screen fractions (0 to 1, from the bottom left).
    /// </summary>
    public static Vector2 GetPositionf(LayoutType type, int offX, int offY, int width, int height)
    {
        int flags = (int)type;
        float x = 0.5f + (float)offX / Screen.width;
        float y = 0.5f + (float)offY / Screen.height;
        if ((flags & (int)LayoutType.Layout_left) != 0)
        {
            x = (offX + width * 0.5f) / Screen.width;
        }
        else if ((flags & (int)LayoutType.Layout_right) != 0)
        {
            x = 1f - (offX + width * 0.5f) / Screen.width;
        }
        if ((flags & (int)LayoutType.Layout_bottom) != 0)
        {
            y = (offY + height * 0.5f) / Screen.height;
        }
        else if ((flags & (int)LayoutType.Layout_top) != 0)
        {
            y = 1f - (offY + height * 0.5f) / Screen.height;
        }
        return new Vector2(x, y);
    }
}
