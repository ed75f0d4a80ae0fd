/*
 * Holds an integer rectangle. When draw is set, it paints that rectangle and a second band as
 * translucent gizmos.
 */
using UnityEngine;

public class MoveRange : MonoBehaviour
{
    public int				left = 0;
    public int				right = 1000;
    public int				top = 400;
    public int		bottom = 0;
    /// <summary>
    /// Counts rows inclusively. For example, top 400 and bottom 0 give 401.
    /// </summary>
    public int		VerticalRange { get { return top-bottom+1; } }


    /// <summary>
    /// Not serialized, so draw is false again after each load.
    /// </summary>
    [System.NonSerialized]
    public bool		draw = false;
    private Texture2D 	mDebugViewTexture1;
    private Texture2D 	mDebugViewTexture2;

    void OnDrawGizmos()
    {
        // Each 1x1 tint texture is created once and then reused on later gizmo passes.
        if (mDebugViewTexture1 == null)
        {
            mDebugViewTexture1 = new Texture2D(1, 1);
            Color c = new Color(1, 0, 1, 0.3f);
            mDebugViewTexture1.SetPixel(0, 0, c);
            mDebugViewTexture1.Apply();
        }
        if (mDebugViewTexture2 == null)
        {
            mDebugViewTexture2 = new Texture2D(1, 1);
            Color c = new Color(1, 1, 1, 0.3f);
            mDebugViewTexture2.SetPixel(0, 0, c);
            mDebugViewTexture2.Apply();
        }
        if (draw)
        {
            // The height is bottom - top, which is negative when top is above bottom, for example
            // -400 with the defaults.
            Gizmos.DrawGUITexture(new Rect(left, top,  right - left, bottom - top), mDebugViewTexture1);

            Gizmos.DrawGUITexture(new Rect(0, 0, 3600, DepthRangeDefine.NearPixelRange.Range), mDebugViewTexture2);
         }
    }
}
