using UnityEngine;

public class ChatButtonResponse : MonoBehaviour
{
	ChatWindow m_Chat;

	// Use this for initialization
	void Start()
	{
		m_Chat = (ChatWindow)FindObjectOfType(typeof(ChatWindow));
	}

	// Update is called once per frame
	void Update()
	{

	}

	void OnClick()
	{
		// Assumes a ChatWindow existed when Start ran.
		m_Chat.m_bShowInput = !m_Chat.m_bShowInput;
	}
}
