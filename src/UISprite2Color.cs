/*
 * Draws the sprite's outer UV rectangle as one quad spanning local (0,0) to (1,-1), shaded
 * vertically from UpColor at the top to DownColor at the bottom.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Sprite (2Color)")]
public class UISprite2color : UISprite
{
    public Color UpColor = Color.white;
    public Color DownColor = Color.white;

    public override void OnFill(BetterList<Vector3> verts, BetterList<Vector2> uvs,BetterList<Color> cols)
    {
        Vector2 min = new Vector2(mOuterUV.xMin, mOuterUV.yMin);
        Vector2 max = new Vector2(mOuterUV.xMax, mOuterUV.yMax);
        
        verts.Add(new Vector3(1f, 0f, 0f));
        verts.Add(new Vector3(1f, -1f, 0f));
        verts.Add(new Vector3(0f, -1f, 0f));
        verts.Add(new Vector3(0f, 0f, 0f));

        uvs.Add(max);
        uvs.Add(new Vector2(max.x, min.y));
        uvs.Add(min);
        uvs.Add(new Vector2(min.x, max.y));

        // Matches the vertex order above: the two top corners get UpColor, the bottom ones
        // DownColor.
        cols.Add(UpColor);
        cols.Add(DownColor);
        cols.Add(DownColor);
        cols.Add(UpColor);
    }
}
