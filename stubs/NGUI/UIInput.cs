// A small replacement of the NGUI toolkit, written from its callers.
using UnityEngine;

/// <summary>
/// A text field: its text is shown by its label (the first one on it or under it), DefaultText
/// while empty; a submit calls functionName on eventReceiver (this object when none is set) with
/// the text.
/// </summary>
public class UIInput : MonoBehaviour
{
	public GameObject eventReceiver;
	public string functionName = "OnSubmit";

	[SerializeField] string mDefaultText;
	UILabel mLabel;
	string mText = "";
	bool mDoInit = true;

	/// <summary>
	/// The hint the label shows while the field is empty: the label's own text at first.
	/// </summary>
	public string DefaultText
	{
		get { Init(); return mDefaultText; }
	}

	public string text
	{
		get { Init(); return mText; }
		set { Init(); mText = value ?? ""; UpdateLabel(); }
	}

	void Init ()
	{
		if (!mDoInit) return;
		mDoInit = false;
		mLabel = GetComponentInChildren<UILabel>();
		if (mDefaultText == null) mDefaultText = mLabel != null ? mLabel.text : "";
	}

	void UpdateLabel ()
	{
		if (mLabel != null) mLabel.text = mText.Length > 0 ? mText : mDefaultText;
	}

	/// <summary>
	/// The host's typing: sets the text and submits it.
	/// </summary>
	public void SimulateSubmit (string text)
	{
		this.text = text;
		GameObject go = eventReceiver != null ? eventReceiver : gameObject;
		go.SendMessage(functionName, mText, SendMessageOptions.DontRequireReceiver);
	}
}
