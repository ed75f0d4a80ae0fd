/*
 * A button that posts a prebuilt room invitation to world chat and then locks itself during a
 * countdown. InitTalkInfo must run first to build mTalkStr from the room type and scene data.
 * OnClick sends that text after the VIP AutoTalk privilege check and starts CountDown, which
 * re-enables the button at the end.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UITalkButton : MonoBehaviour{

	private string mTalkStr;
	private UIImageButton mImgButton;
	private UILabel mLabel;
	private int CoolTime = 10;
	private int mRoomId;
	private int mSceneId;
	private int mRoomType;

	void OnEnable()
	{
		mImgButton = GetComponentInChildren<UIImageButton>();
		mLabel = GetComponentInChildren<UILabel>();
		mImgButton.enable = true;
		mLabel.text = CDataMgr.GetText(45500);
	}

	void OnDisable()
	{
		mTalkStr = string.Empty;
		StopCoroutine("CountDown");
	}

	public void InitTalkInfo(int roomType,int sceneid,int roomid)
	{
		// If the object was inactive, activating it here runs OnEnable, which resets the button
		// and label.
		gameObject.SetActive(true);
		mRoomType = roomType;
		string str = string.Empty;
		// Room types other than 1 and 4 leave the template empty, so the message is empty.
		if(roomType == 1)
		{
			str = CDataMgr.GetText(45501);
		}
		else if(roomType == 4)
		{
			str = CDataMgr.GetText(45502);
		}

		int level = CDataMgr.GameScene.GetData<int>(sceneid, WDB_GameSceneField.SceneLevel);
		string name = CDataMgr.GameScene.GetData<string>(sceneid, WDB_GameSceneField.Name);

		mTalkStr = string.Format(str,level,name,roomid);
		mRoomId = roomid;
		mSceneId = sceneid;
	}

	void OnClick()
	{
		Client.VipMgr.DoPrivilegeAction(WDB_VipField.AutoTalk, () => {
			mImgButton.enable = false;
			// Types 4 and 1 add a channel code plus the room and scene ids; other types send plain
			// chat.
			if(mRoomType == 4)
			{
				CClientSendMessage.SendWorldChat(mTalkStr, 0, 0, null,305,mRoomId,mSceneId);	
			}
			else if(mRoomType == 1)
			{
				CClientSendMessage.SendWorldChat(mTalkStr, 0, 0, null,201,mRoomId,mSceneId);
			}
			else CClientSendMessage.SendWorldChat(mTalkStr, 0, 0, null);
			StartCoroutine(CountDown());
		});
	}

	IEnumerator CountDown()
	{
		// Counts from CoolTime down to 0 inclusive, so with 10 the label shows 11 values over 11
		// seconds.
		int timeCount = CoolTime;
		while(timeCount >= 0)
		{
			mLabel.text = timeCount.ToString();
			yield return new WaitForSeconds(1f);
			timeCount -= 1;
		}
		mImgButton.enable = true;
		mLabel.text = CDataMgr.GetText(45500);
	}
}
