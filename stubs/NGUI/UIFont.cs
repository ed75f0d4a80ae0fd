// A small replacement of the NGUI toolkit, written from its callers.
using System.Text;
using UnityEngine;

/// <summary>
/// Measures and wraps text in font units (one unit is one font size): a full-width character is
/// one unit wide, any other half a unit. No glyphs are drawn.
/// </summary>
public class UIFont : MonoBehaviour
{
	static public Font ArtFont;
	static UIFont mDefault;

	/// <summary>
	/// The font of labels that were given none.
	/// </summary>
	static public UIFont Default
	{
		get
		{
			if (mDefault == null)
			{
				GameObject go = new GameObject("UIFont");
				Object.DontDestroyOnLoad(go);
				go.SetActive(false);
				mDefault = go.AddComponent<UIFont>();
			}
			return mDefault;
		}
	}

	static float CharWidth (char c, int fontSize, int spacingX)
	{
		float w = c < 0x2E80 ? 0.5f : 1f;
		return fontSize > 0 ? w + (float)spacingX / fontSize : w;
	}

	/// <summary>
	/// Drops the [rrggbb] and [-] colour codes.
	/// </summary>
	static string StripSymbols (string text)
	{
		if (string.IsNullOrEmpty(text)) return text ?? string.Empty;
		StringBuilder sb = new StringBuilder(text.Length);
		for (int i = 0; i < text.Length; ++i)
		{
			int skip = SymbolLength(text, i);
			if (skip > 0) { i += skip - 1; continue; }
			sb.Append(text[i]);
		}
		return sb.ToString();
	}

	static int SymbolLength (string text, int i)
	{
		if (text[i] != '[') return 0;
		if (i + 2 < text.Length && text[i + 1] == '-' && text[i + 2] == ']') return 3;
		if (i + 7 < text.Length && text[i + 7] == ']')
		{
			for (int j = 1; j < 7; ++j) if (!System.Uri.IsHexDigit(text[i + j])) return 0;
			return 8;
		}
		return 0;
	}

	public Vector2 CalculatePrintedSize (string text, int lineSpacingY, bool encoding, int fontSize)
	{
		return CalculatePrintedSize(text, lineSpacingY, encoding, fontSize, 0);
	}

	internal Vector2 CalculatePrintedSize (string text, int lineSpacingY, bool encoding, int fontSize, int spacingX)
	{
		if (string.IsNullOrEmpty(text)) return Vector2.zero;
		if (encoding) text = StripSymbols(text);
		string[] lines = text.Split('\n');
		float width = 0f;

		foreach (string line in lines)
		{
			float w = 0f;
			foreach (char c in line) w += CharWidth(c, fontSize, spacingX);
			width = Mathf.Max(width, w);
		}
		float lineHeight = fontSize > 0 ? 1f + (float)lineSpacingY / fontSize : 1f;
		return new Vector2(width, lines.Length * lineHeight - (lineHeight - 1f));
	}

	/// <summary>
	/// Fits the text into maxWidth units: a single line is cut where it overflows, several lines
	/// break there.
	/// </summary>
	public string WrapText (string text, float maxWidth, bool multiline, bool encoding, int fontSize)
	{
		if (string.IsNullOrEmpty(text) || maxWidth <= 0f) return text;
		StringBuilder sb = new StringBuilder(text.Length);
		float w = 0f;

		for (int i = 0; i < text.Length; ++i)
		{
			char c = text[i];
			int skip = encoding ? SymbolLength(text, i) : 0;
			if (skip > 0) { sb.Append(text, i, skip); i += skip - 1; continue; }
			if (c == '\n')
			{
				if (!multiline) break;
				sb.Append(c);
				w = 0f;
				continue;
			}
			float cw = CharWidth(c, fontSize, 0);
			if (w + cw > maxWidth && w > 0f)
			{
				if (!multiline) break;
				sb.Append('\n');
				w = 0f;
			}
			sb.Append(c);
			w += cw;
		}
		return sb.ToString();
	}
}
