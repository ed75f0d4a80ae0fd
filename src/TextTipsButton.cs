/*
 * On click, looks up the text for each id in TextId, in order, and opens a text tip, passing this
 * object.
 */
using UnityEngine;
using System.Collections.Generic;

public class TextTipsButton : MonoBehaviour {
    public int[] TextId;
	void OnClick()
	{
        List<string> ls = new List<string>();
        for (int i = 0; i < TextId.Length; i++)
        {
            ls.Add(CDataMgr.GetText(TextId[i]));
        }
        Client.DoOpenTextTips(ls, null, gameObject);
	}
}
