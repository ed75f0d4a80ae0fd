/*
 * Clicking a named cell adds that emotion through Client.DoAddEmotion.
 */
using UnityEngine;
using net_protocol;

public class EmotionCellResponse : MonoBehaviour
{
	public string mSpriteName;

	void OnClick()
	{
		if (!string.IsNullOrEmpty(mSpriteName))
		{
			Client.DoAddEmotion(mSpriteName);
		}
	}
}
