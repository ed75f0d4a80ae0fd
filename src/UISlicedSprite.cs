/*
 * Builds a nine-slice mesh from the atlas sprite's inner and outer rectangles. UpdateUVs caches
 * both rectangles and converts them to texture coordinates. OnFill then splits the local rectangle
 * (0,0)-(1,-1) into a 3x3 grid: border cells keep their texel size and the middle stretches with
 * the transform scale. UpdateUVs runs at the start of OnFill, from innerUV and from SetSize, and
 * only recomputes when the rectangles or the local scale differ from the cached ones.
 */
using UnityEngine;

/// <summary>
/// Sliced sprite is a rectangle, 2 dimensional object that can be sliced on the edges to retain consistent look regardless of the dimensions.
/// Sliced sprites work well for backgrounds, brackets, boxes, sci-fi billboards, etc.
/// </summary>

[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Sprite (Sliced)")]
public class UISlicedSprite : UISprite
{
    // Cached and saved values
    protected Rect mInner;
    protected Rect mInnerUV;

    [SerializeField] private bool mFillCenter = true;
    /// <summary>
    /// Scale seen at the last refresh; any change to it sets mChanged so the mesh is rebuilt.
    /// </summary>
    protected Vector3 mScale = Vector3.one;

    /// <summary>
    /// Refreshes the cache first, so the value matches the current sprite.
    /// </summary>
    public Rect innerUV { get { UpdateUVs(); return mInnerUV; } }

    /// <summary>
    /// Whether the center part of the sliced sprite will be filled or not. Turn it off if you want only to borders to show up.
    /// </summary>

    public bool fillCenter
    {
        get
        {
            return mFillCenter;
        }
        set
        {
            if (mFillCenter != value)
            {
                mFillCenter = value;
                // Only an actual change requests a rebuild.
                MarkAsChanged();
            }
        }
    }

    /// <summary>
    /// Recalculate the inner and outer UVs.
    /// </summary>

    override public void UpdateUVs()
    {
        // Unity's overloaded equality makes this true for a destroyed component.
        if (this == null || gameObject == null) return;

        Init();

        Texture tex = mainTexture;

        if (tex != null && sprite != null)
        {
            if (mInner != mSprite.inner || mOuter != mSprite.outer || cachedTransform.localScale != mScale)
            {
                mInner = mSprite.inner;
                mOuter = mSprite.outer;
                mScale = cachedTransform.localScale;

                mInnerUV = mInner;
                mOuterUV = mOuter;

                // Pixel-mode rectangles are in texels, e.g. a left edge of 8 on a 256-wide texture
                // becomes 0.03125.
                if (atlas.coordinates == UIAtlas.Coordinates.Pixels)
                {
                    mOuterUV = NGUIMath.ConvertToTexCoords(mOuterUV, tex.width, tex.height);
                    mInnerUV = NGUIMath.ConvertToTexCoords(mInnerUV, tex.width, tex.height);
                }
                mChanged = true;
            }
        }
    }

    /// <summary>
    /// Round the widget's position and nicely balance the number of pixels between borders.
    /// </summary>

    public override void MakePixelPerfect()
    {
        Vector3 v = cachedTransform.localPosition;
        v.x = Mathf.RoundToInt(v.x);
        v.y = Mathf.RoundToInt(v.y);
        v.z = Mathf.RoundToInt(v.z);
        cachedTransform.localPosition = v;

        Vector3 lhs = cachedTransform.localScale;

        // Rounds to the nearest even size, e.g. 37.6 gives 18.8, then 19, then 38, so half the
        // size is a whole pixel.
        lhs.x = Mathf.RoundToInt(lhs.x * 0.5f) << 1;
        lhs.y = Mathf.RoundToInt(lhs.y * 0.5f) << 1;
        lhs.z = 1f;
        cachedTransform.localScale = lhs;
    }

    override public bool OnUpdate() { return false; }

    public void SetSize(Vector3 newSize)
    {
        transform.localScale = newSize;
        // Refreshing after the scale write lets the scale check in UpdateUVs flag a rebuild.
        UpdateUVs();
    }

    public override void OnFill(
        BetterList<Vector3> verts,
        BetterList<Vector2> uvs,
        BetterList<Color> cols)
    {
        UpdateUVs();

        // Without borders, the base class draws a plain quad.
        if (mOuterUV == mInnerUV)
        {
            base.OnFill(verts, uvs, cols);
            return;
        }

        // Each element holds a column position in x and a row position in y, ordered left to right
        // and top to bottom; indices 1 and 2 are the inner edges.
        Vector2[] mVert = new Vector2[4];
        Vector2[] mUVs = new Vector2[4];

        Texture tex = mainTexture;

        mVert[0] = Vector2.zero;
        mVert[1] = Vector2.zero;
        mVert[2] = new Vector2(1f, -1f);
        mVert[3] = new Vector2(1f, -1f);

        if (tex != null)
        {
            // The y thicknesses are negative because the inner top lies below the outer top,
            // matching the downward negative y of the local quad.
            float t0 = mInnerUV.xMin - mOuterUV.xMin;
            float t1 = mOuterUV.xMax - mInnerUV.xMax;
            float l2 = mInnerUV.yMax - mOuterUV.yMax;
            float l3 = mOuterUV.yMin - mInnerUV.yMin;

            Vector3 Scale = cachedTransform.localScale;
            Scale.x = Mathf.Max(0f, Scale.x);
            Scale.y = Mathf.Max(0f, Scale.y);

            // Avoids dividing by zero below; nothing is emitted.
            if ((Scale.x < 0.0001f) || (Scale.y < 0.0001f)) return;

            Vector2 src = new Vector2(Scale.x / tex.width, Scale.y / tex.height);
            // Border width as a fraction of the widget, e.g. 8 texels on a 256-wide texture at
            // scale 100 gives (8/256)/(100/256) = 0.08.
            Vector2 dst = new Vector2(t0 / src.x, l2 / src.y);
            Vector2 dst2 = new Vector2(t1 / src.x, l3 / src.y);

            Pivot pivot = this.pivot;

            // If the borders exceed the width, the extra grows leftward so the right edge stays at
            // 1, e.g. borders of 0.8 each give columns -0.6, 0.2, 0.2, 1.0.
            if (pivot == Pivot.Right || pivot == Pivot.TopRight || pivot == Pivot.BottomRight)
            {
                mVert[0].x = Mathf.Min(0f, 1f - (dst2.x + dst.x));
                mVert[1].x = mVert[0].x + dst.x;
                mVert[2].x = mVert[0].x + Mathf.Max(dst.x, 1f - dst2.x);
                mVert[3].x = mVert[0].x + Mathf.Max(dst.x + dst2.x, 1f);
            }
            else
            {
                mVert[1].x = dst.x;
                mVert[2].x = Mathf.Max(dst.x, 1f - dst2.x);
                mVert[3].x = Mathf.Max(dst.x + dst2.x, 1f);
            }

            // Same as above for rows: with bottom pivots the overflow extends upward so the bottom
            // edge stays at -1.
            if (pivot == Pivot.Bottom || pivot == Pivot.BottomLeft || pivot == Pivot.BottomRight)
            {
                mVert[0].y = Mathf.Max(0f, -1f - (dst2.y + dst.y));
                mVert[1].y = mVert[0].y + dst.y;
                mVert[2].y = mVert[0].y + Mathf.Min(dst.y, -1f - dst2.y);
                mVert[3].y = mVert[0].y + Mathf.Min(dst.y + dst2.y, -1f);
            }
            else
            {
                mVert[1].y = dst.y;
                mVert[2].y = Mathf.Min(dst.y, -1f - dst2.y);
                mVert[3].y = Mathf.Min(dst.y + dst2.y, -1f);
            }

            mUVs[0] = new Vector2(mOuterUV.xMin, mOuterUV.yMax);
            mUVs[1] = new Vector2(mInnerUV.xMin, mInnerUV.yMax);
            mUVs[2] = new Vector2(mInnerUV.xMax, mInnerUV.yMin);
            mUVs[3] = new Vector2(mOuterUV.xMax, mOuterUV.yMin);
        }
        else
        {
            for (int x = 0; x < 4; ++x)
            {
                mUVs[x] = Vector2.zero;
            }
        }

        // Emits up to nine quads, each with four vertices, UVs and colors in the same corner
        // order.
        for (int x = 0; x < 3; ++x)
        {
            int x2 = x + 1;

            for (int y = 0; y < 3; ++y)
            {
                // Without the center, 8 quads (32 vertices) are added instead of 9 (36).
                if (!mFillCenter && x == 1 && y == 1) continue;

                int y2 = y + 1;

                verts.Add(new Vector3(mVert[x2].x, mVert[y].y, 0f));
                verts.Add(new Vector3(mVert[x2].x, mVert[y2].y, 0f));
                verts.Add(new Vector3(mVert[x].x, mVert[y2].y, 0f));
                verts.Add(new Vector3(mVert[x].x, mVert[y].y, 0f));
                uvs.Add(new Vector2(mUVs[x2].x, mUVs[y].y));
                uvs.Add(new Vector2(mUVs[x2].x, mUVs[y2].y));
                uvs.Add(new Vector2(mUVs[x].x, mUVs[y2].y));
                uvs.Add(new Vector2(mUVs[x].x, mUVs[y].y));
                cols.Add(color);
                cols.Add(color);
                cols.Add(color);
                cols.Add(color);
            }
        }
    }
}
