/*
 * Wraps a native Android voice-chat object for recording, uploading and playing voice clips,
 * forwarding each call by method name through AndroidJavaObject. Init has to run first. It creates
 * the native object and a callback GameObject whose name is handed to the native side, and every
 * other method calls through that native object.
 */
using UnityEngine;

public class HeroVoiceChat : Singleton<HeroVoiceChat>
{
	GameObject mCallbackReceiver = null;
	AndroidJavaObject mAndroidObj = null;

	public void Init(string gameId,string userId,string serverUrl = "")
	{
		// Both objects are created only once and reused on later Init calls, but the object name
		// and the init call are sent again every time.
		if(mCallbackReceiver == null)
		{
			mCallbackReceiver = new GameObject("VoiceChatCallback");
			mCallbackReceiver.AddComponent<HeroVoiceChatCallbackReceiver>();
		}

		if(null == mAndroidObj)
		{
			mAndroidObj = new AndroidJavaObject("com.linekong.voice.UnityWrapper", new object[0]);
		}

		// The native side receives this GameObject's name so that its results can be delivered to
		// the HeroVoiceChatCallbackReceiver attached to it.
		mAndroidObj.Call("setUnityObjName", new object[1]{mCallbackReceiver.name});
		mAndroidObj.Call("init", new object[3]{gameId, userId, string.Empty});
	}

	public void Deinit()
	{
		mAndroidObj.Call("deinit", new object[0]);
	}

	public void SetGameID(string gameID)
	{
		mAndroidObj.Call("setGameID", new object[1]{gameID});
	}

	public void SetUserID(string uid)
	{
		mAndroidObj.Call("setUserID", new object[1]{uid});
	}

	public void StartRecord(int type)
	{
		// The record type is passed to the native startRecord unchanged, as a boxed int.
		mAndroidObj.Call("startRecord", new object[1]{type});
	}

	public void StopRecord()
	{
		mAndroidObj.Call("stopRecord", new object[0]);
	}

	public void StartPlay(string recordID,int type)
	{
        mAndroidObj.Call("startPlay", new object[2] { recordID, type });
	}

	public void StopPlay()
	{
		mAndroidObj.Call("stopPlay", new object[0]);
	}

	public void UploadRecord(string recordID,string type)
	{
        mAndroidObj.Call("uploadRecord", new object[1] { recordID });
	}

	public void ClearCache()
	{
		mAndroidObj.Call("clearCache", new object[0]);
	}

	public void ClearRecord(string audioId,int type)
	{
		mAndroidObj.Call("clearRecord", new object[2]{audioId,type});
	}
}
