/*
 * Collects chat strings from Client.Chat into a GUIContent list and toggles m_bShowInput with
 * backquote or F6, unless the focused IMGUI control is "inputbox". While input is hidden, the
 * collider is disabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChatWindow : MonoBehaviour
{
	Vector2 m_scrollPosition = Vector2.zero;
	string m_name = "!";

	List<GUIContent> m_Chats = new List<GUIContent>();

	public bool m_bShowInput = false;
	bool m_bShowMarket = false;

	// Use this for initialization
	void Start()
	{
		Singleton<Client>.Instance.Chat += AddChat;
	}

	void OnDestroy()
	{
		Singleton<Client>.Instance.Chat -= AddChat;
	}

	// Update is called once per frame
	void Update()
	{
		if (Input.GetKeyUp("`") || Input.GetKeyUp(KeyCode.F6))
		{
			if (GUI.GetNameOfFocusedControl() != "inputbox")
				m_bShowInput = !m_bShowInput;
		}

		if (m_bShowInput)
		{
		}
		else
		{
			if (collider != null)
				collider.enabled = false;
		}
	}

	void AddChat(int channal, string str, int color)
	{
		m_Chats.Add(new GUIContent(str));
	}
}
