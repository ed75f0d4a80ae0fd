/*
 * Fills one chat row and opens a shared player menu when the row is clicked. SetData stores the
 * sender and message and switches the row between a voice record cell and a text label by
 * chat_type. OnClick opens the static friendMenu at this cell unless the channel rules block it,
 * and tints the name yellow; the CloseFriendMenu event, hooked while enabled, sets it back to
 * white.
 */
using UnityEngine;
using net_protocol;
using System;

public class ChatCellController : MonoBehaviour {
	public RecordCellResponse RecordCell;
	public UILabel labelrole;
	public UILabel labeltime;
	public UIChatLabel labelinformation;

    private int channel;
    private string rolename;
    private long roleId;
    public ChatMain main;
    public GameObject friendPrefab;
    private S2CChatMessage mCacheMessage;

    /// <summary>
    /// One menu shared by every chat cell; the first click creates it and later clicks move it to
    /// the clicked cell.
    /// </summary>
    public static SmallMenuControler friendMenu = null;

    void OnEnable()
    {
        Singleton<Client>.Instance.CloseFriendMenu += new Client.OnCloseFriendMenu(ClearName);
    }

    void OnDisable()
    {
        Singleton<Client>.Instance.CloseFriendMenu -= new Client.OnCloseFriendMenu(ClearName);
    }

	public void SetData(string name, string time, string info, int channel, string rolename,long roleID, S2CChatMessage chat, CItem showItem) {
        mCacheMessage = chat;

        this.channel = channel;
        this.rolename = rolename;
        this.roleId = roleID;

		this.labelrole.text = name;
		// Requires a ChatShowPlayerName component on the name label.
		this.labelrole.GetComponent<ChatShowPlayerName> ().PlayerId = roleId;
		this.labeltime.text = time;
		// chat_type 1 shows the voice cell, with the message as record id and the duration
		// formatted, e.g. 7 gives 7''  S; any other type shows the text label with the optional
		// item.
		if (chat.chat_type == 1) {
			GameObjectOperator.SetGameObjectUnActive (labelinformation);
			GameObjectOperator.SetGameObjectActive (RecordCell);
			RecordCell.RecordId = chat.message;
			RecordCell.VoiceInfoLbl.text = string.Format("{0:d}''  S",chat.duration);
		} else {
			GameObjectOperator.SetGameObjectUnActive(RecordCell);
			GameObjectOperator.SetGameObjectActive(labelinformation);
            labelinformation.SetShowItem(info, showItem);
            showItem = null;
		}
	}

    void OnClick()
    {
        // GM channel rows are not clickable unless the client config marks this user as GM.
        if (this.main.CurrentChannel == EChannel.E_CT_GM && !Singleton<CClientConfig>.Instance.UserGM) {
            return;
        }
        
        // Channel 0 rows and the player's own messages, matched by role name, open nothing.
        if (channel != 0 && !Client.ClientRole.name.Equals(rolename))
        {
            OpenFriendPanel();
            this.labelrole.color = Color.yellow;
        }
    }

    void OpenFriendPanel()
    {
        if (friendMenu == null) {
            // The first instance is placed at this cell's position and rotation but not parented
            // to it; later opens parent it to the clicked cell.
            friendMenu =
                ((GameObject)GameObject.Instantiate(friendPrefab, this.transform.position, this.transform.rotation)).GetComponent<SmallMenuControler>();
        } else {

            friendMenu.transform.parent = this.transform;
            friendMenu.transform.position = this.transform.position;
            friendMenu.transform.rotation = this.transform.rotation;
            friendMenu.gameObject.SetActive(true);
        }
        PlayerBasicInfoForShow info = new PlayerBasicInfoForShow ();
        // Only the role name is filled; the other fields are empty strings.
        info.SetData (rolename, string.Empty, string.Empty, string.Empty, true);
        friendMenu.SetBasicDataForChatUI(info, roleId ,labelinformation, this.transform.position,mCacheMessage);
    }

    void ClearName()
    {
        this.labelrole.color = Color.white;
    }
}
