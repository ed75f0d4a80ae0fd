/*
 * Fills a UILabel at startup with the texts for several IDs from CDataMgr, joined by newlines,
 * after applying the configured line spacing.
 */
using UnityEngine;

public class LabelTextMgr : MonoBehaviour {
	public int[] IDs;
	public bool mChanged = false;
	public UILabel textLabel;
    public int mSpaceingY = 0;
	string mOldString = string.Empty;

	// Use this for initialization
	void Start () {
		if(textLabel == null)
		{
            textLabel = gameObject.GetComponent<UILabel>();
			if(textLabel == null)
			{
				Debug.Log("Need UILabel");
			}
		}
        textLabel.lineSpacingY = mSpaceingY;
		ChangedCurrentText();
	}

	void ChangedCurrentText()
	{
		int mlen = IDs.Length;
		for(int i = 0; i < mlen; ++i)
		{
			// Builds the string with no leading newline, so IDs {1,2} give "text1\ntext2"; an
			// empty result restarts the join.
			if(string.IsNullOrEmpty(mOldString))
				mOldString = GetTextData(IDs[i]);
			else
				mOldString += "\n" + GetTextData(IDs[i]);
		}
		textLabel.text = mOldString;
	}

    private string GetTextData(int index)
    {
        return CDataMgr.GetText(index);
    }
	
	// Update is called once per frame
	void Update () {

    }

}
