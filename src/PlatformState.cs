/*
 * Bridges game-side platform requests to an Android plugin through AndroidJavaObject calls,
 * picking between two plugin interfaces by the IsNewPlatformSdk config flag, which most methods
 * read on each call. In older mode the plugin handle is created only by SetMessageObjName. In
 * newer mode SetMessageObjName only stores the receiver object name, and U3dInit creates the
 * handle and passes that name on, so SetMessageObjName must run before U3dInit. Until the handle
 * exists, calls into the plugin are skipped. Exceptions inside the try blocks are logged and
 * swallowed, so callers get no failure signal.
 */
using System;
using UnityEngine;

public class PlatformState
{
	/// <summary>
	/// Receiver object name passed to the newer plugin on init, login, logout, pay and exit; stays
	/// empty until SetMessageObjName runs in newer mode.
	/// </summary>
	private string gameObjName = string.Empty;

	private string userId;

	/// <summary>
	/// The single plugin handle shared by every method; created lazily by SetMessageObjName in
	/// older mode or by U3dInit in newer mode, and never replaced once set.
	/// </summary>
	private AndroidJavaObject mAndroidObj;

	private static MessageBox.OnOK qb;

	public PlatformState()
	{
	}

	public void SetMessageObjName(string objName)
	{
		// Older mode creates the handle here if needed and gives the receiver name straight to the
		// plugin; a failed construction is logged and leaves the handle null.
		if (!PlatformSDKConfig.SharedInstance().GetBoolConfig("IsNewPlatformSdk", true))
		{
			if (this.mAndroidObj == null)
			{
				try
				{
					this.mAndroidObj = new AndroidJavaObject("com.lk.sdk.PluginInterface", new object[0]);
				}
				catch (Exception exception)
				{
					Debug.Log(string.Concat("Unity::SetMessageObjName->", exception.Message));
				}
			}
			if (this.mAndroidObj != null)
			{
				this.mAndroidObj.Call("setMessageObjName", new object[] { objName });
			}
		}
		else
		{
			Debug.Log("SetMessageObjName =============  set gameObjName = objName then do nothing!!!");
			// Newer mode only stores the name; U3dInit later hands it to the plugin, so this call
			// has to come first.
			this.gameObjName = objName;
		}
	}

	public void U3dInit(string customInfo)
	{
		// customInfo is parsed before the mode check, but only the older branch reads its gameId;
		// the newer branch forwards the raw string.
		LKJson parser = new LKJson();
		LKJsonObj info = parser.DeSerializer(customInfo);
		if (!PlatformSDKConfig.SharedInstance().GetBoolConfig("IsNewPlatformSdk", true))
		{
			// Older mode does not create the handle here, so without a prior SetMessageObjName
			// this branch does nothing.
			if (this.mAndroidObj != null)
			{
				try
				{
					// Older init sends only the gameId value taken from customInfo.
					this.mAndroidObj.Call("init", new object[] { info["gameId"].ToString() });
					return;
				}
				catch (Exception exception)
				{
					Debug.Log(string.Concat("init is error message:", exception.Message));
					return;
				}
			}
		}
		else
		{
			if (this.mAndroidObj == null)
			{
				try
				{
					// Newer mode creates the handle here; if construction throws, the handle stays
					// null and the init call below is skipped.
					this.mAndroidObj = new AndroidJavaObject("com.oksdk.helper.UnityPluginInterface", new object[0]);
				}
				catch (Exception exception)
				{
					Debug.Log(string.Concat("Unity::U3dInit->", exception.Message));
				}
			}
			if (this.mAndroidObj != null)
			{
				Debug.Log(string.Concat(new string[] { "U3dInit=========== gameObjName： ", this.gameObjName, " customInfo： ", customInfo }));
				try
				{
					// Newer init passes the stored receiver name together with the unparsed
					// customInfo.
					this.mAndroidObj.Call("OKSDKInit", new object[] { this.gameObjName, customInfo });
				}
				catch (Exception exception)
				{
					Debug.Log(string.Concat("OKSDKInit is error message:", exception.Message));
				}
			}
		}
	}

	public void U3dInitIAPForAppstore(string appId, string customInfo)
	{
	}

	public void U3dLogin(string ext)
	{
		// Server id and name come from the last saved selection; a missing id becomes "0" and a
		// missing name an empty string.
		string serverId = PlayerPrefs.GetInt("lastServerID", 0).ToString();
		string serverName = PlayerPrefsEx.GetString("lastServerName");
		if (string.IsNullOrEmpty(serverName))
		{
			serverName = string.Empty;
		}
		string loginJson = string.Empty;
		if (string.IsNullOrEmpty(ext))
		{
			// With no ext, a fresh object is built: id 5 and name S1 give
			// {"serverId":"5","serverName":"S1"}.
			loginJson = string.Format("{{\"serverId\":\"{0}\",\"serverName\":\"{1}\"}}", serverId, serverName);
		}
		else
		{
			string serverInfo = string.Format(",\"serverId\":\"{0}\",\"serverName\": \"{1}\"", serverId, serverName);
			// The server fields are inserted before ext's last character, which has to be the
			// closing brace: {"a":"1"} becomes {"a":"1","serverId":"5","serverName": "S1"}. Only
			// the older branch sends this merged text; the newer branch passes ext unchanged.
			loginJson = ext.Insert(ext.Length - 1, serverInfo);
		}
		LKDebug.Log(string.Concat("Call->U3dLogin ", loginJson));
		if (!PlatformSDKConfig.SharedInstance().GetBoolConfig("IsNewPlatformSdk", true))
		{
			if (this.mAndroidObj != null)
			{
				try
				{
					this.mAndroidObj.Call("login", new object[] { loginJson });
					return;
				}
				catch (Exception exception)
				{
					Debug.Log(string.Concat("login is error message:", exception.Message));
					return;
				}
			}
		}
		else if (this.mAndroidObj != null)
		{
			// Newer mode: on the first login only the first-login flag is cleared. On later
			// logins, if a logout is pending, the skip flag is set and the plugin is logged out
			// before the login call.
			if (!PlatformSDKController.mSelf.GetIsFirstLogin())
			{
				if (PlatformSDKController.mSelf.GetNeedLogOutState())
				{
					Debug.Log("U3dLogin --- not first login m_isNeedLoginOut = true");
					PlatformSDKController.mSelf.SetSkipCallFun(true);
					this.mAndroidObj.Call("OKSDKLogout", new object[] { this.gameObjName, string.Empty });
				}
			}
			else
			{
				PlatformSDKController.mSelf.SetIsFirstLogin(false);
			}
			Debug.Log(string.Concat(new string[] { "U3dLogin============= gameObjName： ", this.gameObjName, " ext： ", ext }));
			try
			{
				this.mAndroidObj.Call("OKSDKLogin", new object[] { this.gameObjName, ext });
			}
			catch (Exception exception)
			{
				Debug.Log(string.Concat("OKSDKLogin is error message:", exception.Message));
			}
		}
	}

	public void U3dDeinit()
	{
		if (!PlatformSDKConfig.SharedInstance().GetBoolConfig("IsNewPlatformSdk", true))
		{
			if (this.mAndroidObj != null)
			{
				try
				{
					this.mAndroidObj.Call("deinit", new object[0]);
					return;
				}
				catch (Exception exception)
				{
					Debug.Log(string.Concat("deinit is error message:", exception.Message));
					return;
				}
			}
		}
		else if (this.mAndroidObj != null)
		{
			// Newer mode exits through the plugin using the stored receiver name.
			Debug.Log("OKSDKExit ==============");
			try
			{
				this.mAndroidObj.Call("OKSDKExit", new object[] { this.gameObjName });
			}
			catch (Exception exception)
			{
				Debug.Log(string.Concat("OKSDKExit is error message:", exception.Message));
			}
		}
	}

	public void U3dLogout(string useless)
	{
		if (!PlatformSDKConfig.SharedInstance().GetBoolConfig("IsNewPlatformSdk", true))
		{
			if (this.mAndroidObj != null)
			{
				try
				{
					this.mAndroidObj.Call("logout", new object[] { useless });
					return;
				}
				catch (Exception exception)
				{
					Debug.Log(string.Concat("logout is error message:", exception.Message));
					return;
				}
			}
		}
		else if (this.mAndroidObj != null)
		{
			Debug.Log(string.Concat(new string[] { "U3dLogout=========== gameObjName： ", this.gameObjName, " useless： ", useless }));
			try
			{
				// Newer logout passes the receiver name along with the argument; older logout
				// sends the argument alone.
				this.mAndroidObj.Call("OKSDKLogout", new object[] { this.gameObjName, useless });
			}
			catch (Exception exception)
			{
				Debug.Log(string.Concat("OKSDKLogout is error message:", exception.Message));
			}
		}
	}

	public void U3dPay(string serverID, string amount, string productName, string extJson)
	{
		LKJson parser = new LKJson();
		// extJson has to supply orderId, productId, callback, platform and userId; rate,
		// productDesc and productNumber are optional.
		LKJsonObj payInfo = parser.DeSerializer(extJson);
		string orderId = payInfo["orderId"].ToString();
		string productId = payInfo["productId"].ToString();
		string callback = payInfo["callback"].ToString();
		// Rate defaults to "10" when extJson carries none.
		string rate = "10";
		if (payInfo.ContainsKey("rate"))
		{
			rate = payInfo["rate"].ToString();
		}
		// The default description is taken before the product number is stripped below, so it
		// keeps the number.
		string productDesc = productName;
		if (payInfo.ContainsKey("productDesc"))
		{
			productDesc = payInfo["productDesc"].ToString();
		}
		if (payInfo.ContainsKey("productNumber"))
		{
			// Removes every occurrence of the product number text from the name, so "60 Gems" with
			// productNumber "60" becomes " Gems".
			productName = productName.Replace(payInfo["productNumber"].ToString(), string.Empty);
		}
		// Custom info joins server, platform and user with colons, for example "3:p:42".
		string[] customParts = new string[] { serverID, ":", payInfo["platform"].ToString(), ":", payInfo["userId"].ToString() };
		string customInfo = string.Concat(customParts);
		if (!PlatformSDKConfig.SharedInstance().GetBoolConfig("IsNewPlatformSdk", true))
		{
			if (this.mAndroidObj != null)
			{
				try
				{
					// Older mode sends all nine values, including orderId, callback, rate and the
					// raw extJson.
					this.mAndroidObj.Call("pay", new object[] { orderId, amount, customInfo, productName, productDesc, productId, rate, callback, extJson });
					return;
				}
				catch (Exception exception)
				{
					Debug.Log(string.Concat("pay is error message:", exception.Message));
					return;
				}
			}
		}
		else if (this.mAndroidObj != null)
		{
			// Goods count is amount times rate: amount "6" and rate "10" give 60. Both have to
			// parse as integers; a bad value throws here, outside the try, so the exception
			// reaches the caller.
			int goodsNum = Convert.ToInt32(amount) * Convert.ToInt32(rate);
			object[] extArgs = new object[] { goodsNum.ToString(), productDesc, Client.ClientRole.level };
			// Newer mode replaces extJson with its own ext object holding goods count, description
			// and role level.
			string extInfo = string.Format("{{\"goodsNum\" : \"{0}\",\"productDesc\" : \"{1}\",\"roleLevel\" : \"{2}\"}}", extArgs);
			Debug.Log(string.Concat(new string[] { "U3dPay========== amount:", amount, " customInfo:", customInfo, " productName:", productName, " pid:", productId, " ext:", extInfo }));
			try
			{
				// Newer mode sends receiver name, amount, custom info, stripped name, product id
				// and the built ext; orderId and callback reach the plugin only in older mode.
				this.mAndroidObj.Call("OKSDKPay", new object[] { this.gameObjName, amount, customInfo, productName, productId, extInfo });
				Debug.Log(string.Concat("U3dPay==========  customInfo:", customInfo));
			}
			catch (Exception exception)
			{
				Debug.Log(string.Concat("OKSDKPay is error message:", exception.Message));
			}
		}
	}

	public void U3dUserCenter(string useless)
	{
		if (!PlatformSDKConfig.SharedInstance().GetBoolConfig("IsNewPlatformSdk", true))
		{
			if (this.mAndroidObj != null)
			{
				try
				{
					// Older mode always sends an empty string, while newer mode forwards the
					// argument.
					this.mAndroidObj.Call("userCenter", new object[] { string.Empty });
				}
				catch (Exception exception)
				{
					Debug.Log(string.Concat("userCenter is error message:", exception.Message));
				}
			}
		}
		else if (this.mAndroidObj != null)
		{
			Debug.Log("U3dUserCenter =============");
			try
			{
				this.mAndroidObj.Call("OKSDKUserCenter", new object[] { useless });
			}
			catch (Exception exception)
			{
				Debug.Log(string.Concat("OKSDKUserCenter is error message:", exception.Message));
			}
		}
	}

	public void U3dCreateRole(string serverId, string json)
	{
		if (!PlatformSDKConfig.SharedInstance().GetBoolConfig("IsNewPlatformSdk", true))
		{
			if (this.mAndroidObj != null)
			{
				try
				{
					this.mAndroidObj.Call("createRole", new object[] { serverId, json });
				}
				catch (Exception exception)
				{
					Debug.Log(string.Concat("createRole is error message:", exception.Message));
				}
			}
		}
		else if (this.mAndroidObj != null)
		{
			Debug.Log(string.Concat("U3dCreateRole=================json: ", json));
			try
			{
				// Newer mode sends only json; serverId is used only by the older call.
				this.mAndroidObj.Call("OKSDKCreateRole", new object[] { json });
			}
			catch (Exception exception)
			{
				Debug.Log(string.Concat("OKSDKCreateRole is error message:", exception.Message));
			}
		}
	}

	/// <summary>
	/// Like the other methods without a mode check, this calls whichever plugin class the handle
	/// was created from.
	/// </summary>
	public void U3dRealNameRegister()
	{
		if (this.mAndroidObj != null)
		{
			try
			{
				this.mAndroidObj.Call("realNameRegister", new object[0]);
			}
			catch (Exception exception)
			{
				Debug.Log(string.Concat("Unity::U3dRealNameRegister->", exception.Message));
			}
		}
	}

	public void U3dQueryUserInfo()
	{
		if (this.mAndroidObj != null)
		{
			try
			{
				this.mAndroidObj.Call("queryUserInfo", new object[0]);
			}
			catch (Exception exception)
			{
				Debug.Log(string.Concat("Unity::U3dQueryUserInfo->", exception.Message));
			}
		}
	}

	public void U3dRegister()
	{
		if (this.mAndroidObj != null)
		{
			try
			{
				this.mAndroidObj.Call("register", new object[0]);
			}
			catch (Exception exception)
			{
				Debug.Log(string.Concat("Unity::U3dRegister->", exception.Message));
			}
		}
	}

	public void U3dSetSid(string sid)
	{
		if (this.mAndroidObj != null)
		{
			try
			{
				this.mAndroidObj.Call("setSid", new object[] { sid });
			}
			catch (Exception exception)
			{
				Debug.Log(string.Concat("Unity::U3dSetSid->", exception.Message));
			}
		}
	}

	public void U3dShowToolBar()
	{
	}

	public void U3dHideToolBar()
	{
	}

	public void U3dSetAuth(string token, string uid)
	{
		if (this.mAndroidObj != null)
		{
			try
			{
				this.mAndroidObj.Call("setAuth", new object[] { token, uid });
			}
			catch (Exception exception)
			{
				Debug.Log(string.Concat("Unity::U3dSetAuth->", exception.Message));
			}
		}
	}

	public void U3dShare(string extJson)
	{
		if (this.mAndroidObj != null)
		{
			try
			{
				LKJson parser = new LKJson();
				LKJsonObj shareInfo = parser.DeSerializer(extJson);
				// Parsing and key lookups run inside the try, so an exception from them is logged
				// like a plugin failure and share is not called.
				string appId = shareInfo["appId"].ToString();
				string title = shareInfo["title"].ToString();
				string content = shareInfo["content"].ToString();
				string imgUrl = shareInfo["imgUrl"].ToString();
				string shareUrl = shareInfo["shareUrl"].ToString();
				// The argument order differs from the read order: shareUrl is passed before
				// imgUrl.
				this.mAndroidObj.Call("share", new object[] { appId, title, content, shareUrl, imgUrl, extJson });
			}
			catch (Exception exception)
			{
				Debug.Log(string.Concat("Unity::U3dShare->", exception.Message));
			}
		}
	}

	public string U3dGetDeviceId()
	{
		// Returns an empty string when there is no handle or the plugin call throws.
		string deviceId = string.Empty;
		if (this.mAndroidObj != null)
		{
			try
			{
				deviceId = this.mAndroidObj.Call<string>("getDeviceId", new object[0]);
			}
			catch (Exception exception)
			{
				Debug.Log(string.Concat("Unity::U3dGetDeviceId->", exception.Message));
			}
		}
		return deviceId;
	}

	public void U3dInviteFriend(string extJson)
	{
		if (this.mAndroidObj != null)
		{
			try
			{
				this.mAndroidObj.Call("inviteFriend", new object[] { extJson });
			}
			catch (Exception exception)
			{
				Debug.Log(string.Concat("Unity::U3dInviteFriend->", exception.Message));
			}
		}
	}

	public void U3dEnterGame(string serverId, string json)
	{
		if (!PlatformSDKConfig.SharedInstance().GetBoolConfig("IsNewPlatformSdk", true))
		{
			if (this.mAndroidObj != null)
			{
				try
				{
					// Older mode forwards serverId and json unchanged.
					this.mAndroidObj.Call("enterGame", new object[] { serverId, json });
					return;
				}
				catch (Exception exception)
				{
					Debug.Log(string.Concat("enterGame is error message:", exception.Message));
					return;
				}
			}
		}
		else
		{
			// Newer mode ignores serverId and json and builds a role payload from client state.
			// The ten values fill placeholders 0–9 of the format below in order, with union left
			// empty and balance "0".
			object[] extArgs = new object[] { Singleton<CClientConfig>.Instance.UserName, Client.ClientRole.role_id, Client.ClientRole.name, Client.ClientRole.level, PlayerPrefs.GetInt("lastServerID"), PlayerPrefsEx.GetString("lastServerName"), Client.VipMgr.Vip.Level, string.Empty, "0", Client.ClientRole.createTime };
			// Logs the format template itself, not the filled values; the filled text is logged
			// after formatting.
			Debug.Log(string.Concat("extJson info: ", "{{\"userName\":\"{0}\",\"roleId\":\"{1}\",\"roleName\":\"{2}\",\"roleLevel\":\"{3}\",\"serverId\":\"{4}\",\"serverName\":\"{5}\",\"vipLevel\":\"{6}\",\"roleUnion\":\"{7}\",\"roleBalance\":\"{8}\",\"createRoleTime\":\"{9}\"}}"));
			Debug.Log(string.Concat("CClientConfig.Instance.UserName: ", Singleton<CClientConfig>.Instance.UserName));
			Debug.Log(string.Concat("Client.ClientRole.role_id: ", Client.ClientRole.role_id));
			Debug.Log(string.Concat("Client.ClientRole.name: ", Client.ClientRole.name));
			Debug.Log(string.Concat("Client.ClientRole.level: ", Client.ClientRole.level));
			Debug.Log(string.Concat("PlayerPrefs.GetInt(lastServerID)： ", PlayerPrefs.GetInt("lastServerID")));
			Debug.Log(string.Concat("PlayerPrefsEx.GetString(lastServerName)", PlayerPrefsEx.GetString("lastServerName")));
			Debug.Log(string.Concat("Client.VipMgr.Vip.Level: ", Client.VipMgr.Vip.Level));
			Debug.Log(string.Concat("Client.ClientRole.createTime: ", Client.ClientRole.createTime));
			string extInfo = string.Format("{{\"userName\":\"{0}\",\"roleId\":\"{1}\",\"roleName\":\"{2}\",\"roleLevel\":\"{3}\",\"serverId\":\"{4}\",\"serverName\":\"{5}\",\"vipLevel\":\"{6}\",\"roleUnion\":\"{7}\",\"roleBalance\":\"{8}\",\"createRoleTime\":\"{9}\"}}", extArgs);
			Debug.Log(string.Concat("ext info: ", extInfo));
			// The payload is built and logged even when no handle exists; only the plugin call is
			// skipped.
			if (this.mAndroidObj != null)
			{
				Debug.Log(string.Concat("U3dEnterGame=================ext: ", extInfo));
				try
				{
					this.mAndroidObj.Call("OKSDKEnterGame", new object[] { extInfo });
				}
				catch (Exception exception)
				{
					Debug.Log(string.Concat("OKSDKEnterGame is error message:", exception.Message));
				}
			}
		}
	}

	public void U3dEnterBBS(string useless)
	{
		if (!PlatformSDKConfig.SharedInstance().GetBoolConfig("IsNewPlatformSdk", true))
		{
			if (this.mAndroidObj != null)
			{
				try
				{
					// Older mode sends an empty string. Newer mode forwards the argument and logs
					// a failure without the exception text.
					this.mAndroidObj.Call("enterBBS", new object[] { string.Empty });
					return;
				}
				catch (Exception exception)
				{
					Debug.Log(string.Concat("enterBBS is error message:", exception.Message));
					return;
				}
			}
		}
		else if (this.mAndroidObj != null)
		{
			Debug.Log("U3dEnterBBS =============");
			try
			{
				this.mAndroidObj.Call("OKSDKEnterBBS", new object[] { useless });
			}
			catch
			{
				Debug.Log("OKSDKEnterBBS is error");
			}
		}
	}

	public void U3dFeedback(string useless)
	{
		if (!PlatformSDKConfig.SharedInstance().GetBoolConfig("IsNewPlatformSdk", true))
		{
			if (this.mAndroidObj != null)
			{
				try
				{
					this.mAndroidObj.Call("feedback", new object[] { string.Empty });
					return;
				}
				catch (Exception exception)
				{
					Debug.Log(string.Concat("Unity::U3dFeedback->", exception.Message));
					return;
				}
			}
		}
		else
		{
			// Newer mode has no feedback call, so the request is only logged.
			Debug.Log("U3dFeedback new sdk do nothing");
		}
	}

	public void U3dOnRolelevelChanged(string level)
	{
		LKDebug.Log(string.Concat("U3dOnRolelevelChanged.", level));
		if (!PlatformSDKConfig.SharedInstance().GetBoolConfig("IsNewPlatformSdk", true))
		{
			if (this.mAndroidObj != null)
			{
				try
				{
					this.mAndroidObj.Call("onRoleLevelChanged", new object[] { level });
					return;
				}
				catch (Exception exception)
				{
					Debug.Log(string.Concat("onRoleLevelChanged is error: ", exception.Message));
					return;
				}
			}
		}
		else if (this.mAndroidObj != null)
		{
			// Wraps the level as JSON, for example level "30" becomes {"roleLevel" : "30"}.
			string lvJson = string.Format("{{\"roleLevel\" : \"{0}\"}}", level);
			Debug.Log(string.Concat("U3dUpdateLevel=================lvJson: ", lvJson));
			try
			{
				this.mAndroidObj.Call("OKSDKUpdateLevel", new object[] { lvJson });
			}
			catch (Exception exception)
			{
				Debug.Log(string.Concat("OKSDKUpdateLevel is error: ", exception.Message));
			}
		}
	}

	public void U3dOnRoleNameChanged(string roleName)
	{
		LKDebug.Log(string.Concat("U3dOnRoleNameChanged.", roleName));
		// Only older mode forwards name changes to the plugin; newer mode just logs.
		if (!PlatformSDKConfig.SharedInstance().GetBoolConfig("IsNewPlatformSdk", true))
		{
			if (this.mAndroidObj != null)
			{
				try
				{
					this.mAndroidObj.Call("onRoleNameChanged", new object[] { roleName });
				}
				catch (Exception exception)
				{
					Debug.Log(string.Concat("Unity::onRoleNameChanged->", exception.Message));
				}
			}
		}
		else
		{
			Debug.Log("U3dOnRoleNameChanged new sdk do nothing");
		}
	}

	public void U3dGetRegisterGoogleId()
	{
		Debug.Log("U3dGetRegisterGoogleId");
		if (this.mAndroidObj != null)
		{
			try
			{
				this.mAndroidObj.Call("getRegisterGoogleId", new object[] { string.Empty });
			}
			catch (Exception exception)
			{
				Debug.Log(string.Concat("Unity::getRegisterGoogleId->", exception.Message));
			}
		}
	}

	public void U3dEvaluate(string url, string jsonExtension)
	{
		Debug.Log(url);
		if (this.mAndroidObj != null)
		{
			try
			{
				this.mAndroidObj.Call("onOpenWebView", new object[] { url, jsonExtension });
			}
			catch (Exception exception)
			{
				Debug.Log(string.Concat("Unity::onOpenWebView->", exception.Message));
			}
		}
	}

	public void HandleLoginSuccess()
	{
		Debug.Log("HandleLoginSuccess");
		// After a successful login, the registration id is requested from the plugin.
		this.U3dGetRegisterGoogleId();
	}

	public void HandleExperienceLevelChanged(bool levelup)
	{
		Debug.Log("HandleExperienceLevelChanged");
		if (levelup)
		{
			// The configured level has to parse as an integer or int.Parse throws. A value of 0 or
			// less turns the prompt off. Otherwise it shows only on a level-up that lands exactly
			// on that level: configured 15 shows on reaching 15 but not 16.
			int evaluateLevel = int.Parse(GameDefine.GoogleEvaluteLevel);
			if (evaluateLevel > 0 && evaluateLevel == Client.ClientRole.level)
			{
				(new MessageBox()).Show(CDataMgr.GetText(200074), null, () => {
					string googleEvaluteUrl = GameDefine.GoogleEvaluteUrl;
					// The view JSON is built from constants as {"viewType" : "1"}, so the check
					// below in effect depends only on the URL.
					string viewJson = "{" + string.Format("\"viewType\" : \"{0}\"", "1") + "}";
					Debug.Log(googleEvaluteUrl);
					Debug.Log(viewJson);
					if (!string.IsNullOrEmpty(googleEvaluteUrl) && !string.IsNullOrEmpty(viewJson))
					{
						// Routed through PlatformCall by method name instead of calling
						// U3dEvaluate directly.
						Singleton<PlatformCall>.Instance.Call("U3dEvaluate", new object[] { googleEvaluteUrl, viewJson });
					}
				}, null, CDataMgr.GetText(4), CDataMgr.GetText(5), UIWidget.Pivot.Center, ToolTipButton.BackStyle.CommonBlack, ToolTipButton.BackStyle.CommonBlack);
			}
		}
	}

	public void U3dFacebookShare(string shareUrl, string shareAppName, string sharePicture, string shareContent, string shareName, string shareExtension)
	{
		object[] logArgs = new object[] { shareUrl, shareAppName, sharePicture, shareContent, shareName };
		Debug.Log(string.Concat("U3dFacebookShare->", string.Format("url:{0}, appName:{1}, pictureUrl:{2}, content:{3}, name:{4}", logArgs)));
		if (this.mAndroidObj != null)
		{
			try
			{
				// Also sends shareExtension, which the log line above leaves out.
				this.mAndroidObj.Call("fbShare", new object[] { shareUrl, shareAppName, sharePicture, shareContent, shareName, shareExtension });
			}
			catch (Exception exception)
			{
				Debug.Log(string.Concat("Unity::U3dFacebookShare->", exception.Message));
			}
		}
	}

	public void U3dBindAccount(string extension)
	{
		Debug.Log("U3dBindAccount");
		if (this.mAndroidObj != null)
		{
			try
			{
				this.mAndroidObj.Call("bindAccount", new object[] { extension });
			}
			catch (Exception exception)
			{
				Debug.Log(string.Concat("Unity::U3dBindAccount->", exception.Message));
			}
		}
	}

	public void U3dUnregister()
	{
		Debug.Log("Unity call->U3dUnregister ");
		if (this.mAndroidObj != null)
		{
			try
			{
				this.mAndroidObj.Call("unregister", new object[0]);
			}
			catch (Exception exception)
			{
				Debug.Log(string.Concat("Unity::U3dUnregister->", exception.Message));
			}
		}
	}

	public void U3dShowFriends(string jsonData)
	{
		// jsonData has to be non-null, because ToString is called on it outside the try.
		Debug.Log(string.Concat("Unity call->U3dShowFriends ", jsonData.ToString()));
		if (this.mAndroidObj != null)
		{
			try
			{
				this.mAndroidObj.Call("showFriends", new object[] { jsonData });
			}
			catch (Exception exception)
			{
				Debug.Log(string.Concat("Unity::U3dShowFriends->", exception.Message));
			}
		}
	}

	public void U3dShowClause()
	{
		Debug.Log("Unity call->U3dShowClause");
		if (this.mAndroidObj != null)
		{
			try
			{
				this.mAndroidObj.Call("showClause", new object[0]);
			}
			catch (Exception exception)
			{
				Debug.Log(string.Concat("Unity::U3dShowClause->", exception.Message));
			}
		}
	}

	public void U3dIsLogin()
	{
		Debug.Log("Unity call->U3dIsLogin");
		if (this.mAndroidObj != null)
		{
			try
			{
				this.mAndroidObj.Call("isLogin", new object[0]);
			}
			catch (Exception exception)
			{
				Debug.Log(string.Concat("Unity::U3dIsLogin->", exception.Message));
			}
		}
	}

	public void U3dQueryInvitedFriendNum()
	{
		Debug.Log("Unity call->queryInvitedFriendNum");
		if (this.mAndroidObj != null)
		{
			try
			{
				this.mAndroidObj.Call("queryInvitedFriendNum", new object[0]);
			}
			catch (Exception exception)
			{
				Debug.Log(string.Concat("Unity::queryInvitedFriendNum->", exception.Message));
			}
		}
	}

	public void U3dEmailService()
	{
		Debug.Log("U3dEmailService");
		if (this.mAndroidObj != null)
		{
			try
			{
				this.mAndroidObj.Call("emailService", new object[0]);
			}
			catch (Exception exception)
			{
				Debug.Log(string.Concat("Unity::U3dEmailService->", exception.Message));
			}
		}
	}

	public void U3dShowPopUp(string key)
	{
		Debug.Log(string.Concat("Unity call->showPopUp. ", key));
		if (this.mAndroidObj != null)
		{
			try
			{
				this.mAndroidObj.Call("showPopUp", new object[] { key });
			}
			catch (Exception exception)
			{
				Debug.Log(string.Concat("Unity::showPopUp->", exception.Message));
			}
		}
	}
}
