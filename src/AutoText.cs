/*
 * Replaces the attached UILabel's text with CDataMgr's entry for index, keeps the old text on
 * null, then removes itself.
 */
using System;
using UnityEngine;

[ExecuteInEditMode]
public class AutoText : MonoBehaviour
{
	public int index;
	private void Awake()
	{
		UILabel component = base.GetComponent<UILabel>();
		if (component != null)
		{
	        string text = CDataMgr.GetText(this.index);
			if (text != null)
			{
				component.text = text;
			}
		}
		global::UnityEngine.Object.Destroy(this);
	}
}
