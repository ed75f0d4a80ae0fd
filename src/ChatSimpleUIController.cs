/*
 * Shows the two newest chat lines in a small strip, scrolls channel-1 messages across the screen
 * as floating text, and pulses the chat, GM chat and GM mail buttons when messages arrive.
 * OnEnable clears or creates the labels and replays the last two entries of Client.Chats through
 * OnChatString. It then subscribes OnChatString and PlayDialogShow to Client.ChatShow and
 * PopUpGmMailBtn to PopGmMailBtn; OnDisable removes all three. Start initialises the HeroVoiceChat
 * singleton and OnDestroy deinitialises it.
 */
using System.Collections;
using net_protocol;
using UnityEngine;

public class ChatSimpleUIController : MonoBehaviour
{
	/// <summary>
	/// Element 0 holds the older line and the last element the newest; OnChatString copies only
	/// element 1 into element 0, so it relies on exactly two labels.
	/// </summary>
	public UIChatLabel[] ChatList;

	public GameObject m_BigButton;
	public GameObject mTweenScale;

	private TweenScale ts;
	private OpenMultiUI omUI;

	public GameObject GMChatBtn;
	public GameObject GMMailBtn;

	TweenScale tsForGMChatBtn;
	TweenScale tsForGMMailBtn;

	GameObject ChatMaiPage;
	GameObject GmMainUI;
    /// <summary>
    /// Set before each replayed message so that channel 4 hides the GM chat button instead of
    /// pulsing it; OnChatString clears it at its end.
    /// </summary>
    bool isOnEnable;

	void OnDestroy()
	{
		Singleton<HeroVoiceChat>.Instance.Deinit();
	}

	void Start()
	{

		// Falls back to a single space when no id is stored.
		string id = PlayerPrefs.GetString("arther_userId", " ");
		Singleton<HeroVoiceChat>.Instance.Init("YOUR_VOICE_APP_KEY", id, string.Empty);
	}

	void OnEnable()
	{
		// With no labels assigned, existing children are removed and two labels are built, the
		// second placed 30 units below the first.
		if (ChatList == null || ChatList.Length == 0 || ChatList[0] == null)
		{
			NGUITools.RemoveChild(transform);
			GameObject _right = NGUITools.AddChild(gameObject);
			UIChatLabel right = _right.AddComponent<UIChatLabel>();

			GameObject _left = NGUITools.AddChild(gameObject);
			_left.transform.localPosition = new Vector3(0, -30, 0);
			UIChatLabel left = _left.AddComponent<UIChatLabel>();

			ChatList = new UIChatLabel[2];
			ChatList[0] = right;
			ChatList[1] = left;

		}

		for (int i = 0; i < ChatList.Length; i++)
		{
			ChatList[i].text = string.Empty;
		}

		Singleton<Client>.Instance.PopGmMailBtn += PopUpGmMailBtn;

		// Resolves the chat page before SetGMChatBtn, which reads ChatMaiPage.active.
		if (ChatMaiPage == null || omUI == null)
		{
			SetMainChatPage();
		}

		if (Singleton<CClientConfig>.Instance.UserGM)
		{
			SetGMChatBtn();

		}



		ArrayList chats = Client.Chats;

		// Replays at most the last two chats: with 5 chats startIdx is 3, so indices 3 and 4 are
		// shown; with 1 chat it is 0.
		int startIdx = chats.Count >= 2 ? chats.Count - 2 : 0;
		for (int i = startIdx; i < chats.Count; i++)
		{
			ChatCellData data = (ChatCellData)chats[i];
			string content = string.Empty;
			// For private and GM messages, the name shown is the sender's when someone else sent
			// it, otherwise the receiver's, or "GM" for TOGM.
			switch (data.chat.message_type)
			{
				case S2CChatMessage.ChatMessageType.WORLD:
					content = string.Format(CDataMgr.GetText(EClientText.E_CT_32), data.chat.send_role_name, data.chat.message);
                    break;
				case S2CChatMessage.ChatMessageType.GANG:
					content = string.Format(CDataMgr.GetText(EClientText.E_CT_32), data.chat.send_role_name, data.chat.message);
					break;
				case S2CChatMessage.ChatMessageType.PRIVATE:
					if (data.chat.send_role_id != Client.ClientRole.role_id)
						content = string.Format(CDataMgr.GetText(EClientText.E_CT_30), data.chat.send_role_name, data.chat.message);
					else
						content = string.Format(CDataMgr.GetText(EClientText.E_CT_31), data.chat.receive_role_name, data.chat.message);
					break;
				case S2CChatMessage.ChatMessageType.FROMGM:
					if (data.chat.send_role_id != Client.ClientRole.role_id)
						content = string.Format(CDataMgr.GetText(EClientText.E_CT_30), "GM", data.chat.message);
					else
						content = string.Format(CDataMgr.GetText(EClientText.E_CT_31), data.chat.receive_role_name, data.chat.message);
					break;
				case S2CChatMessage.ChatMessageType.TOGM:
					if (data.chat.send_role_id != Client.ClientRole.role_id)
						content = string.Format(CDataMgr.GetText(EClientText.E_CT_30), data.chat.send_role_name, data.chat.message);
					else
						content = string.Format(CDataMgr.GetText(EClientText.E_CT_31), "GM", data.chat.message);
					break;
				default:
					content = data.chat.message;
					break;
			}
			// Set on every pass because each OnChatString call resets it to false.
			isOnEnable = true;
			// Both GM message types go to channel 4 with no item; other types use their numeric
			// message_type as the channel.
			if (data.chat.message_type == S2CChatMessage.ChatMessageType.TOGM || data.chat.message_type == S2CChatMessage.ChatMessageType.FROMGM)
				OnChatString(4, content, (int)data.chat.send_role_id, null);
			else
				OnChatString((int)data.chat.message_type, content, (int)data.chat.send_role_id, ChatMain.InitShowItem(data.chat));
		}

		Singleton<Client>.Instance.ChatShow += OnChatString;
		// If the big button reports it is not Inside, the strip deactivates itself before
		// PlayDialogShow is subscribed and before stale tweens are stopped.
		if (m_BigButton != null)
		{
			MainFunctionButtonMove mfbm = m_BigButton.GetComponent<MainFunctionButtonMove>();
			if (!mfbm.Inside)
			{
				gameObject.SetActive(false);
				return;
			}
		}
		// Stops pulse tweens left running from before the object was disabled.
		if (ts != null)
			ts.enabled = false;

		if (tsForGMChatBtn != null)
		{
			tsForGMChatBtn.enabled = false;
		}

		if (tsForGMMailBtn != null)
		{
			tsForGMMailBtn.enabled = false;
		}


		Singleton<Client>.Instance.ChatShow += PlayDialogShow;

		PopUpGmMailBtn();
	}

	/// <summary>
	/// Hides the GM chat button when the main chat page is open. Otherwise it acts only in
	/// "GameHall" when GMTalk or UserGM is set. It builds the button from its prefab once at (-20,
	/// 60), with OpenMultiUI reverses [0] = chat page and [1] = the button itself. It shows the
	/// button when both it and the chat page are hidden.
	/// </summary>
	void SetGMChatBtn()
	{
		if (ChatMaiPage.active && GMChatBtn != null)
		{
			GMChatBtn.SetActive(false);
			return;
		}
		if (Client.NextScene != "GameHall") return;
		if (Singleton<CClientConfig>.Instance.GMTalk || Singleton<CClientConfig>.Instance.UserGM)
		{
			if (GMChatBtn == null)
			{
				GameObject go = Resources.Load("Prefab/UI/GMChatBtn", typeof(GameObject)) as GameObject;
				Vector3 pos = go.transform.localPosition;
				GameObject chatBtn = NGUITools.AddChild(gameObject, go);
				pos.x = -20;
				pos.y = 60;
				chatBtn.transform.localPosition = pos;
				OpenMultiUI chatui = chatBtn.GetComponent<OpenMultiUI>();
				chatui.m_Reverses = new GameObject[2];

				if (ChatMaiPage != null)
				{
					chatui.m_Reverses[0] = SetMainChatPage();
				}
				GMChatBtn = chatBtn;
				chatui.m_Reverses[1] = GMChatBtn;
			}
			if (!GMChatBtn.active && !ChatMaiPage.active)
			{
				GMChatBtn.SetActive(true);
			}
		}
	}
	/// <summary>
	/// Returns the cached page, or else the first reverse of mTweenScale's OpenMultiUI, or else its
	/// first active; ChatMaiPage stays null when both arrays are empty.
	/// </summary>
	GameObject SetMainChatPage()
	{
		if (ChatMaiPage != null) return ChatMaiPage;
		if (omUI == null)
		{
			omUI = mTweenScale.GetComponent<OpenMultiUI>();
		}
		if (omUI.m_Reverses.Length > 0)
		{
			ChatMaiPage = omUI.m_Reverses[0];
		}
		else if (omUI.m_Actives.Length > 0)
		{
			ChatMaiPage = omUI.m_Actives[0];
		}
		return ChatMaiPage;
	}
	void OnDisable()
	{
		Singleton<Client>.Instance.PopGmMailBtn -= PopUpGmMailBtn;
		Singleton<Client>.Instance.ChatShow -= OnChatString;
		Singleton<Client>.Instance.ChatShow -= PlayDialogShow;

	}
	/// <summary>
	/// With two labels this is 1, the slot for the newest line.
	/// </summary>
	int GetLastID()
	{
		return ChatList.Length - 1;
	}

	/// <summary>
	/// Acts only when GM mail is queued, the scene is "GameHall" and no mail UI is open. The first
	/// time, it creates a button from the GM chat prefab whose click calls onGmMailBtnClick.
	/// </summary>
	void PopUpGmMailBtn()
	{
		if (Client.GmMailMsgQueue.Count == 0 || Client.NextScene != "GameHall" || GmMainUI != null) return;
		if (GMMailBtn == null)
        {
			GameObject go = Resources.Load("Prefab/UI/GMChatBtn", typeof(GameObject)) as GameObject;
			Vector3 pos = go.transform.localPosition;
			GameObject mailBtn = NGUITools.AddChild(gameObject, go);
			pos.x = -20;
			pos.y = 60;
			mailBtn.transform.localPosition = pos;
			UIButtonMessage gmBtn = mailBtn.AddComponent<UIButtonMessage>();
			gmBtn.target = gameObject;
			gmBtn.functionName = "onGmMailBtnClick";
			GMMailBtn = mailBtn;

		}
		// When the GM chat button is visible, the mail button sits 67 units to its right, e.g.
		// chat x of -20 puts mail at 47.
		if (GMChatBtn != null && GMChatBtn.active)
		{
			Vector3 t = GMChatBtn.transform.localPosition;
			t.x += 67;
			GMMailBtn.transform.localPosition = t;
		}
		GMMailBtn.SetActive(true);
		ChatIconEffect(GMMailBtn, out tsForGMMailBtn);

	}
	/// <summary>
	/// Replaces the mail button with the GMMail UI; keeping that UI in GmMainUI stops
	/// PopUpGmMailBtn from showing the button again while it exists.
	/// </summary>
	void onGmMailBtnClick()
	{
		GMMailBtn.SetActive(false);
		GameObject go = Resources.Load("Prefab/UI/GMMail", typeof(GameObject)) as GameObject;
		Vector3 pos = go.transform.localPosition;
		GameObject mailUI = NGUITools.AddChild(gameObject, go);
		mailUI.transform.localPosition = pos;
		GmMainUI = mailUI;
		Destroy(GMMailBtn);
		GMMailBtn = null;
	}
	/// <summary>
	/// Spawns a label that drifts right to left. If the newest chat has chat_type 1, the text after
	/// the first colon is replaced with green text 40315; with no colon, IndexOf gives -1 and only
	/// the green text remains.
	/// </summary>
	void PlayDialogShow(int channel, string str, int color, CItem itemShow)
	{
		if (Client.Chats.Count > 0)
		{
			ChatCellData lastChat = (ChatCellData)Client.Chats[Client.Chats.Count - 1];

			if (lastChat != null && lastChat.chat.chat_type == 1)
			{
				str = str.Substring(0, str.IndexOf(":") + 1) + ColorOperation.MakeGreenColor(CDataMgr.GetText(40315));
			}
		}




		// Only channel 1 scrolls, and only when ShowDialog is on in "GameHall" or "GangBattle".
		if (channel != 1 || !Singleton<Client>.Instance.systemConfig.ShowDialog) return;
		if (Client.NextScene != "GameHall" && Client.NextScene != "GangBattle")
			return;

		// The integer overload excludes the maximum, so rate is 1 to 4: 2 green, 3 gold, 4 larger
		// font with a gradient, 1 plain.
		int rate = Random.Range(1, 5);
		if (rate == 2)
			str = ColorOperation.MakeGreenColor(str);
		else if (rate == 3)
			str = ColorOperation.MakeGoldColor(str);

		if (this == null || this.gameObject == null) return;
        
		GameObject go = NGUITools.AddChild(gameObject);
		if (go == null) return;
		UIChatLabel right = go.AddComponent<UIChatLabel>();
		if (rate == 4)
			right.FontSize = 24;

		right.SetShowItem(str, itemShow);

		UILabel[] labels = go.GetComponentsInChildren<UILabel>();
		if (labels != null && labels.Length > 0)
		{
			for (int i = 0; i < labels.Length; i++)
			{
				labels[i].effectStyle = UILabel.Effect.Outline;
				if (rate == 4)
				{
					labels[i].TopColor = ColorOperation.TopColor;
					labels[i].BottomColor = ColorOperation.BottomColor;
				}

			}
		}
		// Range(-5, 8) gives -5 to 7, so y spans -0.5 to 0.7 in world units.
		float y = Random.Range(-5, 8) * 0.1f;
		go.transform.position = new Vector3(1.5f, y, 0);

		// Duration is 6.2 to 7.8 seconds for the move from x 1.5 to x -1.8.
		float tween = 6f + Random.Range(1, 10) * 0.2f;
		// The tween is started only while both this strip and the new label are active in the
		// hierarchy.
		if (this == null || this.gameObject == null || this.gameObject.activeSelf == false || this.gameObject.activeInHierarchy == false
			|| go == null || go.activeSelf == false || go.activeInHierarchy == false)
            return;

		TweenWorldPosition tp = TweenWorldPosition.Begin(go, tween, new Vector3(-1.8f, y, 0), true);
		tp.method = UITweener.Method.Linear;
	}




	/// <summary>
	/// Shifts the newest line up, prefixes the text through ChatRule and runs per-channel effects.
	/// It writes the result into the last label, then rewrites lines whose chat has chat_type 1.
	/// </summary>
	void OnChatString(int channel, string str, int color, CItem itemShow)
	{
		ChatList[0].SetShowItem(ChatList[1].text, ChatList[1].ShowItem);
		string end = Singleton<ChatRule>.Instance.SetPrefix(channel, str);
		string content = end;
		switch (channel)
		{
			// Channel 0 is recoloured with the sender's colour value.
			case 0:
				content = Singleton<ChatRule>.Instance.MakeBaseColor(end, color);
				break;
			case 2:
			case 3:
				// Channels 2 and 3 pulse the chat button when the page it opens is hidden.
				if (omUI == null)
				{
					omUI = mTweenScale.GetComponent<OpenMultiUI>();
				}
				if (omUI.m_Reverses.Length > 0 && omUI.m_Reverses[0].active == false)
				{
					ChatIconEffect(mTweenScale, out ts);
				}
				if (omUI.m_Actives.Length > 0 && omUI.m_Actives[0].active == false)
				{
					ChatIconEffect(mTweenScale, out ts);
				}
				break;
			// Outside replay, a missing GM button is created and pulsed; an existing one is hidden
			// if the chat page is open, otherwise pulsed.
			case 4:
                if (isOnEnable)
                {
                    if ( GMChatBtn != null)
                    {
                        GMChatBtn.SetActive(false);
                    }
                    break;
                }
				if (GMChatBtn == null)
				{
					SetGMChatBtn();
					ChatIconEffect(GMChatBtn, out tsForGMChatBtn);
				}
				else
				{
					if (ChatMaiPage.active && GMChatBtn.active)
					{
						GMChatBtn.SetActive(false);
						break;
					}
					ChatIconEffect(GMChatBtn, out tsForGMChatBtn);
				}

				break;
			default:
				break;
		}

		ChatList[GetLastID()].SetShowItem(content, itemShow);

		for (int i = 0; i < ChatList.Length; i++)
		{
			// Maps label i to chat Count - Length + i: with 5 chats labels 0 and 1 match chats 3
			// and 4; with 1 chat label 0 gets -1 and is skipped.
			int j = Client.Chats.Count - ChatList.Length + i;
			if (j < 0 || j > Client.Chats.Count - 1) continue;

			ChatCellData data = (ChatCellData)Client.Chats[j];

			if (data.chat.chat_type == 1)
			{
				ChatList[i].text = ChatList[i].text.Substring(0, ChatList[i].text.IndexOf(":") + 1) + ColorOperation.MakeGreenColor(CDataMgr.GetText(40315));
			}
		}
        isOnEnable = false;
	}
	/// <summary>
	/// Activates go and starts a 0.4 s ease-in-out ping-pong scale between 1.1 and 1.0; the copied
	/// localScale values are fully overwritten, so the range is fixed.
	/// </summary>
	void ChatIconEffect(GameObject go, out TweenScale tmpTs)
	{
		if (go == null)
		{
			tmpTs = null;
			return;
		}
		if (go.active== false)
		{
			go.SetActive(true);
		}
		ArrayList chats = Client.Chats;


		ChatCellData data = null;
		if (chats.Count > 0)
		{
			data = (ChatCellData)chats[chats.Count - 1];
		}
		
		// The mail button always pulses; other buttons pulse only when the newest chat was sent by
		// another role, otherwise tmpTs is null.
		if (go == GMMailBtn || data.chat.send_role_id != Client.ClientRole.role_id)
		{
			tmpTs = UITweener.Begin<TweenScale>(go, 0.4f);
			Vector3 to = gameObject.transform.localScale;

			to.x = 1.0f;
			to.y = 1.0f;
			to.z = 1.0f;
			Vector3 from = gameObject.transform.localScale;

			from.x = 1.1f;
			from.y = 1.1f;
			from.z = 1.1f;
			tmpTs.from = from;
			tmpTs.to = to;

			tmpTs.method = UITweener.Method.EaseInOut;
			tmpTs.style = UITweener.Style.PingPongLoop;

		}
		else
		{
			tmpTs = null;
		}

	}
}
