using UnityEngine;

public class PrivateChatInputNameUIController : MonoBehaviour
{
	public UILabel input;

	/// <summary>
	/// Rejects an empty name, the player's own name, and anyone already on the friend list. The
	/// friend list is checked only once it has loaded. Any other name is searched, as the friend
	/// screens do; the result's cell sends the friend application.
	/// </summary>
	void OnAddFriendByName()
	{
		string name = input.text;
		if (string.IsNullOrEmpty(input.text))
		{
			Client.DoTishiCentre(0, CDataMgr.GetText(9000), 0);
			return;
		}
		if (name.Equals(Client.ClientRole.name))
		{
			Client.DoTishiCentre(0, CDataMgr.GetText(9022), 0);
			return;
		}
		if (Client.FriendMgr.Inited)
		{
			foreach (net_protocol.PBFriend member in Client.FriendMgr.Friends)
			{
				if (name.Equals(member.role_name))
				{
					Client.DoTishiCentre(0, CDataMgr.GetText(9023), 0);
					return;
				}
			}
		}
		CClientSendMessage.SendSearchFriend(name);
		gameObject.SetActive(false);
	}

	/// <summary>
	/// A search request is sent only for a non-empty name.
	/// </summary>
	void OnGetName()
	{
		if (!string.IsNullOrEmpty(input.text))
		{
			CClientSendMessage.SendSearchFriend(input.text);
		}
	}
}
