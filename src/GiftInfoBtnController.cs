/*
 * Opens the GiftUI panel with new-server or big-gift-bag content. Every instance listens to
 * EarlyActivityDisplay for its whole lifetime. Only BigGiftBag buttons listen to
 * GiftInfoContentReceive, and only while enabled.
 */
using UnityEngine;

/// <summary>
/// 大厅界面右上方的大礼包按钮与新服奖励按钮的控制类
/// </summary>
public class GiftInfoBtnController : MonoBehaviour {
	
	public GiftInfoTypes m_gtype = GiftInfoTypes.NewServerAward;
	
	void Awake () {
		Singleton<Client>.Instance.EarlyActivityDisplay += OpenNewServerTips;
	}
	
	void OnEnable()
	{
		if (m_gtype == GiftInfoTypes.BigGiftBag)
		{
			Singleton<Client>.Instance.GiftInfoContentReceive += OpenGiftTips;
		}
	}
	
	void OnDisable()
	{
		if (m_gtype == GiftInfoTypes.BigGiftBag)
		{
			Singleton<Client>.Instance.GiftInfoContentReceive -= OpenGiftTips;
		}
	}
	
	void OnDestroy () {
		Singleton<Client>.Instance.EarlyActivityDisplay -= OpenNewServerTips;
	}
	
	void OpenNewServerTips(string content)
	{
		Client.DoUINodeShow("GiftUI", true);
		Client.DoOpenGiftInfo(GiftInfoTypes.NewServerAward, content);
	}
	
	void OpenGiftTips(string content)
	{
		Client.DoUINodeShow("GiftUI", true);
		Client.DoOpenGiftInfo(GiftInfoTypes.BigGiftBag, content);
	}
	
	void OnClick()//按下！
	{
		if (m_gtype == GiftInfoTypes.BigGiftBag)
		{
			Client.DoUINodeShow("GiftUI", true);
			// Opens straight away with gift info already cached on the client.
			Client.DoOpenGiftInfo(m_gtype, Singleton<Client>.Instance.giftInfo);
		}
		
		if (m_gtype == GiftInfoTypes.NewServerAward)
		{
			// Sends a request instead of opening the panel; OpenNewServerTips opens it on
			// EarlyActivityDisplay.
			CClientSendMessage.SendEarlyActivityDisplay();
		}
	}
}
