// A small replacement of the NGUI toolkit, written from its callers.
using UnityEngine;

/// <summary>
/// Shows its label's text a few characters at a time, then removes itself.
/// </summary>
public class TypewriterEffect : MonoBehaviour
{
	[SerializeField] int charsPerSecond = 40;

	UILabel mLabel;
	string mText;
	int mOffset = 0;
	float mNextChar = 0f;

	void Update ()
	{
		if (mLabel == null)
		{
			mLabel = GetComponent<UILabel>();
			if (mLabel == null) { Destroy(this); return; }
			mText = mLabel.text;
			mLabel.text = "";
		}

		if (mOffset < mText.Length)
		{
			if (mNextChar > Time.time) return;
			mNextChar = Time.time + 1f / Mathf.Max(1, charsPerSecond);
			mLabel.text = mText.Substring(0, ++mOffset);
		}
		else
		{
			Destroy(this);
		}
	}
}
