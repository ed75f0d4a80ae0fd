// A small replacement of the NGUI toolkit, written from its callers.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the last maxEntries lines and shows them in the label on it, one a line.
/// </summary>
public class UITextList : MonoBehaviour
{
	[SerializeField] int maxEntries = 50;

	UILabel mLabel;
	List<string> mLines = new List<string>();

	public void Clear ()
	{
		mLines.Clear();
		UpdateLabel();
	}

	public void Add (string text)
	{
		mLines.Add(text);
		while (mLines.Count > maxEntries && maxEntries > 0) mLines.RemoveAt(0);
		UpdateLabel();
	}

	void UpdateLabel ()
	{
		if (mLabel == null) mLabel = GetComponent<UILabel>();
		if (mLabel != null) mLabel.text = string.Join("\n", mLines.ToArray());
	}
}
