// A small replacement of the NGUI toolkit, written from its callers.
using UnityEngine;

/// <summary>
/// A sprite shown only up to fillAmount, growing in fillDirection.
/// </summary>
public class UIFilledSprite : UISprite
{
	public enum FillDirection
	{
		TowardRight,
		TowardLeft,
	}

	[SerializeField] FillDirection mFillDirection = FillDirection.TowardRight;
	[SerializeField] float mFillAmount = 1f;

	public FillDirection fillDirection
	{
		get { return mFillDirection; }
		set { if (mFillDirection != value) { mFillDirection = value; mChanged = true; } }
	}

	public float fillAmount
	{
		get { return mFillAmount; }
		set
		{
			float val = Mathf.Clamp01(value);
			if (mFillAmount != val) { mFillAmount = val; mChanged = true; }
		}
	}
}
