// A small replacement of the NGUI toolkit, written from its callers.
using UnityEngine;

/// <summary>
/// A widget showing the texture of its own material.
/// </summary>
public class UITexture : UIWidget
{
	[SerializeField] Material mMat;

	/// <summary>
	/// The path the texture was loaded from.
	/// </summary>
	public string MaterialPath;

	public int visibleFlag = 0;

	/// <summary>
	/// The material given to the texture; null until one is.
	/// </summary>
	public override Material material
	{
		get { return mMat; }
		set { if (mMat != value) { mMat = value; MarkAsChanged(); } }
	}

	/// <summary>
	/// Loads the texture at path + extension; the caller puts it into the material.
	/// </summary>
	public Texture2D AysnLoadTex (string path, string extension)
	{
		MaterialPath = path + extension;
		return Resources.Load(path, typeof(Texture2D)) as Texture2D;
	}

	/// <summary>
	/// Lets go of the material that was loaded for this texture.
	/// </summary>
	public void ReleaseSyncLoadMaterial ()
	{
		mMat = null;
		MaterialPath = null;
		MarkAsChanged();
	}

	static public void ReleaseMaterialAndTexture (Material mat)
	{
		if (mat == null) return;
		if (mat.mainTexture != null) Object.Destroy(mat.mainTexture);
		Object.Destroy(mat);
	}

	/// <summary>
	/// Sizes the widget to the texture's pixels.
	/// </summary>
	public override void MakePixelPerfect ()
	{
		base.MakePixelPerfect();
		Texture tex = mainTexture;
		if (tex != null) cachedTransform.localScale = new Vector3(tex.width, tex.height, 1f);
	}
}
