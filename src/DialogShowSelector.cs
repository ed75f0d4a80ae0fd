/*
 * Toggles systemConfig.ShowDialog, the flag that gates scrolling chat text, and shows the matching
 * text and colour. A frame later, it clicks the channel button to close the selector.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DialogShowSelector : MonoBehaviour
{
	public UILabel m_SelectBack;
	public GameObject m_SelectChannelBtn;

	void OnEnable()
	{
		SetLabelColor();
	}

	void OnClick()
	{
		Singleton<Client>.Instance.systemConfig.ShowDialog = !Singleton<Client>.Instance.systemConfig.ShowDialog;
		SetLabelColor();
		StartCoroutine(WaitToClose());
	}

	IEnumerator WaitToClose()
	{
		// An integer yield waits one frame, not five seconds.
		yield return 5;
		m_SelectChannelBtn.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}

	void SetLabelColor()
	{
		if (Singleton<Client>.Instance.systemConfig.ShowDialog)
		{
			m_SelectBack.color = ColorOperation.TopColor;
			m_SelectBack.text = CDataMgr.GetText(45107);
		}
		else
		{
			m_SelectBack.color = Color.white;
			m_SelectBack.text = CDataMgr.GetText(45106);
		}
	}
}
