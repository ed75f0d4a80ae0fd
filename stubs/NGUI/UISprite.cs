// A small replacement of the NGUI toolkit, written from its callers.
using UnityEngine;

/// <summary>
/// A widget showing one sprite of an atlas, by name.
/// </summary>
public class UISprite : UIWidget
{
	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName;

	protected UIAtlas.Sprite mSprite;
	protected Rect mOuter;
	protected Rect mOuterUV;
	Material mMat;

	public UIAtlas atlas
	{
		get { return mAtlas; }
		set
		{
			mAtlas = value;
			mSprite = null;
			mOuter = new Rect();
			MarkAsChanged();
		}
	}

	public string spriteName
	{
		get { return mSpriteName; }
		set
		{
			if (mSpriteName != value)
			{
				mSpriteName = value;
				mSprite = null;
				MarkAsChanged();
			}
		}
	}

	public UIAtlas.Sprite sprite
	{
		get { Init(); return mSprite; }
	}

	public Rect outerUV
	{
		get { UpdateUVs(); return mOuterUV; }
	}

	public override Material material
	{
		get { return mMat != null ? mMat : (mAtlas != null ? mAtlas.spriteMaterial : null); }
		set { mMat = value; MarkAsChanged(); }
	}

	/// <summary>
	/// Width over height of the sprite's rect.
	/// </summary>
	public float aspectRatio
	{
		get
		{
			Vector3 size = GetSpriteSize();
			return size.y != 0f ? size.x / size.y : 1f;
		}
	}

	public int height { get { return Mathf.RoundToInt(GetSpriteSize().y); } }

	/// <summary>
	/// Looks the sprite up by name in the atlas.
	/// </summary>
	protected void Init ()
	{
		if (mSprite == null && mAtlas != null) mSprite = mAtlas.GetSprite(mSpriteName);
	}

	public virtual void UpdateUVs ()
	{
		Init();
		if (mSprite != null && mOuter != mSprite.outer)
		{
			mOuter = mSprite.outer;
			mOuterUV = mOuter;
			Texture tex = mainTexture;
			if (tex != null && mAtlas.coordinates == UIAtlas.Coordinates.Pixels)
			{
				mOuterUV = NGUIMath.ConvertToTexCoords(mOuterUV, tex.width, tex.height);
			}
			mChanged = true;
		}
	}

	/// <summary>
	/// Pixel size of the sprite's rect, with a z of 1.
	/// </summary>
	public Vector3 GetSpriteSize ()
	{
		Init();
		if (mSprite == null) return cachedTransform.localScale;
		Rect r = mSprite.outer;
		Texture tex = mainTexture;
		if (mAtlas.coordinates == UIAtlas.Coordinates.TexCoords && tex != null)
		{
			return new Vector3(Mathf.RoundToInt(r.width * tex.width), Mathf.RoundToInt(r.height * tex.height), 1f);
		}
		return new Vector3(Mathf.RoundToInt(r.width), Mathf.RoundToInt(r.height), 1f);
	}

	/// <summary>
	/// Rounds the position and sizes the widget to the sprite's pixels.
	/// </summary>
	public override void MakePixelPerfect ()
	{
		base.MakePixelPerfect();
		Init();
		if (mSprite != null) cachedTransform.localScale = GetSpriteSize();
	}

	public override void OnFill (BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color> cols)
	{
		Vector2 uv0 = new Vector2(mOuterUV.xMin, mOuterUV.yMin);
		Vector2 uv1 = new Vector2(mOuterUV.xMax, mOuterUV.yMax);

		verts.Add(new Vector3(1f, 0f, 0f));
		verts.Add(new Vector3(1f, -1f, 0f));
		verts.Add(new Vector3(0f, -1f, 0f));
		verts.Add(new Vector3(0f, 0f, 0f));

		uvs.Add(uv1);
		uvs.Add(new Vector2(uv1.x, uv0.y));
		uvs.Add(uv0);
		uvs.Add(new Vector2(uv0.x, uv1.y));

		cols.Add(color);
		cols.Add(color);
		cols.Add(color);
		cols.Add(color);
	}
}
