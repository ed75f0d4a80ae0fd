// A small replacement of the NGUI toolkit, written from its callers.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the atlas sprites whose names start with namePrefix, in name order, over and over. Each
/// frame is sized to its pixels times Scale.
/// </summary>
public class UISpriteAnimation : MonoBehaviour
{
	[SerializeField] int framesPerSecond = 30;
	public Vector3 Scale = Vector3.one;

	[SerializeField] string mPrefix = "";

	UISprite mSprite;
	float mDelta = 0f;
	int mIndex = 0;
	List<string> mSpriteNames = new List<string>();

	public string namePrefix
	{
		get { return mPrefix; }
		set { if (mPrefix != value) { mPrefix = value; RebuildSpriteList(); } }
	}

	void Start () { RebuildSpriteList(); }

	void Update ()
	{
		if (mSprite == null || mSpriteNames.Count < 2) return;
		mDelta += Time.deltaTime;
		float rate = framesPerSecond > 0 ? 1f / framesPerSecond : 0f;
		if (rate >= mDelta) return;

		mDelta = rate > 0f ? mDelta - rate : 0f;
		if (++mIndex >= mSpriteNames.Count) mIndex = 0;
		mSprite.spriteName = mSpriteNames[mIndex];
		mSprite.MakePixelPerfect();
		mSprite.cachedTransform.localScale = Vector3.Scale(mSprite.cachedTransform.localScale, Scale);
	}

	void RebuildSpriteList ()
	{
		if (mSprite == null) mSprite = GetComponent<UISprite>();
		mSpriteNames.Clear();
		if (mSprite == null || mSprite.atlas == null) return;

		foreach (UIAtlas.Sprite sp in mSprite.atlas.spriteList)
		{
			if (string.IsNullOrEmpty(mPrefix) || sp.name.StartsWith(mPrefix)) mSpriteNames.Add(sp.name);
		}
		mSpriteNames.Sort(System.StringComparer.Ordinal);
		mIndex = 0;
	}
}
