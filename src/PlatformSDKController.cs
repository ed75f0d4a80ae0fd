/*
 * Bridges a native platform SDK and the game. Outgoing requests go through
 * Singleton<PlatformCall>.Instance.Call with a method-name string, and the private handlers below
 * each take one string message coming back from the SDK. InitSDK must run first, because it hands
 * this GameObject's name to the native side. Handlers parse the message with LKJson and then
 * update Client login state, send auth or clear-role messages to the server, or quit the app, and
 * most then raise a matching event with the raw message. The login, logout and skip flags are
 * static, so they are shared by all instances, and mSelf holds the one instance that registered.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
public class PlatformSDKController : MonoBehaviour
{
	/// <summary>
	/// Set in Awake to the first instance. onSdkInitFinish invokes the configured login method on
	/// it, and OnDestroy deinitialises the SDK only when the instance being destroyed is this one.
	/// </summary>
	public static PlatformSDKController mSelf = null;

    /// <summary>
    /// Every event below is raised with the unmodified SDK string, after its handler has done its
    /// own work. The null check in each handler means having no subscribers is a no-op.
    /// </summary>
    public delegate void OnSdkInitFinishDelegate(string msg);
	public event OnSdkInitFinishDelegate SdkInitFinish;

	public delegate void onListFinishDelegate(string msg);
	public event onListFinishDelegate ListFinish;

	public delegate void onLoginFinishDelegate(string msg);
    public event onLoginFinishDelegate LoginFinish;

	public delegate void onLoginFailedDelegate(string msg);
    public event onLoginFailedDelegate LoginFailed;

	public delegate void OnPayFinishDelegate(string msg);
    public event OnPayFinishDelegate PayFinish;

	public delegate void onLeavePlatformDelegate(string msg);
    public event onLeavePlatformDelegate LeavePlatform;

	public delegate void onCancelLoginDelegate(string msg);
    public event onCancelLoginDelegate CancelLogin;

	public delegate void onSdkExitDelegate(string msg);
	public event onSdkExitDelegate SdkExit;

	public delegate void OnSdk2UnityLocalUserDelegate(string msg);
	public event OnSdk2UnityLocalUserDelegate Sdk2UnityLocalUser;

	public delegate void OnSdk2UnityFriendsDelegate(string msg);
	public event OnSdk2UnityFriendsDelegate Sdk2UnityFriends;

	public delegate void OnSdk2UnityLogoutDelegate(string msg);
	public event OnSdk2UnityLogoutDelegate Sdk2UnityLogout;

	public delegate void OnSdk2UnityUnregisterDelegate(string msg);
	public event OnSdk2UnityUnregisterDelegate Sdk2UnityUnregister;

	public delegate void OnSdk2UnitySendMessageDelegate(string msg);
	public event OnSdk2UnitySendMessageDelegate Sdk2UnitySendMessage;

	public delegate void OnSdk2UnityPostStoryDelegate(string msg);
	public event OnSdk2UnityPostStoryDelegate Sdk2UnityPostStory;

	public delegate void OnSdk2UnityDebugDelegate(string msg);
	public event OnSdk2UnityDebugDelegate Sdk2UnityDebug;

	public delegate void OnSdk2UnityCommonErrorDelegate(string msg);
	public event OnSdk2UnityCommonErrorDelegate Sdk2UnityCommonError;

	public delegate void OnSdk2UnitySendMessageErrorDelegate(string msg);
	public event OnSdk2UnitySendMessageErrorDelegate Sdk2UnitySendMessageError;

	public delegate void OnSdk2UnityPostStoryErrorDelegate(string msg);
	public event OnSdk2UnityPostStoryErrorDelegate Sdk2UnityPostStoryError;

	public delegate void OnSdk2UnityFriendsErrorDelegate(string msg);
	public event OnSdk2UnityFriendsErrorDelegate Sdk2UnityFriendsError;

	public delegate void OnSdk2UnityLogoutErrorDelegate(string msg);
	public event OnSdk2UnityLogoutErrorDelegate Sdk2UnityLogoutError;
	
	public delegate void OnSdk2UnityUnregisterErrorDelegate(string msg);
	public event OnSdk2UnityUnregisterErrorDelegate Sdk2UnityUnregisterError;

	/// <summary>
	/// Static, so their values outlive any single controller instance. m_SkipCallFun works as a
	/// one-shot switch that onLogoutFinish consumes.
	/// </summary>
	private static bool m_isFirstLogin = true;
	private static bool m_isNeedLoginOut = false;
	private static bool m_SkipCallFun = false;

	void Awake() 
	{
		// A duplicate destroys only its own component, not the GameObject, and returns, so mSelf
		// keeps pointing at the first instance.
		if (mSelf != null && mSelf != this) 
		{
			Destroy(this);
			return;
		}
		mSelf = this;
	}
	
	/// <summary>
	/// Registers the object name under two native call names, then optionally shows the clause. SDK
	/// callbacks depend on these names, so this should run before any SDK request.
	/// </summary>
	public void InitSDK()
	{
        UnityEngine.Debug.Log("Unity::InitSDK");
        Singleton<PlatformCall>.Instance.Call("SetMessageObjName", gameObject.name);
        Singleton<PlatformCall>.Instance.Call("U3dSetKakaoMessageObjName", gameObject.name);
        CallU3dShowClause();
	}
    /// <summary>
    /// Subscribes while enabled and unsubscribes in OnDisable, so a disabled controller stops
    /// pushing the server id on login.
    /// </summary>
    void OnEnable()
    {
        Singleton<Client>.Instance.LoginSuccess += LoginSuccess;
    }
    void OnDisable()
    {
        Singleton<Client>.Instance.LoginSuccess -= LoginSuccess;
    }
    void LoginSuccess()
    {
        // PlayerPrefs.GetInt returns 0 when "lastServerID" is unset, so the SDK then receives "0".
        Singleton<PlatformCall>.Instance.Call("U3dSetSid", PlayerPrefs.GetInt("lastServerID").ToString());
    }
    #region SDK消息响应

	void onInitFinish(string msg)
	{
		Debug.Log(" ==================== onInitFinish: msg " + msg + " ====================== ");
        onSdkInitFinish(msg);
	}

    /// <summary>
    /// The LoginFunciton config names a method of this class to run after init. When it is empty,
    /// the stored-credentials path in onListFinish runs instead.
    /// </summary>
    void onSdkInitFinish(string msg)
    {
        string loginFun = PlatformSDKConfig.SharedInstance().GetStringConfig(PlatformSDKConfig.LoginFunciton, string.Empty);
        UnityEngine.Debug.Log(string.Format("[onSdkInitFinish->msg = {0},loginFun = {1}]", msg, loginFun));
        if (string.IsNullOrEmpty(loginFun))
        {
            onListFinish(msg);
        }
        else
        {
            // The lookup includes non-public instance methods, so any one-string handler here,
            // such as CallU3dLogin or CallSetMuteAndThirdLogin, can be named. An unknown name
            // returns null and is silently skipped.
            MethodInfo method = typeof(PlatformSDKController).GetMethod(loginFun, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (method != null)
            {
                // Invoked on mSelf rather than this, with the init message as the single argument.
                method.Invoke(mSelf,new string[]{msg});
            }
        }
        // Raised on both branches, after the login step has been started.
        if (SdkInitFinish != null)
        {
            SdkInitFinish(msg);
        }
    }
    /// <summary>
    /// A LoginFunciton target: it applies the mute setting carried by the init message before
    /// starting the SDK login.
    /// </summary>
    void CallSetMuteAndThirdLogin(string msg)
    {
        SetMuteWithMessage(msg);
        CallU3dLogin(msg);
    }
    void SetMuteWithMessage(string msg)
    {
        LKJson jsonSerializer = new LKJson();
   
        // When deserialisation yields null, no mute setting is changed.
        LKJsonObj jsonData = jsonSerializer.DeSerializer(msg);

        if (jsonData != null)
        {
            if (jsonData.ContainsKey("isMusic"))
            {
                int music = int.Parse(jsonData["isMusic"].ToString());
                //0:开音乐  1:关音乐
                bool isOpenMusic;
                // An isMusic of 0 yields true and any other integer yields false. Its negation
                // goes to systemConfig.Mute, to the "Mute" pref as 1 or 0, and to the listener.
                // int.Parse throws on a value that is not an integer.
                if (music == 0)
                {
                    isOpenMusic = true;
                }
                else
                {
                    isOpenMusic = false;
                }
                Singleton<Client>.Instance.systemConfig.Mute = !isOpenMusic;
                PlayerPrefs.SetInt("Mute", !isOpenMusic ? 1 : 0);
                PlayerPrefs.Save();
                BackMusic.Instance.SetLisetnerMute(!isOpenMusic);
                UnityEngine.Debug.Log("save mute" + Singleton<Client>.Instance.systemConfig.Mute.ToString());
            }
        }
    }
    /// <summary>
    /// With WaitingSecBeforeLogin at 0, U3dLogin is called at once. Any other value defers it to
    /// the coroutine. Either way U3dLogin receives an empty string, not msg.
    /// </summary>
    void CallU3dLogin(string msg)
    {
        LKDebug.Log("CallU3dLogin");
        int waitingSec = PlatformSDKConfig.SharedInstance().GetIntConfig(PlatformSDKConfig.WaitingSecBeforeLogin, 0);
        if (waitingSec == 0)
        {
            Singleton<PlatformCall>.Instance.Call("U3dLogin", string.Empty);
        }
        else
        {
            // Started by method name with msg as its argument, although the coroutine does not use
            // msg.
            StartCoroutine("WaitingForCallU3dLogin",msg);
        }
    }
    void CallU3dIsLogin(string msg)
    {
        Singleton<PlatformCall>.Instance.Call("U3dIsLogin");
    }
    IEnumerator WaitingForCallU3dLogin(string msg)
    {
        // Re-reads the config rather than receiving the delay from the caller. For example, a
        // value of 3 waits three seconds, then calls U3dLogin.
        int sec = PlatformSDKConfig.SharedInstance().GetIntConfig(PlatformSDKConfig.WaitingSecBeforeLogin, 0);
        yield return new WaitForSeconds(sec);
        LKDebug.Log("WaitingForCallU3dLogin:: sec = " + sec);
        Singleton<PlatformCall>.Instance.Call("U3dLogin", string.Empty);
    }
    void CallClientToDoLogin(string msg)
    {
        // A LoginFunciton target that hands login to the client's own static DoLogin.
        Client.DoLogin();
    }

	void onListFinish(string msg)
	{
		// When Create returns false, auth is sent with the user name, password and type held in
		// CClientConfig. ListFinish is raised in both cases.
		if(!Singleton<CreatePassport>.Instance.Create())    //判断本地存储用户名和密码是否存在,通过账号密码登录
		{
            CClientSendMessage.SendAuth(Singleton<CClientConfig>.Instance.UserName, Singleton<CClientConfig>.Instance.PassWord, Singleton<CClientConfig>.Instance.UserType, String.Empty);
		}

		if (ListFinish != null)
		{
			ListFinish(msg);
		}
	}

	void onLoginFinish(string msg)
	{   
		UnityEngine.Debug.Log("onLoginFinish msg: " + msg);
        // Runs before any parsing, so the SDK gets the last server id and the state becomes
        // E_LOGINED even for a message that yields no credentials.
        Singleton<PlatformCall>.Instance.Call("U3dInitServer", PlayerPrefs.GetInt("lastServerID").ToString());
        Singleton<Client>.Instance.LoginState = EClientLoginState.E_LOGINED;
		// Messages of two characters or fewer, such as "{}", skip auth entirely but still raise
		// LoginFinish.
		if(msg.Length > 2)
		{
            msg = msg.Trim();
			string code = string.Empty;
			string uid = string.Empty;
			string token = string.Empty;
			string uname = string.Empty;

			// With IsNewPlatformSdk (default true), the message is JSON with code, userId and
			// token. Auth is sent only when code is exactly "1".
			if (PlatformSDKConfig.SharedInstance().GetBoolConfig("IsNewPlatformSdk", true))
			{
				LKJson jsonSerializerParse = new LKJson();

				LKJsonObj jsonParseData = jsonSerializerParse.DeSerializer(msg);

				if (jsonParseData["code"] != null)
				{
					code = jsonParseData["code"].ToString();
				}

				if (code == "1")
				{
					if (jsonParseData["userId"] != null)
					{
						uid = jsonParseData["userId"].ToString();
					}

					if (jsonParseData["token"] != null)
					{
						token = jsonParseData["token"].ToString();
					}

					// The token is masked in the log.
					UnityEngine.Debug.Log("onLoginFinish success: uid=" + uid + " token=***" + " platform=" + GameDefine.PingTaiType + " extended=null");
					
                    CClientSendMessage.SendAuth(uid, token, GameDefine.PingTaiType, string.Empty);
				}
			}
			else
			{
	            // The older format accepts either a brace-delimited JSON object with uid, token
	            // and uname, or '='-separated text.
	            if (msg[0] == '{' && msg[msg.Length - 1] == '}')
				{
					LKJson jsonSerializerParse = new LKJson();

	                LKJsonObj jsonParseData = jsonSerializerParse.DeSerializer(msg);

	                if (jsonParseData["uid"] != null)
						uid = jsonParseData["uid"].ToString();
					if (jsonParseData["token"] != null)
						token = jsonParseData["token"].ToString();
					if (jsonParseData["uname"] != null)
						uname = jsonParseData["uname"].ToString();
				}
				else
				{
					// Empty entries are dropped, so "42==abc" and "42=abc" both split into uid
					// "42" and token "abc". A third part becomes uname. Any other count leaves uid
					// and token empty, and auth is still sent with them.
					string[] token_tmp = msg.Split(new Char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
					
					if (token_tmp.Length == 2)
					{
						uid = token_tmp[0];
						token = token_tmp[1];
						
					}
					else if(token_tmp.Length == 3)
					{
						
						uid = token_tmp[0];
						token = token_tmp[1];
						uname = token_tmp[2];						
					}
				}
						
                // The same uname fills all three tags. For example, uname "bob" gives
                // "<SdkVersion>bob<Pad>bob<UnixTime>bob".
                string extended = string.Format("<SdkVersion>{0}<Pad>{1}<UnixTime>{2}", uname, uname, uname);
                LKDebug.Log(string.Format("[onLoginFinish->msg = {0},uid ={1},token = {2},extended = {3}]",msg,uid,"***",extended));

                CClientSendMessage.SendAuth(uid, token, GameDefine.PingTaiType, extended);
			}
		}
		
		if (LoginFinish != null)
		{
			LoginFinish(msg);
		}
	}
	
	void OnPayFinish(string msg)
	{
		// Only logs and forwards. Payment results are not interpreted here.
		Debug.Log(" ========================== onPayFinish msg: " + msg + " ========================== ");
		if (PayFinish != null)
		{
			PayFinish(msg);
		}
	}

	
	/// <summary>
	/// Accessors for the static flags. Inside this class, only onLogoutFinish reads and resets
	/// these values.
	/// </summary>
	public void SetNeedLogOutState(bool isNeed)
	{
		m_isNeedLoginOut = isNeed;
	}
	
	public bool GetNeedLogOutState()
	{
		return m_isNeedLoginOut;
	}

	public bool GetIsFirstLogin()
	{
		return m_isFirstLogin;
	}

	public void SetIsFirstLogin(bool isFirst)
	{
		m_isFirstLogin = isFirst;
	}

	public void SetSkipCallFun(bool isSkip)
	{
		m_SkipCallFun = isSkip;
	}
	
	public bool GetSkipCallFun()
	{
		return m_SkipCallFun;
	}
	
	void onLeavePlatform(string msg)
	{
		// LevelPlatformType 0 returns to the login scene through QuitGame, and 1 exits the app.
		// Other values only raise LeavePlatform, which is raised after either action as well.
		int levelType = PlatformSDKConfig.SharedInstance().GetIntConfig(PlatformSDKConfig.LevelPlatformType, 0);
		UnityEngine.Debug.Log("onLeavePlatform  msg= " + msg + "       levelType = " + levelType);
		if(levelType == 0)
		{
			onSDKToLoginScene(msg);
		}
		else if(levelType == 1)
		{
			onSdkExit(msg);
		}

		if (LeavePlatform != null)
		{
			LeavePlatform(msg);
		}
	}
	
	/// <summary>
	/// onCancelLogin and onLoginCancel are two callback names that both raise CancelLogin.
	/// </summary>
	void onCancelLogin(string msg)
	{
		if (CancelLogin != null)
		{
			CancelLogin(msg);
		}
	}
	
	void onLoginCancel(string msg)
	{
		if (CancelLogin != null)
		{
			CancelLogin(msg);
		}
	}
	
	void onLoginFailed(string msg)
	{
		if (LoginFailed != null)
		{
			LoginFailed(msg);
		}
	}
	
	void onLogoutFinish(string msg) 
	{
		UnityEngine.Debug.Log(" ========================== onLogoutFinish  msg: " + msg+ "========================== ");
		UnityEngine.Debug.Log("设置需要登出状态false");
		// The need-logout flag is cleared on every logout callback, including suppressed ones.
		SetNeedLogOutState(false);
		bool skipCallFun = GetSkipCallFun();
		// A set skip flag swallows exactly one logout callback: it is reset and nothing else
		// happens.
		if (skipCallFun)
		{
			UnityEngine.Debug.Log("skip logout callfun");
			SetSkipCallFun(false);
		}else{
			LKJson jsonSerializerParse = new LKJson();
			
			LKJsonObj jsonParseData = jsonSerializerParse.DeSerializer(msg);

			// Defaults to "1", so a message without a code counts as a successful logout.
			string code = "1";
			if (jsonParseData["code"] != null)
			{
				code = jsonParseData["code"].ToString();
			}
				
			UnityEngine.Debug.Log("ccccode === = " + code);
			if (code == "1")
			{
				Singleton<Client>.Instance.LoginState = EClientLoginState.E_LOGOUT;
				// LogoutType uses the same mapping as onLeavePlatform: 0 returns to the login
				// scene and 1 exits. No event is raised on this path.
				int levelType = PlatformSDKConfig.SharedInstance().GetIntConfig(PlatformSDKConfig.LogoutType, 0);
				if(levelType == 0)
				{
					onSDKToLoginScene(msg);
				}
				else if(levelType == 1)
				{
					onSdkExit(msg);
				}
			}else{
                UnityEngine.Debug.Log("退出取消");
			}
		}
		
	}
	
	void onSwitchAccountFinish(string msg)
	{
		UnityEngine.Debug.Log(" ==================== onSwitchAccountFinish  msg: " + msg+ " =================== ");
		// Account switching is handled exactly like a logout, so the skip flag and the LogoutType
		// choice apply to it too.
		onLogoutFinish(msg);
	}
	
	void onSDKToLoginScene(string msg)
	{
        // Used for value 0 of LevelPlatformType and LogoutType. msg is ignored.
        Singleton<Client>.Instance.QuitGame();
	}


    void onSdkExit(string msg)
	{
        UnityEngine.Debug.Log("Unity::onSdkExit");
		// Disconnects before requesting quit. SdkExit is still raised after the Quit request.
		Client.NetWork.DisConnect();
		Application.Quit();

		if (SdkExit != null)
		{
			SdkExit(msg);
		}
	}
	
	void onExitFinish(string msg)
	{
        UnityEngine.Debug.Log(" ==================== onExitFinish  msg: " + msg + " =================== ");
		msg = msg.Trim();
		string code = string.Empty;
        LKJson jsonSerializerParse = new LKJson();
        LKJsonObj jsonParseData = jsonSerializerParse.DeSerializer(msg);

		// A missing code leaves code empty, so only an explicit "1" disconnects and quits.
		// Anything else does nothing.
		if (jsonParseData["code"] != null)
		{
			code = jsonParseData["code"].ToString();
		}

		if (code == "1")
		{
            UnityEngine.Debug.Log("游戏退出成功");
			Client.NetWork.DisConnect();
			Application.Quit();
		}
	}
	void onDownloadNewVersion(string msg)
	{
		// Quits unconditionally, whatever the message says.
		Application.Quit();
	}
	
	void onUnregisterFinish(string msg)
	{
        UnityEngine.Debug.Log("onUnregisterFinish->msg:" + msg);
        LKJson jsonSerializerParse = new LKJson();
        LKJsonObj jsonParseData = jsonSerializerParse.DeSerializer(msg);
        if (jsonParseData != null)
        {
            // int.Parse throws if status is missing or not an integer. Status 1 asks the server to
            // clear the role, and any other value only logs.
            int status = int.Parse(jsonParseData["status"].ToString());
            if (status == 1)
            {
                CClientSendMessage.SendClearRole();
            }
            else
            {
                UnityEngine.Debug.Log("onUnregisterFinish failed.");
            }
        }
	}
	
	void onIsLoginFinish(string msg)
	{
        UnityEngine.Debug.Log("onIsLoginFinish->msg:" + msg);
        LKJson jsonSerializerParse = new LKJson();
        LKJsonObj jsonParseData = jsonSerializerParse.DeSerializer(msg);
        if (jsonParseData != null)
        {
            // Status 1 restarts SDK login through CallU3dLogin, which honours the configured
            // delay. Any other value sets E_WAIT_LOGIN.
            int status = int.Parse(jsonParseData["status"].ToString());
            if (status == 1)
            {
                CallU3dLogin(string.Empty);
            }
            else
            {
                Singleton<Client>.Instance.LoginState = EClientLoginState.E_WAIT_LOGIN;
            }
        }
        // The client's IsLoginFinish callback runs in every case, even when the message did not
        // parse.
        if (Singleton<Client>.Instance.IsLoginFinish != null)
            Singleton<Client>.Instance.IsLoginFinish();
	}

	void onQueryInvitedFriendNumFinish(string msg)
	{
        UnityEngine.Debug.Log("onQueryInvitedFriendNumFinish->msg:" + msg);
        LKJson jsonSerializerParse = new LKJson();
        LKJsonObj jsonParseData = jsonSerializerParse.DeSerializer(msg);
        // The count is forwarded only when the message has an amount. Otherwise the callback is
        // not called.
        if (jsonParseData != null && jsonParseData["amount"] != null)
        {
            int amount = int.Parse(jsonParseData["amount"].ToString());
            if (Singleton<Client>.Instance.QueryInvitedFriendNumFinish != null)
            {
                Singleton<Client>.Instance.QueryInvitedFriendNumFinish(amount);
            }
        }
	}
    /// <summary>
    /// The OnSdk2Unity handlers from here on are pure pass-throughs, each raising only its own
    /// event with the raw message.
    /// </summary>
    void OnSdk2UnityLocalUser(string msg)
    {
        if (Sdk2UnityLocalUser != null)
        {
            Sdk2UnityLocalUser(msg);
        }
    }
    void OnSdk2UnityFriends(string msg)
    {
        if (Sdk2UnityFriends != null)
        {
            Sdk2UnityFriends(msg);
        }
    }
    void OnSdk2UnityLogout(string msg)
    {
        if (Sdk2UnityLogout != null)
        {
            Sdk2UnityLogout(msg);
        }
    }
    void OnSdk2UnityUnregister(string msg)
    {
        if (Sdk2UnityUnregister != null)
        {
            Sdk2UnityUnregister(msg);
        }
    }
    void OnSdk2UnitySendMessage(string msg)
    {
        if (Sdk2UnitySendMessage != null)
        {
            Sdk2UnitySendMessage(msg);
        }

    }
    void OnSdk2UnityPostStory(string msg)
    {
        if (Sdk2UnityPostStory != null)
        {
            Sdk2UnityPostStory(msg);
        }
    }
    void OnSdk2UnityDebug(string msg)
    {
        if (Sdk2UnityDebug != null)
        {
            Sdk2UnityDebug(msg);
        }

    }
    void OnSdk2UnityCommonError(string msg)
    {
        if (Sdk2UnityCommonError != null)
        {
            Sdk2UnityCommonError(msg);
        }
    }
    void OnSdk2UnitySendMessageError(string msg)
    {
        if (Sdk2UnitySendMessageError != null)
        {
            Sdk2UnitySendMessageError(msg);
        }
    }
    void OnSdk2UnityPostStoryError(string msg)
    {
        if (Sdk2UnityPostStoryError != null)
        {
            Sdk2UnityPostStoryError(msg);
        }
    }
    void OnSdk2UnityFriendsError(string msg)
    {
        if (Sdk2UnityFriendsError != null)
        {
            Sdk2UnityFriendsError(msg);
        }
    }
    void OnSdk2UnityLogoutError(string msg)
    {
        if (Sdk2UnityLogoutError != null)
        {
            Sdk2UnityLogoutError(msg);
        }
    }
    void OnSdk2UnityUnregisterError(string msg)
    {
        if (Sdk2UnityUnregisterError != null)
        {
            Sdk2UnityUnregisterError(msg);
        }
    }
    void OnSendRigister(string msg)
    {
    }
    #endregion
    void OnDestroy()
    {
        // Instances destroyed as duplicates in Awake skip this, so only the registered controller
        // deinitialises the SDK.
        if (mSelf == this)
            Singleton<PlatformCall>.Instance.Call("U3dDeinit");
        UnityEngine.Debug.Log("PlatformSDKController OnDestroy");
    }

	/// <summary>
	/// 获取到google play账号
	/// </summary>
	/// <param name="msg"></param>
	void onReceiveGoogleIdFinish(string msg)
	{
		Debug.Log("onReceiveGoogleIdFinish" + msg);
		// The raw message is forwarded to the server without parsing.
		CClientSendMessage.SendGoogleRegisterMessage(msg);
	}
    void CallU3dShowClause()
    {
        // Defaults to false, so the clause is shown only when the config enables it.
        bool isShowClause = PlatformSDKConfig.SharedInstance().GetBoolConfig(PlatformSDKConfig.IsShowClause, false);
        if (isShowClause)
            Singleton<PlatformCall>.Instance.Call("U3dShowClause");
    }
}
