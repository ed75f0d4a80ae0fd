// A small replacement of the NGUI toolkit, written from its callers.
using UnityEngine;

/// <summary>
/// A widget showing text. Its size comes from the font's measure of the text, in font units.
/// </summary>
public class UILabel : UIWidget
{
	public enum Effect
	{
		None,
		Shadow,
		Outline,
	}

	[SerializeField] string mText = "";
	[SerializeField] int mFontSize = 20;
	[SerializeField] int mLineWidth = 0;
	[SerializeField] bool mMultiline = true;
	[SerializeField] bool mEncoding = true;
	[SerializeField] Effect mEffectStyle = Effect.None;
	[SerializeField] Color mEffectColor = Color.black;
	[SerializeField] Color mTopColor = Color.white;
	[SerializeField] Color mBottomColor = Color.white;
	[SerializeField] int mLineSpacingY = 0;
	[SerializeField] int mFontSpacingX = 0;
	UIFont mFont;
	Font mTrueTypeFont;

	public string text
	{
		get { return mText; }
		set
		{
			if (value == null) value = "";
			if (mText != value) { mText = value; MarkAsChanged(); }
		}
	}

	public UIFont font
	{
		// An unset font falls back to UIFont.Default here, whereas NGUI's label gives null.
		get { if (mFont == null) mFont = UIFont.Default; return mFont; }
		// Marks the label changed even when the same font is set again, whereas NGUI's setter
		// first checks for a change.
		set { mFont = value; MarkAsChanged(); }
	}

	public Font TrueTypeFont
	{
		get { return mTrueTypeFont; }
		set { mTrueTypeFont = value; MarkAsChanged(); }
	}

	public int FontSize
	{
		get { return mFontSize; }
		set { if (mFontSize != value) { mFontSize = value; MarkAsChanged(); } }
	}

	public int FontSpacingX
	{
		get { return mFontSpacingX; }
		set { if (mFontSpacingX != value) { mFontSpacingX = value; MarkAsChanged(); } }
	}

	public int lineSpacingY
	{
		get { return mLineSpacingY; }
		set { if (mLineSpacingY != value) { mLineSpacingY = value; MarkAsChanged(); } }
	}

	/// <summary>
	/// Width in pixels past which the text wraps; 0 for no wrapping.
	/// </summary>
	public int lineWidth
	{
		get { return mLineWidth; }
		set { if (mLineWidth != value) { mLineWidth = value; MarkAsChanged(); } }
	}

	public bool supportEncoding
	{
		get { return mEncoding; }
		set { if (mEncoding != value) { mEncoding = value; MarkAsChanged(); } }
	}

	public Effect effectStyle
	{
		get { return mEffectStyle; }
		set { if (mEffectStyle != value) { mEffectStyle = value; MarkAsChanged(); } }
	}

	public Color effectColor
	{
		get { return mEffectColor; }
		set { if (mEffectColor != value) { mEffectColor = value; MarkAsChanged(); } }
	}

	public Color TopColor
	{
		get { return mTopColor; }
		set { if (mTopColor != value) { mTopColor = value; MarkAsChanged(); } }
	}

	public Color BottomColor
	{
		get { return mBottomColor; }
		set { if (mBottomColor != value) { mBottomColor = value; MarkAsChanged(); } }
	}

	/// <summary>
	/// The text as shown: wrapped at lineWidth.
	/// </summary>
	public string processedText
	{
		get
		{
			if (mLineWidth <= 0 || mFontSize <= 0) return mText;
			return font.WrapText(mText, (float)mLineWidth / mFontSize, mMultiline, mEncoding, mFontSize);
		}
	}

	public override Vector2 relativeSize
	{
		get { return font.CalculatePrintedSize(processedText, mLineSpacingY, mEncoding, mFontSize, mFontSpacingX); }
	}
}
