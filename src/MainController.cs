/*
 * Runs the login scene's screens. It creates the login, choose-role and create-role prefabs as
 * children of its own object the first time each is needed, shows one at a time and swaps the
 * scene backgrounds to match. The static mSelf points to the live instance. OnEnable subscribes
 * OnDisconnect to the client's ReleaseServerBtn event, and OnDisable unsubscribes it and releases
 * the loaded background materials. Progress, visibility and server-list calls go to the
 * LoginUIController on the login prefab and do nothing while m_Login is null. Update polls Escape
 * and calls, by reflection, a private handler named in the platform config.
 */
using UnityEngine;
using System;
using System.Linq;
using Object = UnityEngine.Object;

public class MainController : MonoBehaviour
{
    /// <summary>
    /// 玩家职业类型
    /// </summary>
    public enum EPlayer
    {
        /// <summary>
        /// 女剑
        /// </summary>
        E_NVJIAN = 0,
        /// <summary>
        /// 拳师
        /// </summary>
        E_QUANSHI = 1,
        /// <summary>
        /// 螺狸
        /// </summary>
        E_LUOLI = 2
    }

    /// <summary>
    /// Created on the first GoCreateRole or GoChooseRole call and reused afterwards. Switching
    /// screens hides these objects but does not destroy them.
    /// </summary>
    private GameObject CreateRoleUI = null;
    private GameObject ChooseRoleUI = null;

	/// <summary>
	/// Created by Init or GoLoginUI. Only the Init path caches its LoginUIController in m_Login.
	/// </summary>
	private GameObject LoginUI = null;
	[HideInInspector]
	public LoginUIController m_Login = null;
	[HideInInspector]
	public string m_LoginUIStr = "HeroLogin/LoginUI";
	public string m_ChooseRoleStr = "HeroLogin/ChooseRoleUI";
	public string m_CreateRoleStr = "HeroLogin/CreateRoleUI";
    public GameObject m_GunnerAnimNode;
    public ZodiacAvatar m_AniAvatar;
	public AudioSource speak;

    public UITexture m_CommonBg;
    public UITexture m_ChuanTex;

    public GameObject m_LoginBg;
    public GameObject m_HandAni;
	public LoginAnimationController m_ChooseAni;


	/// <summary>
	/// Within this class it is only ever set, and it is reset to false in OnDisable.
	/// </summary>
	public bool mLoginState = false;
    private string bgName = "login/chooserolebg.jpg";
    private string chuan = "login/chuan.png";
	/// <summary>
	/// Set once the two choose/create background materials are loaded. OnDisable clears it after
	/// releasing them.
	/// </summary>
	private bool isLoadChooseBg = false;

	public static MainController mSelf = null;
	
    /// <summary>
    /// The -1 defaults are passed through to the progress bar unchanged.
    /// </summary>
    public void UpdateProgress(float progress, int type = -1, int size = -1)
    {
        if (m_Login != null)
        {
            m_Login.DoUpdateProgressBar(progress, type, size);
        }
    }
	
    /// <summary>
    /// Toggles the progress bar's parent, so the whole progress group shows or hides together.
    /// </summary>
    public void SwithUIForUpdate(bool bUpdate)
    {
        if (m_Login != null)
        {
			m_Login.progressbar.transform.parent.gameObject.SetActive(bUpdate);
        }
    }

    public void LoadServer(ServerlistAnalyse listResult)
    {
        if (m_Login != null)
        {
            m_Login.SetUIOpenData(listResult);
        }
    }

	private void Awake()
    {
		Debug.Log("MainController ----Awake");
		// Only the first instance becomes mSelf. OnDisable clears it again and OnEnable restores it.
		if( mSelf == null )
		{
			mSelf = this;
		}

		// m_LoginBg must be assigned in the inspector, because Awake dereferences it directly.
		UITexture back = m_LoginBg.GetComponent<UITexture>();
	    if (back != null) 
	    {
			back.material = MainController.SyncLoadTexStatic("loginbg.jpg" );			
			GameObjectOperator.SetGameObjectActive(back);
		}

		// The login screen starts with no escape handler. The role screens later install a
		// non-null one.
		Singleton<Client>.Instance.MainControllerEscapeHandler = null;
    }

	/// <summary>
	/// Reads raw image bytes from a TextAsset under Resources/NewUI/LoginBg/ and decodes them into
	/// a new texture on an unlit transparent material. transparent selects RGBA32, otherwise RGB24.
	/// The caller receives a new Material each time.
	/// </summary>
	public static Material SyncLoadTexStatic( string path ,bool transparent = false)
	{
		Shader shader = Shader.Find ("Unlit/Transparent Colored");
		Material material = new Material(shader);
		UnityEngine.TextAsset data = Resources.Load( "NewUI/LoginBg/" + path ) as UnityEngine.TextAsset;
		UnityEngine.Texture2D new_texture = null;
		if( transparent )
			new_texture = new UnityEngine.Texture2D(1, 1, UnityEngine.TextureFormat.RGBA32, false);
		else
			new_texture = new UnityEngine.Texture2D(1, 1, UnityEngine.TextureFormat.RGB24, false);
		new_texture.wrapMode = TextureWrapMode.Clamp;
		material.mainTexture = new_texture;
		new_texture.LoadImage( data.bytes );
		material.mainTexture = new_texture;
		// The texture already holds its decoded pixels, so the text asset is unloaded straight
		// away.
		Resources.UnloadAsset( data );
		return material;
	}

	// Use this for initialization
	void Start () 
    {
		Debug.Log("MainController-----Start");
		// The return value is discarded, so the call only loads the asset.
		Resources.Load("RenderModeSetting/RenderMode");
	}
	
	public void InitTips()
	{
		//第一次进入清掉Tips的信息
		int readTips = PlayerPrefs.GetInt("ReadTips");
		// A missing key reads as 0. Any stored value other than 1 is rewritten as 0, and 1 is
		// kept.
		if(readTips != 1)//清空
		{
			PlayerPrefs.SetInt("ReadTips", 0);
		}
	}

	bool Inited = false;
	public void Init()
	{
        Debug.Log("MainController -------  Init Inited = "+Inited);

        // Guards against repeat calls, which only log. Init runs its body once per component
        // instance.
        if (Inited) return;

        Inited = true;

        if (LoginUI != null)
        {
            LoginUI.SetActive(true); 
        }
        else
        {
            // NGUITools.AddChild parents the instantiated prefab under this controller's object.
            LoginUI = NGUITools.AddChild(gameObject, Resources.Load(UIPrefabDummy.GetUIPrefabPath(m_LoginUIStr)) as GameObject);
            if (LoginUI != null)
            {
                m_Login = LoginUI.GetComponent<LoginUIController>();
            }
        }

        Helper.SetGameObjVisible(m_GunnerAnimNode, true);
	}

    public void OnConfigLoadSuccess()
    {
        if (LoginUI != null)
        {
            // DontRequireReceiver means no error is raised if no script on LoginUI handles the
            // message.
            LoginUI.SendMessage("OnConfigLoadSuccess", SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Replaces the login background and hand animation with the shared choose/create background,
    /// then starts the choose effect.
    /// </summary>
    private void ShowChooseAndCreateBg()
    {
        // The two materials are loaded only on the first call after the controller is enabled.
        // Later calls only reactivate the objects, because hiding them keeps their materials.
        if (!isLoadChooseBg)
        {
            m_CommonBg.material = Singleton<Client>.Instance.BundleManager.SyncLoadTex(bgName, false);
            m_ChuanTex.material = Singleton<Client>.Instance.BundleManager.SyncLoadTex(chuan, false);
            m_CommonBg.gameObject.SetActive(true);
            m_ChuanTex.gameObject.SetActive(true);

            isLoadChooseBg = true;
        }
        else
        {
            m_CommonBg.gameObject.SetActive(true);
            m_ChuanTex.gameObject.SetActive(true);
        }


        m_LoginBg.SetActive(false);
        m_HandAni.SetActive(false);

        m_ChooseAni.PlayEffect();
    }

    /// <summary>
    /// Reverses ShowChooseAndCreateBg. The materials stay assigned, so the next show only
    /// reactivates the objects.
    /// </summary>
    private void HideChooseAndCreateBg()
    {
        m_CommonBg.gameObject.SetActive(false);
        m_ChuanTex.gameObject.SetActive(false);

        m_LoginBg.SetActive(true);
        m_HandAni.SetActive(true);

        m_ChooseAni.StopEffect();
    }

    void OnEnable()
    {
        Singleton<Client>.Instance.ReleaseServerBtn += OnDisconnect;
        if (mSelf == null)
        {
            mSelf = this;
        }
    }

    void OnDisable()
    {
        if (mSelf == this)
        {
            mSelf = null;
        }
        mLoginState = false;
        Singleton<Client>.Instance.ReleaseServerBtn -= OnDisconnect;
        m_CommonBg.ReleaseSyncLoadMaterial();
        m_ChuanTex.ReleaseSyncLoadMaterial();
        isLoadChooseBg = false;
    }

	public void GoCreateRole()
	{
		// this == null relies on Unity's overloaded equality, which treats a destroyed component
		// as null.
		if(this == null || gameObject == null || Client.RoleList == null || CDataMgr.Players == null)
			return;

		int nplayerCount = CDataMgr.Players.GetRecordCount(); 
		// A new role is allowed only while the role count is below the Players record count. For
		// example, with 3 records, 2 roles open the screen and 3 roles only log.
		if(Client.RoleList.Count < nplayerCount)
		{
			if(CreateRoleUI == null)
			{
				CreateRoleUI = NGUITools.AddChild(gameObject, Resources.Load(UIPrefabDummy.GetUIPrefabPath(m_CreateRoleStr)) as GameObject);
			}
			
			if(CreateRoleUI != null)
			{
                ShowChooseAndCreateBg();
                Helper.SetGameObjVisible(CreateRoleUI, true);
                Helper.SetGameObjVisible(ChooseRoleUI, false);
                Helper.SetGameObjVisible(LoginUI, false);
                Helper.SetGameObjVisible(m_GunnerAnimNode, false);

                // While a role screen is open, a non-null empty handler is installed. GoLoginUI
                // sets it back to null.
                Singleton<Client>.Instance.MainControllerEscapeHandler = delegate() { };
			}
			else
			{
				Debug.LogWarning("CreateRoleUI is null");
			}
		}
		else
		{
            LKDebug.Log("client role list count more than 3");
		}
	}

    public void OnDisconnect()
    {
		// Only reacts when the login screen is hidden, that is, on a role screen. Retry returns to
		// login and asks it to reconnect automatically.
		if(!LoginUI.activeSelf)
		{
			MessageBox messageBox = new MessageBox();
            messageBox.ShowSingleBtn(Singleton<InnerLocalization>.Instance.GetLocalizationText("UpdateError"), null, delegate()
            {
                GoLoginUI();
                LoginUI.SendMessage("DoAutoConnect", SendMessageOptions.DontRequireReceiver);
            }, Singleton<InnerLocalization>.Instance.GetLocalizationText("Retry"));
		}
    }

	/// <summary>
	/// 切换到选择角色
	/// </summary>
	public void GoChooseRole()
	{
        // With a null role list, it requests the role summary from the server and does nothing
        // else. A non-empty list opens the choose screen, and an empty list goes to the create
        // screen.
        if (Client.RoleList == null)
        {
            Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_ROLE_SUMMARY);
        }
        else if (Client.RoleList.Count > 0)
        {
            if (ChooseRoleUI == null)
            {
                ChooseRoleUI = NGUITools.AddChild(gameObject, Resources.Load(UIPrefabDummy.GetUIPrefabPath(m_ChooseRoleStr)) as GameObject);
            }

            if (ChooseRoleUI != null)
            {
                ShowChooseAndCreateBg();
                Helper.SetGameObjVisible(ChooseRoleUI, true);
                Helper.SetGameObjVisible(LoginUI, false);
                Helper.SetGameObjVisible(CreateRoleUI, false);
                Helper.SetGameObjVisible(m_GunnerAnimNode, false);

                Singleton<Client>.Instance.MainControllerEscapeHandler = delegate() { };
            }
            else
            {
                // If the choose prefab cannot be created, the login screen is shown instead.
                GoLoginUI();
            }
        }
        else
        {
            GoCreateRole();
        }
	}

	/// <summary>
	/// 切换到账号登录界面
	/// </summary>
	public void GoLoginUI()
	{
		if(LoginUI == null)
		{
			// When LoginUI is created here, m_Login is not set.
			LoginUI = NGUITools.AddChild(gameObject, Resources.Load(UIPrefabDummy.GetUIPrefabPath(m_LoginUIStr)) as GameObject);
		}
		
		if(LoginUI != null)
		{
            Helper.SetGameObjVisible(LoginUI, true);
            Helper.SetGameObjVisible(m_GunnerAnimNode, true);
            Helper.SetGameObjVisible(ChooseRoleUI, false);
            Helper.SetGameObjVisible(CreateRoleUI, false);
            HideChooseAndCreateBg();

            Singleton<Client>.Instance.MainControllerEscapeHandler = null;
		}
		else
		{
			Debug.LogWarning("LoginUI is null");
		}
	}

    void Update()
    {
        // The flag is read every frame and defaults to true when the config key is absent.
        bool isEscEnable = PlatformSDKConfig.SharedInstance().GetBoolConfig(PlatformSDKConfig.EscapeBtnEnableOnLogin, true);
        if (isEscEnable)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                string methodName = PlatformSDKConfig.SharedInstance().GetStringConfig(PlatformSDKConfig.EscapeBtnAction, string.Empty);
                if (methodName.Length == 0)
                {
                    methodName = "ShowMessageBoxForQuit";
                }

                var methodParam = PlatformSDKConfig.SharedInstance().GetStringConfig(PlatformSDKConfig.EscapeBtnParam, string.Empty);

                // The lookup searches only non-public instance methods, so only private handlers
                // such as the two below can be named. The chosen method must accept the single
                // string parameter passed on the next call.
                var methodInfo = typeof(MainController).GetMethod(methodName, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                if (methodInfo != null)
                {
                    methodInfo.Invoke(this, new System.Object[] { methodParam} );
                }
                else
                {
                    LKDebug.Log("MainController::Update->Method info is null");
                }
            }
        }
    }

    /// <summary>
    /// The msg argument is unused. Confirming disconnects the network first. On the login screen it
    /// then quits, and elsewhere it returns to login and starts one automatic connect.
    /// </summary>
    void ShowMessageBoxForQuit(string msg)
    {
        MessageBox messageBox = new MessageBox();
        messageBox.Show(Singleton<InnerLocalization>.Instance.GetLocalizationText("QuitGame"), UIRoot.mSelf.mCamera.gameObject, delegate()
        {
            Client.NetWork.DisConnect();

            if (LoginUI.activeSelf)
            {
                Application.Quit();
            }
            else
            {
                GoLoginUI();
                //自动登录一次
                LoginUI.SendMessage("DoAutoConnect", SendMessageOptions.DontRequireReceiver);
            }

        }, null);
    }

    void CallU3dDeinitQuit(string msg)
    {
        LKDebug.Log("MainController::CallU3dDeinitQuit is called!!");
        // The msg argument is ignored. The platform layer is asked to run its U3dDeinit routine.
        Singleton<PlatformCall>.Instance.Call("U3dDeinit");
    }
}
