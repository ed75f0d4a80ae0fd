// A small replacement of the NGUI toolkit, written from its callers.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A named list of sprite rects over one material.
/// </summary>
public class UIAtlas : MonoBehaviour
{
	[System.Serializable]
	public class Sprite
	{
		public string name = "Unity Bug";
		public Rect outer = new Rect(0f, 0f, 1f, 1f);
		public Rect inner = new Rect(0f, 0f, 1f, 1f);
	}

	public enum Coordinates
	{
		Pixels,
		TexCoords,
	}

	[SerializeField] Material material;
	[SerializeField] List<Sprite> sprites = new List<Sprite>();
	[SerializeField] Coordinates mCoordinates = Coordinates.Pixels;

	public string MaterialPath;

	public Material spriteMaterial
	{
		get { return material; }
		set { if (material != value) { material = value; MarkAsDirty(); } }
	}

	public List<Sprite> spriteList
	{
		get { return sprites; }
		set { sprites = value; }
	}

	public Coordinates coordinates
	{
		get { return mCoordinates; }
		set { mCoordinates = value; }
	}

	internal Sprite GetSprite (string name)
	{
		if (string.IsNullOrEmpty(name)) return null;
		foreach (Sprite s in sprites) if (s.name == name) return s;
		return null;
	}

	public List<string> GetListOfSprites ()
	{
		List<string> list = new List<string>();
		foreach (Sprite s in sprites) if (s != null && !string.IsNullOrEmpty(s.name)) list.Add(s.name);
		return list;
	}

	/// <summary>
	/// The material is only loaded on demand (from its bundle, by MaterialPath).
	/// </summary>
	public bool IsNoLoaded () { return material == null; }

	/// <summary>
	/// Makes every sprite that uses this atlas refresh its rects.
	/// </summary>
	public void MarkAsDirty ()
	{
		foreach (UISprite sp in Object.FindObjectsOfType(typeof(UISprite)))
		{
			if (sp.atlas == this) sp.atlas = this;
		}
	}
}
