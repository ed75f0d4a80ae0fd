/*
 * Drives the login screen: it picks a server from the server list (the saved choice, a recommended
 * one or the first new one) and shows any active maintenance or notice popup once. It then
 * connects to the chosen host and port, and after the login and role-summary replies lets the
 * player go to role selection. Client singleton events feed it. Start and OnDestroy hold the
 * resource-update and enter-game handlers for the component's lifetime, while OnEnable and
 * OnDisable hold the network and login handlers only while it is enabled. Fields such as mList,
 * loginFlag, isPressEnter and isNeedReconnect are shared across these callbacks, so the order
 * connect, login success, role summary matters. It also renders download progress text and the
 * progress bar.
 */
using UnityEngine;
using System;
using System.Reflection;
using System.Text;

public class LoginUIController : MonoBehaviour {
    /// <summary>
    /// Server list in use; null until SetUIOpenData or CheckStateIfBack fills it, and set back to
    /// null by DoAutoConnect when the stored list is 15 minutes old or more.
    /// </summary>
    private ServerlistAnalyse mList;
    public GameObject serverlist;
    public TishiCentreUIController TipsCentre;
    public UIImageButton OldLogin;
    public UIImageButton enterBtn;
    public BoxCollider serverBtnCollider;
    public GameObject loadingObj;
    public GameObject ManagerBtn;
    public UILabel progresstxt;
    public UISprite LoadStar;
    public UISlider progressbar;

    /// <summary>
    /// Server number remembered across sessions through the lastServerNum PlayerPrefs key;
    /// SelectSever treats 0 as no saved choice.
    /// </summary>
    private int mLastServerNum = 0;
    private GameObject Login;

    private GameObject m_serverUIPrefeb;

    /// <summary>
    /// Set by OnDisconnect and cleared on login success or when the reconnect button is taken; the
    /// server list popup's close callback reconnects while it is true.
    /// </summary>
    private bool isNeedReconnect;

    /// <summary>
    /// True only after RoleSummary; EnterGame does nothing until then, and DoAutoConnect clears it
    /// before it connects.
    /// </summary>
    private bool loginFlag;

    /// <summary>
    /// Makes ShowNotice open the notice popup on the first server selection only.
    /// </summary>
    private bool isFirstSelectServer = true;

    float timeCount = 0;

    ServerPreserve m_CurrPreserve;

    ServerNotice m_CurrNotice;

    /// <summary>
    /// Set once EnterGame gets through, so a later RoleSummary reply runs EnterGame again; OnEnable
    /// clears it.
    /// </summary>
    private bool isPressEnter;

    /// <summary>
    /// Marks that the server list was requested again; the next ResourcesUpdateFinish then reruns
    /// server selection.
    /// </summary>
    private bool isClearServerlist;

    public delegate void OnUpdateDownloadProgress(float progress, int type = -1, int size = -1);

    /// <summary>
    /// Remembered so OnEnable can restore the button visibility that OnConfigLoadSuccess decided.
    /// </summary>
    private bool accountBtnVisibleState;
    private bool enterBtnVisibleState;

    /// <summary>
    /// While true, OnDisconnect shows no reconnect dialog and leaves reconnecting to the server
    /// list popup's close callback.
    /// </summary>
    private bool isOpenServerUI;

    private OnUpdateDownloadProgress UpdateProgress;

    /// <summary>
    /// Public entry for progress updates; it forwards through the UpdateProgress delegate, which is
    /// non-null only between Start and OnDestroy, so calls outside that window are ignored.
    /// </summary>
    public void DoUpdateProgressBar(float progress, int type = -1, int size = -1)
    {
        if (UpdateProgress != null)
        {
            UpdateProgress(progress, type, size);
        }
    }

    void Start()
    {
		Debug.Log("LoginUIController---------------Start");
        // The server button stays unclickable until ResourcesUpdateFinish enables it.
        serverBtnCollider.enabled = false;

        // These subscriptions live from Start to OnDestroy, unlike the ones in OnEnable, so
        // resource updates and enter-game replies are still handled while the object is disabled.
        Singleton<Client>.Instance.ResourcesUpdateFinish += ResourcesUpdateFinish;
        Singleton<Client>.Instance.ResourcesUpdateBegin += ResourcesUpdateBegin;
        Singleton<Client>.Instance.EnterResp += OnEnterGameResp;
        UpdateProgress += UpdateProgressBar;
        
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.ResourcesUpdateFinish -= ResourcesUpdateFinish;
        Singleton<Client>.Instance.ResourcesUpdateBegin -= ResourcesUpdateBegin;
        Singleton<Client>.Instance.EnterResp -= OnEnterGameResp;
        UpdateProgress -= UpdateProgressBar;
    }

    private void ResourcesUpdateFinish()
    {
        serverBtnCollider.enabled = true;
        // Set when DoAutoConnect found the list stale; mList is null then, so CheckStateIfBack
        // fetches it again from Client.ServerlistResult and reselects a server.
        if (isClearServerlist)
        {
            CheckStateIfBack();
            isClearServerlist = false;
        }
    }

    private void ResourcesUpdateBegin()
    {
        serverBtnCollider.enabled = false;
    }

    void OnEnable()
    {
        ManagerBtn.SetActive(false);
        if (PlatformSDKController.mSelf != null)
        {
            PlatformSDKController.mSelf.LoginFinish += LoginFinish;

        }

        // Each += here has a matching -= in OnDisable; removing with a new delegate instance works
        // because delegates compare equal by target and method.
        Singleton<Client>.Instance.NetDisconnect += new Client.OnDisconnect(OnDisconnect);
        // ReleaseServerBtn reuses OnDisconnect, so it shows the same reconnect dialog.
        Singleton<Client>.Instance.ReleaseServerBtn += new Client.OnReleaseServerBtn(OnDisconnect);
        Singleton<Client>.Instance.ServerError += new Client.OnServerError(OnServerError);
        Singleton<Client>.Instance.HideShelter += new Client.OnHideShelter(HideShelter);
        Singleton<Client>.Instance.EnableServerlistBtn += new Client.OnEnableServerlistBtn(DownloadResFinish);
        Singleton<Client>.Instance.Login += new Client.OnLogin(OnOldLogin);
        Singleton<Client>.Instance.LoginSuccess += new Client.OnLoginSuccess(OnLoginSuccess);
        Singleton<Client>.Instance.TipsCentreStart += OnTipsCentreStart;
        Singleton<Client>.Instance.TipsCentreEnd += OnTipsCentreEnd;
        Singleton<Client>.Instance.RoleSummary += new Client.OnRoleSummary(RoleSummary);

        Singleton<Client>.Instance.StartSendAuth += new Client.OnStartSendAuth(StartSendAuth);

        isPressEnter = false;
        isClearServerlist = false;

        // Restores the visibility decided by OnConfigLoadSuccess; both flags are false until that
        // has run.
        OldLogin.gameObject.SetActive(accountBtnVisibleState);
        enterBtn.gameObject.SetActive(enterBtnVisibleState);

        // Not logged in yet: selection reruns from the cached list when the bundle manager exists,
        // and the account button stays disabled until a later handler enables it.
        if (!MainController.mSelf.mLoginState)
        {
            OldLogin.enable = false;
            CheckStateIfBack();
            
        }
        else
        {
            enterBtn.enable = true;
            OldLogin.enable = true;
        }
        MainController.mSelf.InitTips();

        // GetInt also returns 0 for a missing key, so the prefab at path is added whenever
        // ReadTips was never stored as non-zero.
        var ReadTips = UnityEngine.PlayerPrefs.GetInt("ReadTips");
        if (ReadTips == 0)
        {
            prefab = UnityEngine.Resources.Load(this.path, typeof(GameObject)) as GameObject;
            GameObject gameObj = NGUITools.AddChild(this.gameObject, this.prefab);
            gameObj.transform.localPosition = new Vector3(0, 10f, -15f);
        }
    }

    void OnDisable()
    {
        
        Singleton<Client>.Instance.Login -= new Client.OnLogin(OnOldLogin);
        Singleton<Client>.Instance.LoginSuccess -= new Client.OnLoginSuccess(OnLoginSuccess);
        Singleton<Client>.Instance.TipsCentreStart -= OnTipsCentreStart;
        Singleton<Client>.Instance.TipsCentreEnd -= OnTipsCentreEnd;
        Singleton<Client>.Instance.HideShelter -= new Client.OnHideShelter(HideShelter);
        Singleton<Client>.Instance.ReleaseServerBtn -= new Client.OnReleaseServerBtn(OnDisconnect);
        Singleton<Client>.Instance.ServerError -= new Client.OnServerError(OnServerError);
        Singleton<Client>.Instance.NetDisconnect -= new Client.OnDisconnect(OnDisconnect);
        Singleton<Client>.Instance.EnableServerlistBtn -= new Client.OnEnableServerlistBtn(DownloadResFinish);
        Singleton<Client>.Instance.RoleSummary -= new Client.OnRoleSummary(RoleSummary);

        Singleton<Client>.Instance.StartSendAuth -= new Client.OnStartSendAuth(StartSendAuth);

        if (PlatformSDKController.mSelf != null)
        {
            PlatformSDKController.mSelf.LoginFinish -= LoginFinish;

        }
    }

    private void OnConfigLoadSuccess()
    {
        // Defaults to visible when the config has no entry; when hidden, the enter button moves up
        // 80 local units to take the freed space.
        accountBtnVisibleState = PlatformSDKConfig.SharedInstance().GetBoolConfig(PlatformSDKConfig.AccountBtnVisible, true);
        OldLogin.gameObject.SetActive(accountBtnVisibleState);
        if (!accountBtnVisibleState)
        {
            Vector3 enterBtnPos = this.enterBtn.gameObject.transform.localPosition;
            enterBtnPos +=new Vector3(0,80,0);
            this.enterBtn.gameObject.transform.localPosition = enterBtnPos;
        }

        enterBtnVisibleState = true;
        enterBtn.gameObject.SetActive(enterBtnVisibleState);
    }

    private void StartSendAuth()
    {
    }

    /// <summary>
    /// Any SDK login completion disables the account button; the message is not inspected.
    /// </summary>
    private void LoginFinish(string msg)
    {
        OldLogin.enable = false;
    }

    void OnServerError(int errorcode)
    {
        LKDebug.Log("OnServerError: " + errorcode);
    }

    /// <summary>
    /// Ignored while mList is already set. Preserve and notice are chosen before SelectSever
    /// because the button label and ShowNotice depend on them.
    /// </summary>
    public void SetUIOpenData(ServerlistAnalyse listResult)
    {
        if (mList == null)
        {
            mList = listResult;
            ChoosePreserve(mList);
            ChooseNotice(mList);
            SelectSever(mList);
        }
    }

    /// <summary>
    /// Keeps the last entry whose window contains now, with both bounds exclusive; with two
    /// overlapping active windows, the later one in the list wins. A date that DateTime.Parse
    /// rejects ends the loop and keeps any match found before it.
    /// </summary>
    void ChoosePreserve(ServerlistAnalyse ser)
    {
        try
        {
            var now = System.DateTime.Now;
            for (int i = 0; i < ser.m_ServerPreserve.Count; i++)
            {
                var node = ser.m_ServerPreserve[i] as ServerPreserve;
                System.DateTime beginDate = System.DateTime.Parse(node.begin_date);
                System.DateTime endDate = System.DateTime.Parse(node.end_date);
                if (System.DateTime.Compare(now, beginDate) > 0 && System.DateTime.Compare(now, endDate) < 0)
                {
                    m_CurrPreserve = node;
                }
            }
        }
        catch (Exception e)
        {
            PrintLog(e.ToString());
        }
    }
    void PrintLog(string msg)
    {
    }

    /// <summary>
    /// Same rule as ChoosePreserve, applied to the notice entries.
    /// </summary>
    void ChooseNotice(ServerlistAnalyse ser)
    {
        try
        {
            var now = System.DateTime.Now;
            for (int i = 0; i < ser.m_ServerNotice.Count; i++)
            {
                var node = ser.m_ServerNotice[i] as ServerNotice;
                System.DateTime beginDate = System.DateTime.Parse(node.begin_date);
                System.DateTime endDate = System.DateTime.Parse(node.end_date);
                if (System.DateTime.Compare(now, beginDate) > 0 && System.DateTime.Compare(now, endDate) < 0)
                {
                    m_CurrNotice = node;
                }
            }
        }
        catch (Exception e)
        {
            PrintLog(e.ToString());
        }
    }

    /// <summary>
    /// Does nothing until ClientInitController.bundleManager exists, or while neither mList nor the
    /// client has a list.
    /// </summary>
    private void CheckStateIfBack()
    {
        if (ClientInitController.bundleManager != null)
        {
            if (mList == null)
            {
                mList = Singleton<Client>.Instance.ServerlistResult;
                if (mList == null)
                {
                    return;
                }
            }
            SelectSever(mList);
        }
    }

    public ServerlistAnalyse getServerList()
    {
        return mList;
    }

    /// <summary>
    /// With one server, that server is picked; otherwise the entry whose server_Num equals the
    /// saved number, otherwise getNewServer. For example, with 12 saved and servers 10, 11 and 12
    /// the third is chosen; with 13 saved, none matches and getNewServer decides. An empty list
    /// leaves the label and connection untouched.
    /// </summary>
    private void SelectSever(ServerlistAnalyse list)
    {
        if (UnityEngine.PlayerPrefs.HasKey("lastServerNum"))
        {
            mLastServerNum = UnityEngine.PlayerPrefs.GetInt("lastServerNum"); 
        }
        int serverList_len = list.serverList.Count;
        if (serverList_len == 0)
            return;
        if (serverList_len == 1)
        {
            var node = list.serverList[0] as SubServerNode;
            initServerButton(0, node);
            this.OnChooseServer(node);
        }
        else if (serverList_len > 1)
        {
            if (mLastServerNum != 0)
            {
                int i = 0;
                for (; i < serverList_len; i++)
                {
                    var node = list.serverList[i] as SubServerNode;
                    if (node.server_Num == mLastServerNum)
                    {
                        initServerButton(0, node);
                        this.OnChooseServer(node);
                        break;
                    }
                }
                // The loop ran to the end without a match, so the saved server is no longer in the
                // list.
                if (i >= serverList_len)
                {
                    var node = getNewServer(mList);
                    initServerButton(0, node);
                    this.OnChooseServer(node);
                }
            }
            else
            {
                var node = getNewServer(mList);
                initServerButton(0, node);
                this.OnChooseServer(node);
            }
        }

        
    }

    void initServerButton(int index, SubServerNode node)
    {
        serverlist.GetComponentInChildren<UILabel>().text = serverText(node);
    }

    /// <summary>
    /// Maintenance status takes priority over the new and is_new == 2 suffixes; those three cases
    /// wrap the name in NGUI colour markup before adding the localized tag, and other values return
    /// the bare name.
    /// </summary>
    public string serverText(SubServerNode node)
    {
        if (ContainStopPreserve(node.server_Num))
        {
            return string.Format(
				"[fff8e7]{0}[-]", node.server_name) + Singleton<InnerLocalization>.Instance.GetLocalizationText("ServerPreserve");
        }
        else if (node.is_new == 0)//0代表“新”服
        {
			return string.Format(
				"[fff8e7]{0}[-]", node.server_name) + Singleton<InnerLocalization>.Instance.GetLocalizationText("ServerNew");
        }
        else if (node.is_new == 2)
        {
            return string.Format(
                "[fff8e7]{0}[-]", node.server_name) + Singleton<InnerLocalization>.Instance.GetLocalizationText("ServerFire");
        }
        return node.server_name;
    }


    /// <summary>
    /// Flag is a comma-separated list of single ids or inclusive min-max ranges, or contains "all"
    /// anywhere to match every server. For example, with flag "3,7-9", server 8 falls in 7-9 and
    /// server 5 matches nothing. int.Parse throws on non-numeric parts, and the exception reaches
    /// serverText's caller.
    /// </summary>
    bool ContainStopPreserve(int server_id)
    {
        if (m_CurrPreserve != null && m_CurrPreserve.flag.Contains("all"))
        {
            return true;
        }
        if (m_CurrPreserve != null)
        {
            string[] sep_str = new string[] { ",", " ", "_" };
            // Splits on the comma only.
            string[] strList = m_CurrPreserve.flag.Split(sep_str[0][0]);
            for (int i = 0; i < strList.Length; i++)
            {
                string[] idList = strList[i].Split('-');
                if (idList.Length == 2)
                {
                    int min_id = int.Parse(idList[0]);
                    int max_id = int.Parse(idList[1]);
                    if (server_id >= min_id && server_id <= max_id)
                    {
                        return true;
                    }
                }
                else
                {
                    int temp_id = int.Parse(idList[0]);
                    if (server_id == temp_id)
                        return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Persists lastServerID, lastServerNum and lastServerName before connecting, so EnterGame and
    /// OnEnterGameResp can read them back. serverIp must be host:port; any other shape, such as a
    /// missing port, still saves the prefs but leaves CIpConfig and the connection untouched, with
    /// both buttons disabled.
    /// </summary>
    public void OnChooseServer(object data)
    {
        enterBtn.enable = false;
        OldLogin.enable = false;
        SubServerNode node = data as SubServerNode;

        mLastServerNum = node.server_Num;
        UnityEngine.PlayerPrefs.SetInt("lastServerID", node.server_ID);
        UnityEngine.PlayerPrefs.SetInt("lastServerNum", node.server_Num);
        PlayerPrefsEx.SetString("lastServerName", node.server_name);
        UnityEngine.PlayerPrefs.Save();

        Debug.Log("OnChooseServer");
        bool bFirstLogin = PlatformSDKController.mSelf.GetIsFirstLogin();
        if (!bFirstLogin)              //不是首次登录则设置登出
        {
            Debug.Log("设置登出为true");
            PlatformSDKController.mSelf.SetNeedLogOutState(true);
        }

        string[] strIpPort = node.serverIp.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
        if (strIpPort.Length == 2)
        {
            CIpConfig.Ip = strIpPort[0];
            // Convert.ToUInt16 throws for ports above 65535 or non-numeric text, which stops
            // before ShowNotice.
            CIpConfig.Port = Convert.ToUInt16(strIpPort[1]);

            enterBtn.enable = false;
            OldLogin.enable = false;

            ShowNotice();

        }
    }

    /// <summary>
    /// Only the first selection that has an active notice or preserve shows the popup, which
    /// connects through its callback once dismissed; later selections connect directly.
    /// </summary>
    private void ShowNotice()
    {
        if (isFirstSelectServer && (m_CurrNotice != null || m_CurrPreserve != null))
        {
            GameObject notice = NGUITools.AddChild(this.gameObject
                                                    , Resources.Load(UIPrefabDummy.GetUIPrefabPath("HeroLogin/GameNotice")) as GameObject);
            notice.transform.localPosition = new Vector3(0, 10.0f, -10);
            GameNoticeController controller = notice.GetComponent<GameNoticeController>();
            if (controller != null)
            {
                controller.SetData(m_CurrNotice, m_CurrPreserve, () =>
                {
                    DoAutoConnect();
                });
            }
            else
            {
                Debug.LogWarning("GameNoticeController not found !!!");
            }

            isFirstSelectServer = false;
        }
        else
        {
            DoAutoConnect();
        }
    }

    /// <summary>
    /// With a fresh list, the old socket is dropped first and loginFlag is cleared so EnterGame
    /// waits for the new RoleSummary. A stale list is requested again instead and mList is cleared,
    /// so selection restarts from ResourcesUpdateFinish.
    /// </summary>
    private void DoAutoConnect()
    {
        if (!CheckServerlistToken())
		{	
			loadingObj.SetActive(true);
            loginFlag = false;
            Client.NetWork.DisConnect();
			Client.NetWork.Connect(CIpConfig.Ip, CIpConfig.Port);
		}
		else
		{
			Debug.Log("serverlist time out now ");
            isClearServerlist = true;
            mList = null;
			Client.DoRequestServerlistAgain();
		}
    }

    /// <summary>
    /// Returns true when the stored serverlist_time is at least 15 minutes old; a time stored 20
    /// minutes ago gives TotalMinutes 20, so true. A missing or unparsable value returns false and
    /// counts as fresh.
    /// </summary>
    bool CheckServerlistToken()
    {
        try
        {
            string str = UnityEngine.PlayerPrefs.GetString("serverlist_time", string.Empty);
            if (string.IsNullOrEmpty(str))
                return false;
            DateTime lastTime = DateTime.Parse(str);
			DateTime now = DateTime.Now;
            TimeSpan ts = now - lastTime;
			if (ts.TotalMinutes >= 15)
                return true;
        }
        catch (Exception)
        {
        }
		return false;
    }

    /// <summary>
    /// Prefers a random recommended server (the int form of Random.Range excludes the upper bound,
    /// so any index 0 to n-1), then the first server whose is_new is 0, then the first entry.
    /// SelectSever calls it only with at least two servers.
    /// </summary>
    SubServerNode getNewServer(ServerlistAnalyse list)
    {
        int serverList_len = list.serverList.Count;
        int NewServer_len = list.RecommondServer.Count;
        if (NewServer_len > 0)
        {
            int id = UnityEngine.Random.Range(0, NewServer_len);
            var newServer = list.RecommondServer[id] as SubServerNode;
            if (newServer != null)
                return newServer;
        }
        for (int i = 0; i < serverList_len; i++)
        {
            var node = list.serverList[i] as SubServerNode;
            if (node.is_new == 0)
            {
                return node;
            }
        }
        return list.serverList[0] as SubServerNode;
    }

    /// <summary>
    /// With no AccountBtnFunction configured, a fresh login input prefab replaces any previous one.
    /// Otherwise the configured name goes to the platform bridge with AccountFunctionParam or, for
    /// local account functions, is looked up as a private instance method of this class that takes
    /// one string and is invoked by reflection.
    /// </summary>
    void OnOldLogin()
    {
        string s = PlatformSDKConfig.SharedInstance().GetStringConfig(PlatformSDKConfig.AccountBtnFunction, string.Empty);
        if (string.IsNullOrEmpty(s))
        {
            if (Login != null)
            {
                GameObject.Destroy(Login);
                Login = null;
            }

            GameObject prefab = Resources.Load("Prefab/UI/LoginInputPrefab") as GameObject;
            Login = NGUITools.AddChild(this.gameObject, prefab);
            Vector3 pos = Login.transform.localPosition;
            Login.transform.localPosition = new Vector3(pos.x, pos.y, -10);
        }
        else
        {
            bool bLocalAccount = PlatformSDKConfig.SharedInstance().GetBoolConfig(PlatformSDKConfig.IsLocalAccountFunction, false);
            if (!bLocalAccount)
            {
                string param = PlatformSDKConfig.SharedInstance().GetStringConfig(PlatformSDKConfig.AccountFunctionParam, null);
                Singleton<PlatformCall>.Instance.Call(s, new object[] { param });

            }
            else
            {
                string param = PlatformSDKConfig.SharedInstance().GetStringConfig(PlatformSDKConfig.AccountFunctionParam, string.Empty);
                MethodInfo licenseInfo = typeof(LoginUIController).GetMethod(s, BindingFlags.NonPublic | BindingFlags.Instance);
                if (licenseInfo != null)
                {
                    licenseInfo.Invoke(this, new object[] { param });
                }
                else
                {
                    Debug.Log("Unity::OnOldLogin->" + s + " not found!");
                }
            }
        }

    }

    /// <summary>
    /// Second login step: hides loading, marks the main controller logged in and asks the server
    /// for the role summary, whose reply arrives in RoleSummary.
    /// </summary>
    void OnLoginSuccess()
    {
        isNeedReconnect = false;
        timeCount = 0;
        if (Login != null)
        {
            Destroy(Login);
        }
        Debug.Log("login success ------- ");
        loadingObj.SetActive(false);
        OldLogin.enable = true;
        MainController.mSelf.mLoginState = true;
        Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_ROLE_SUMMARY);
    }

    /// <summary>
    /// Final login step: enables entering; if the player has already entered once, EnterGame runs
    /// again straight away.
    /// </summary>
    void RoleSummary()
    {

        enterBtn.enable = true;
        loginFlag = true;
        OldLogin.enable = true;
        if (isPressEnter)
            EnterGame();
    }

    /// <summary>
    /// Opens at most one server list popup; its close callback reconnects only when a disconnect
    /// happened meanwhile.
    /// </summary>
    void OnOpenServerView()
    {
        if (m_serverUIPrefeb == null)
        {
            GameObject prefab = Resources.Load("Prefab/UI/HeroLogin/ServerUI") as GameObject;
            m_serverUIPrefeb = NGUITools.AddChild(this.gameObject, prefab);
            Vector3 pos = m_serverUIPrefeb.transform.localPosition;
            m_serverUIPrefeb.transform.localPosition = new Vector3(pos.x, pos.y, -12);

            isOpenServerUI = true;

            var comp = m_serverUIPrefeb.GetComponent<ServerListController>();
            comp.click = delegate()
            {
                isOpenServerUI = false;
                if (isNeedReconnect)
                {
                    DoAutoConnect();
                }
                
            };
        }
    }

    /// <summary>
    /// Takes the server picked in the popup, updates the label, persists and connects through
    /// OnChooseServer, then closes the popup.
    /// </summary>
    public void currentServer(SubServerNode node)
    {
        mLastServerNum = node.server_Num;
        initServerButton(0, node);
        OnChooseServer(node);
        isOpenServerUI = false;
        if (m_serverUIPrefeb != null)
            Destroy(m_serverUIPrefeb);
    }

    public int ServerActivated(SubServerNode node)
    {
        return node.is_new;
    }


    /// <summary>
    /// Without loginFlag nothing happens. When connected, it goes to role selection and, if
    /// EnterGameTriggerPostion is 1, reports entry to the platform with role fields of "0"; when
    /// disconnected it reconnects instead.
    /// </summary>
    void EnterGame()
    {
        Debug.Log("EnterGame loginFlag= " + loginFlag);
        Debug.Log("Client.NetWork.IsConnected() = " + Client.NetWork.IsConnected());
        if (loginFlag)
        {
            if (Client.NetWork.IsConnected())
            {
                enterBtn.enable = false;
                OldLogin.enable = true;

                isPressEnter = true;
                MainController.mSelf.GoChooseRole();
                Debug.Log("EnterGame---111");

                int postion = PlatformSDKConfig.SharedInstance().GetIntConfig(PlatformSDKConfig.EnterGameTriggerPostion); //0：收到角色返回，1：进入登录界面
                if (postion == 1)
                {
                    string roleInfo = string.Format("{{\"userName\":\"{0}\",\"roleId\":\"{1}\",\"roleName\":\"{2}\",\"roleLevel\":\"{3}\",\"serverName\":\"{4}\"}}"
                        , new object[] { Singleton<CClientConfig>.Instance.UserId.ToString(), "0", "0", "0", PlayerPrefsEx.GetString("lastServerName") });
                    Singleton<PlatformCall>.Instance.Call("U3dEnterGame", new object[] { PlayerPrefs.GetInt("lastServerID").ToString(), roleInfo });
                }
            }
            else
            {
                Debug.Log("network disconnect !!!");
                DoAutoConnect();
            }
        }
    }

    private void OnTipsCentreStart()
    {
        TipsCentre.gameObject.SetActive(true); 
        TipsCentre.SetTextDisplayForEver(0, null);
    }

    private void OnTipsCentreEnd()
    {
        TipsCentre.DisplayEnd();
    }

    /// <summary>
    /// Clears the loading view and blocks entering. The dialog offers reconnect, which clears
    /// isNeedReconnect first, or the server list, where isNeedReconnect stays true so closing that
    /// popup reconnects.
    /// </summary>
    public void OnDisconnect()
    {
        loadingObj.SetActive(false);
        enterBtn.enable = false;
        Debug.Log("Disconnect at login");
        isNeedReconnect = true;
        if (!isOpenServerUI)
        {
            var msgBox = new MessageBox();
            string okLabel = Singleton<InnerLocalization>.Instance.GetLocalizationText("ReConnect");
            string cancelLabel = Singleton<InnerLocalization>.Instance.GetLocalizationText("ChooseServer");

            msgBox.Show(Singleton<InnerLocalization>.Instance.GetLocalizationText("ConnectError1"), this.gameObject, () =>
            {
                isNeedReconnect = false;
                DoAutoConnect();
            },
            () =>
            {
                OnOpenServerView();
            }, okLabel, cancelLabel, UIWidget.Pivot.Center);
        }

    }

    private void HideShelter()
    {
    }

    private void DownloadResFinish()
    {
        OldLogin.enable = true;
    }

    void OnManagerLogin()
    {
    }

    /// <summary>
    /// Counterpart of EnterGame's report: with EnterGameTriggerPostion 0, the real role id,
    /// URL-escaped name and level are sent once the enter response arrives.
    /// </summary>
    void OnEnterGameResp()
    {
        int postion = PlatformSDKConfig.SharedInstance().GetIntConfig(PlatformSDKConfig.EnterGameTriggerPostion); //0：收到角色返回，1：进入登录界面
        if (postion == 0)
        {
            string roleInfo = string.Format("{{\"userName\":\"{0}\",\"roleId\":\"{1}\",\"roleName\":\"{2}\",\"roleLevel\":\"{3}\",\"serverName\":\"{4}\"}}"
                , new object[] { Singleton<CClientConfig>.Instance.UserId, Client.ClientRole.role_id, Uri.EscapeDataString(Client.ClientRole.name), Client.ClientRole.level.ToString(), PlayerPrefsEx.GetString("lastServerName") });
            Singleton<PlatformCall>.Instance.Call("U3dEnterGame", new object[] { PlayerPrefs.GetInt("lastServerID").ToString(), roleInfo });
        }
    }

    /// <summary>
    /// A private instance method taking one string, the shape that OnOldLogin's reflection lookup
    /// can invoke.
    /// </summary>
    private void ShowLoginPanelForTencent(string param)
    {
        GameObject prefab = Resources.Load("Prefab/UI/Platform/LoginPanelForTencent") as GameObject;
        GameObject tencentLiginPanel = NGUITools.AddChild(this.gameObject, prefab);
        Vector3 pos = tencentLiginPanel.transform.localPosition;
        tencentLiginPanel.transform.localPosition = new Vector3(pos.x, pos.y, -10);
    }

    private GameObject prefab;
    /// <summary>
    /// Resource path of the prefab that OnEnable adds while ReadTips is 0.
    /// </summary>
    private string path = "NewUI/NewUIPrefabs/Convoys/LoginMainUI";
    private bool bHasSendConnect = false;

    /// <summary>
    /// Type 1 shows the localized download text with size in whole MiB (integer division, so
    /// 3000000 bytes shows 2); type 2 shows the waiting text; type 3 adds progress as a percentage,
    /// so 0.456 becomes " (45.60%)". Other types leave the text as it is; the slider always takes
    /// progress.
    /// </summary>
    private void UpdateProgressBar(float progress, int type = -1, int size = -1)
    {
        switch(type)
        { 
            case 1:
                progresstxt.text = string.Format(Singleton<InnerLocalization>.Instance.GetLocalizationText("Download"), size / 1048576);
                break;

            case 2:
                progresstxt.text = Singleton<InnerLocalization>.Instance.GetLocalizationText("InitGameAndWaiting");
                break;

            case 3:
                progresstxt.text = string.Format(Singleton<InnerLocalization>.Instance.GetLocalizationText("Download"), size / 1048576)
                    + string.Format(" ({0:0.00%})", progress);
                break;
        }

        progressbar.sliderValue = progress;
    }
}
