/*
 * Runs the town scene. Awake hooks handlers onto the Client singleton. DoStart loads the map
 * background and spawns the local player, the NPCs and the map triggers. The first Update after
 * that finishes the local player's animation tree and resumes any pending route. Other players,
 * monsters and statues arrive later through staggered coroutines or bundle-download callbacks, and
 * are kept in role-id or table-id dictionaries. LateUpdate turns clicks into either a selected NPC
 * or trigger button, which the player walks to and whose OnClick fires on arrival, or a free walk
 * clamped to the move range. OnDestroy unhooks the handlers and tears down the spawned players,
 * NPCs, triggers and monsters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using net_protocol;
using EasyMotion2D;
using SpriteRenderer = EasyMotion2D.SpriteRenderer;

public class CityControl : MonoBehaviour
{
    /// <summary>
    /// Signature of the ReachNPC event, which LateUpdate raises after the player arrives at a
    /// selected target and its OnClick message has been sent.
    /// </summary>
    public delegate void OnReachNPC();

    public event OnReachNPC ReachNPC;

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so both static accessors return null while no town
    /// scene is alive.
    /// </summary>
    public static CityControl mSelf;

	/// <summary>
	/// The local player. InitLocalPlayer creates it with a temporary tree, InitBaseAssest rebuilds
	/// that tree on the first Update, and DestroyAllPlayer destroys it and nulls it.
	/// </summary>
	protected ModelGameObject m_Player;
    /// <summary>
    /// Lazily created cache of player models keyed by model Id, filled by GetPlayerModel. Net
    /// players do not use it; StartInitNetPlayer builds a fresh model for each of them.
    /// </summary>
    private Dictionary<int, ModelPlayer> m_dPlayerModels;
    /// <summary>
    /// Spawned other players keyed by role id. InitNetPlayer refuses a role id that is already
    /// present, and DestroyPlayer, DestroyNetPlayer and DestroyAllPlayer remove entries.
    /// </summary>
    protected Dictionary<long, ModelGameObject> m_NetPlayers = new Dictionary<long, ModelGameObject>();
    /// <summary>
    /// Spawned NPCs keyed by NPC id (the model's SessionId). InitNpcCallback looks NPCs up here
    /// after their bundles finish downloading.
    /// </summary>
    protected Dictionary<long, ModelGameObject> m_Npcs = new Dictionary<long, ModelGameObject>();
    /// <summary>
    /// Spawned map triggers keyed by trigger id. Dictionary.Add throws if the CityTrigger table
    /// gives one map two rows with the same trigger id.
    /// </summary>
    private Dictionary<long, ModelGameObject> m_Triggers = new Dictionary<long, ModelGameObject>();
    /// <summary>
    /// Attack-city activity monsters, stored as ModelGameObject entries. OnActivityEnd for activity
    /// 302 and DestroyAllPlayer empty this list.
    /// </summary>
    private ArrayList m_Monster = new ArrayList();
	private int m_iSceneType = 0;
	/// <summary>
	/// Together with m_sBody, a one-entry cache of the last body equip id resolved by GetEquipName;
	/// -1 means nothing is cached yet.
	/// </summary>
	private int m_iBodyId = -1;
	/// <summary>
	/// Together with m_sWeapon, a one-entry cache of the last weapon equip id resolved by
	/// GetEquipName; -1 means nothing is cached yet.
	/// </summary>
	private int m_iWeaponId = -1;
    /// <summary>
    /// Statue display controllers keyed by statue area, created once per area by
    /// OnShowPvstrideHeros and looked up again by PvstrideHeroResDone.
    /// </summary>
    private Dictionary<int, PvsShowHeroController> mPvsShowHeroDic = new Dictionary<int, PvsShowHeroController>();

	public  Camera mCamera2D;
	public  Camera mUICamera;
	public  UIPrefabDummy NpcDlg;
	public  UnityEngine.GameObject NamePrefab;
    public UnityEngine.GameObject NpcNamePrefab;
    public UnityEngine.GameObject RankVipPrefab;
	public  CityObject MouseEffect;

	/// <summary>
	/// Copied from LevelMgr.gMoveRange near the end of DoStart. GetValidPoint and the arrival check
	/// in LateUpdate read it, so they rely on DoStart having got that far.
	/// </summary>
	protected MoveRange mMoveRange;
	/// <summary>
	/// Set at the end of DoStart and consumed by the next Update, which runs InitBaseAssest and
	/// GotNextTrigger once and then clears it.
	/// </summary>
	protected bool m_inited = false;
    /// <summary>
    /// Set once InitBaseAssest has rebuilt the local player's tree. InitNetPlayer is held back from
    /// LateUpdate and OnDoCityHideNetPlayer until this is true.
    /// </summary>
    private bool m_assetDownLoadOver = false;
	/// <summary>
	/// Guided mode. While it is true, a mouse-down in LateUpdate keeps the current m_ChoosedObject,
	/// and SetChoosed will not replace an existing selection.
	/// </summary>
	private bool m_bDirect = false;
    protected bool m_IsAwake = false;

    /// <summary>
    /// The NPC or trigger button that is currently highlighted or being walked to; null when
    /// nothing is selected.
    /// </summary>
    protected GameHallBtn m_ChoosedObject = null;
	/// <summary>
	/// Set by MoveTo. The arrival check in LateUpdate fires OnClick only while this is true, so a
	/// plain selection without a walk order does not trigger the target.
	/// </summary>
	protected bool ov = false;
    public static readonly float touchDiff = 10000.0f;
    /// <summary>
    /// Vertical distance below a target at which the player stops: MoveTo aims 50 units under the
    /// target, and LateUpdate tests arrival at the same offset.
    /// </summary>
    public static readonly float NPCTOPLAYERDIS = 50.0f;
    /// <summary>
    /// Width and height of the click rectangle for NPC and trigger buttons. CreateMonster uses
    /// BOUNDSIZE - 50, which is 150.
    /// </summary>
    public static readonly float BOUNDSIZE = 200.0f;
    /// <summary>
    /// Screen-space mouse position captured on the last mouse-down and passed to SetChoosed.
    /// </summary>
    protected Vector3 m_OldPostion;

    private string m_sBody = string.Empty;
    private string m_sWeapon = string.Empty;
	public Vector3 m_vInitPosition = Vector3.zero;
    /// <summary>
    /// Player-table id for the local profession. DoStart sets it from Client.ClientRole.occupation;
    /// it selects the cached model for the local player and for equip changes.
    /// </summary>
    public int m_iProSessionId = 1;
    /// <summary>
    /// Gates soul companions (CreatePlayerSoul callers and OnEquipSoul) and, in
    /// ChooseModelGobjectAction, the challenge-count route into the second stance.
    /// </summary>
    public bool ShowSoul = true;

	/// <summary>
	/// UI anchor used as the parent for name and rank labels. Its active flag is read as "the town
	/// UI has loaded" before net players or activity monsters are spawned.
	/// </summary>
	public GameObject LeftBottom;

	/// <summary>
	/// Click targets for NPCs, soul NPCs and activity monsters. SetChoosed sorts it and tests it
	/// before the trigger list.
	/// </summary>
	protected ArrayList m_NpcBtnList = new ArrayList();
	protected ArrayList m_TriggerBtnList = new ArrayList();
	/// <summary>
	/// Pending request to spawn net players once LeftBottom is active and the local assets are
	/// ready. OnDoCityEnterNotify re-arms it when the UI is not up yet.
	/// </summary>
	protected bool m_bInitPlayer = true;

    /// <summary>
    /// Number of UIs currently open through OpenOneUI. Players are shown again only when CloseOneUI
    /// brings it back to zero.
    /// </summary>
    private int mNumberofOpenUI = 0;
	private PvPGangOrSevenType curType;

	/// <summary>
	/// How many random NPCs are shown on the map. InitNpc overrides the default of 6 with game
	/// config key 83.
	/// </summary>
	private int mTotleShowNpcCount = 6;
    /// <summary>
    /// Last visibility applied by SetAllPalyerVisible. Players that finish loading later get the
    /// same value in StartInitNetPlayerCallback.
    /// </summary>
    protected bool mPlayersShowing = true;
	
	public static CityControl CityControlInstance()
	{
		return mSelf;
	}
	
	public bool Direct
	{
		get { return m_bDirect; }
		set { m_bDirect = value; }
	}

    public bool IsAwake
    {
        get { return m_IsAwake; }
        set { m_IsAwake = value; }
    }

    /// <summary>
    /// Looks up only net players, unlike GetGameObject, which also resolves the local role id to
    /// m_Player. DestroyPlayer uses it so that the local player is not destroyed.
    /// </summary>
    private ModelGameObject GetPlayer(long role_id)
    {
        if (m_NetPlayers.ContainsKey(role_id))
            return m_NetPlayers[role_id];
        return null;
    }

    public ModelGameObject LocalPlayer
    {
        get
        {
            return m_Player;
        }
    }

    public int SceneType
    {
        get { return m_iSceneType; }
        set { m_iSceneType = value; }
    }

    /// <summary>
    /// Every handler added here has a matching removal in OnDestroy. A new subscription needs both
    /// lines, or the Client singleton keeps calling into a destroyed scene.
    /// </summary>
    void Awake()
    {
        mSelf = this;
        // Paired with IsFashionActive = false in OnDestroy, so the flag is true only while a town
        // scene exists.
        Client.IsFashionActive = true;

        Singleton<Client>.Instance.CityQuit += OnDoCityQuit;
        Singleton<Client>.Instance.CityEnterNotify += OnDoCityEnterNotify;
        Singleton<Client>.Instance.CityEquip += OnCityEquip;
        
        Singleton<Client>.Instance.EquipGroupIdUpdateEve += RefreshCityPlayerEquipGroupId;
        Singleton<Client>.Instance.FashionUpdateEve += RefreshCityPlayerFashionId;
        Singleton<Client>.Instance.EquipStarFairyEve += RefreshEquipStarFairyEve;

        Singleton<Client>.Instance.EquipSoul += OnEquipSoul;
        Singleton<Client>.Instance.CityHideNetPlayer += OnDoCityHideNetPlayer;
        Singleton<Client>.Instance.NetDisconnect += OnDisconnect;
        Singleton<Client>.Instance.UpdateCityPrestige += UpdatePlayerPrestige;
        Singleton<Client>.Instance.UpdateCityLevel += UpdatePlayerLevel;
        Singleton<Client>.Instance.ActivityChangeState += OnActivityChangeState;
        Singleton<Client>.Instance.ActivityStart += OnActivityStart;
        Singleton<Client>.Instance.ActivityEnd += OnActivityEnd;
        Singleton<Client>.Instance.GangBattleAward += OnGangBattleAward;
        Singleton<Client>.Instance.UpdateOccupation += OnUpdateOccupation;
        Singleton<Client>.Instance.CityChangeWing += OnCityChangeWing;
        Singleton<Client>.Instance.FlowerEffectDel += OnFlowerFullScreen;
        Singleton<Client>.Instance.CityStatueUpdate += OnShowPvstrideHeros;
		Singleton<Client>.Instance.GangGvGStart += OnShowGangGvGStart;

        // Hides the click marker before the first frame so it does not show at its prefab
        // position.
        ShowCursorEffect(false, null);
        
        Singleton<AnimationTreeMgr>.Instance.LoadTree("CommonData/AnimationTree/Sword");
        Singleton<AnimationTreeMgr>.Instance.LoadTree("CommonData/AnimationTree/Fighter");
        Singleton<AnimationTreeMgr>.Instance.LoadTree("CommonData/AnimationTree/Mage");

        // If a boss activity is already running when the town loads, the call-success prompt is
        // replayed here. Type 1 takes the gang-boss branch of CallBossSuccess and type 2 the
        // world-boss branch.
        if (Singleton<Client>.Instance.ActivityBossMgr.IsRunGangBoss)
        {
            CallBossSuccess(Singleton<Client>.Instance.ActivityBossMgr.ActivityBossStatus, 1);
        }
		else if (Singleton<Client>.Instance.ActivityBossMgr.IsRunWorldBoss)
        {
            CallBossSuccess(Singleton<Client>.Instance.ActivityBossMgr.ActivityBossStatus, 2);
        }
    }

    // Use this for initialization
    void Start()
    {
        // Subscribed in Start rather than Awake. OnDestroy still removes it together with the
        // Awake handlers.
        Singleton<Client>.Instance.ActivityBossCallSuccess += CallBossSuccess;

        DoStart();

        Client.ActivityMgr.RemindActivity();

        //设置跳转到国服充值界面
        GameObject payObj = GameObject.Find("BundleManagerObj");
        // The object is optional: the product download is requested only when an object named
        // BundleManagerObj exists in the scene.
        if (payObj != null)
        {
            CustomPayDownload downloadScript = payObj.GetComponent<CustomPayDownload>();
            downloadScript.DownloadProduct(null);
        }

        // Called directly so statues already known to the Client appear without waiting for a
        // CityStatueUpdate event. It returns at once unless the current map is 1.
        OnShowPvstrideHeros();
        //模拟器检测
        Singleton<Client>.Instance.SecurityMgr.CheckBlueStacks();

        // Re-applies the red equip view's body and weapon item ids to the local role through the
        // same city-equip path that server updates use.
        Client.DoCityEquip(Client.ClientRole.role_id, Singleton<Client>.Instance.RedEquipView.body_item_id, Singleton<Client>.Instance.RedEquipView.weapon_item_id);
        // Opens whatever screen the previous scene asked for (a combat-improvement hint or the
        // limited market) and then resets the request to NONE.
        LoseOperateHandler();

        // Shows the platform popup only while IsFirstEnterGame is set, and clears the flag so
        // later town entries skip it.
        if (Singleton<Client>.Instance.IsFirstEnterGame)
        {
            string payID = "key2";
            Singleton<PlatformCall>.Instance.Call("U3dShowPopUp", new object[] { payID });
            Singleton<Client>.Instance.IsFirstEnterGame =false;
        }        
    }

    //提醒当前活动
    private void RemindActivity()
    {
        if (Client.ActivityMgr.AttackCity.BDoing)
        {
            Client.DoPrettyTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_10003), 2);
        }
    }

    /// <summary>
    /// Startup order matters: the background must load before anything else, then the local player,
    /// NPCs and triggers are created. If the scene prefab fails to load, the method returns early,
    /// m_inited stays false, and Update never builds the player's full tree.
    /// </summary>
    public virtual void DoStart()
    {
        m_OldPostion = Vector3.zero;
        // init Local Player
        m_iProSessionId = Client.GetPlayerByProfession(Client.ClientRole.occupation);

        //由于美术删掉了scene场景中的怪物，load_scene 传过来的路径资源是不存在的，isDirect又为true，所以强行改成load_city里的场景资源了
        string backGround = CDataMgr.City.GetData<string>(Client.CurrentMapID, WDB_CityField.BackGround);
        // Builds a resource path from the background column; for example, "Scene/City01" becomes
        // "Assets/Resources/Scene/City01.prefab".
        string path = "Assets/Resources/" + backGround + ".prefab";
        GameObject scene = Singleton<Client>.Instance.BundleManager.GetAsset(path) as GameObject;
        GameObject sceneObj = LevelMgr.Load(string.Empty, scene);
        if (sceneObj == null)
        {
            return;
        }

       	BackMusic.Instance.Play("Assets/Music/background/background2.mp3", true);

        // 加载当前用户角色
        InitLocalPlayer(true);

        //init NPC
        InitNpc();

        // Init Monster by Map ID
		InitCityTrigger(Client.CurrentMapID);

        // Lets the Client run its own enter-hall handling once the local player, NPCs and triggers
        // exist.
        Singleton<Client>.Instance.HandleEnterGameHall();

        m_IsAwake = true;

        // Paired with SendCityHidden(1) in OnDisable, so the server sees 0 while the town is
        // active and 1 after it is disabled.
        CClientSendMessage.SendCityHidden(0);

        // build move range
        mMoveRange = LevelMgr.gMoveRange;
        m_inited = true;        
				
		// 显示服务器推送的更新信息
		if (Client.ClientRole.level >= 10 && Singleton<Client>.Instance.ShowupdateInfoStart && Singleton<Client>.Instance.updateInfo != string.Empty)
        {
			MessageBox box = new MessageBox();
			box.ShowSingleForm("Prefab/UI/UpdateInfo", GameObject.Find("GameHallUI"));
		}
		// Cleared whether or not the box was shown, so the update info can appear at most on this
		// entry.
		Singleton<Client>.Instance.ShowupdateInfoStart = false;

        //手动调用一次
        Client.DoGangBattleAward();
		// When the battle-award particle is playing, the equip hint is delayed by 2.251 seconds
		// through Invoke; otherwise it shows immediately.
		if(!Client.BattleMgr.IsShowBattleAwardParticle)
		{
			Singleton<Client>.Instance.DoShowAwardEquipHint();
		}
		else
		{
			// Invoke finds the method by its string name, so renaming WaitToShowAwardEquipHint
			// breaks this delay without any compile error.
			Invoke("WaitToShowAwardEquipHint", 2.251f);
		}

        Client.DoLevelupForCommentInGameHall();
    }
	
	void WaitToShowAwardEquipHint()
	{
		Singleton<Client>.Instance.DoShowAwardEquipHint();
	}

    void Update()
    {
		// 修复load_scene返回没有刷动画的问题
		if (m_inited)
		{
			InitBaseAssest();
			GotNextTrigger(Client.DesNpcID);
			m_inited = false;
		}

        // Escape is handled only when no widget is stacked. A platform config entry can replace
        // the quit dialog with a named platform call and its optional parameter.
        if (Input.GetKeyDown(KeyCode.Escape) && WidgetStack.mStack.Count <= 0)
        {
            string escapeFunc = PlatformSDKConfig.SharedInstance().GetStringConfig(PlatformSDKConfig.CityEscapeFunc, string.Empty);

            if (string.IsNullOrEmpty(escapeFunc))
            {
                QuitGame();
            }
            else
            {
                string escapeFuncParam = PlatformSDKConfig.SharedInstance().GetStringConfig(PlatformSDKConfig.CityEscapeFuncParam, null);

                Singleton<PlatformCall>.Instance.CallWithParams(escapeFunc, escapeFuncParam);
            }
        }
    }

    /// <summary>
    /// Asks for confirmation with a message box on GameHallUI; OnQuitMove runs only when the player
    /// confirms.
    /// </summary>
    private void QuitGame()
    {
        MessageBox box = new MessageBox();
        box.Show(string.Format(CDataMgr.GetText(EClientText.E_CT_319), 2), GameObject.Find("GameHallUI"), OnQuitMove, null);
    }

    private void OnQuitMove()
    {
        Singleton<Client>.Instance.QuitGame();
    }

    /// <summary>
    /// Reads up to three effect ids from the actor row, in columns nodeName + "_Effect_01" through
    /// "_Effect_03"; for example, node "Attack" reads "Attack_Effect_01". Missing ids or effect
    /// rows are skipped. The resolved download paths are appended to the list passed in, or to a
    /// new list when it is null.
    /// </summary>
    public static List<string> GetActorNodeEffect(int actor, string nodeName, List<string> effectClips)
    {
        if (effectClips == null)
        {
            effectClips = new List<string>();
        }
        for (int i = 1; i <= 3; i++)
        {
            object effectId = CDataMgr.Actor.GetData(actor, (nodeName + "_Effect_0" + i));
            if (effectId != null)
            {
                WDBSheetLine line = CDataMgr.Effects.GetData((int)effectId);
                if (line != null)
                {
                    string effectClip = line.GetData<string>(WDB_Effects.Name);
                    effectClip = BundleManager.GetDownLoadAssetPath(effectClip);
                    effectClips.Add(effectClip);
                }
            }
        }
        return effectClips;
    }    

	/// <summary>
	/// Chooses the local appearance: the equipped weapon and body models, both overridden by a
	/// valid fashion. It then re-parses the cached profession model from ClientRole and rebuilds
	/// the player's tree as non-temporary, which marks the local assets as ready.
	/// </summary>
	protected void InitBaseAssest()
    {
		// 不知道为什么偶现c# gc掉了
        if (this == null || this.gameObject == null)
        {
            return;
        }
        
        string sWeapon = string.Empty;
        string sBody  = string.Empty;
        CItem item = Client.Inventory.GetEquipBag().LookItem(EquipSlot.WEAPON);
        if (item != null && item.Const != null)
        {
            sWeapon = item.Const.GetEquipModel();
        }

        CItem bodyItem = Client.Inventory.GetEquipBag().LookItem(EquipSlot.BODY);
        if (bodyItem != null && bodyItem.Const != null)
        {
            sBody = bodyItem.Const.GetEquipModel();
        }

        FashionData fashionData = new FashionData(Client.ClientRole);
        if (fashionData.IsValid)
        {
            sWeapon = fashionData.WeaponModel;
            sBody = fashionData.BodyModel;
        }

        ModelPlayer model = GetPlayerModel(m_iProSessionId);
        model.ParsePlayer(Client.ClientRole);
        if (m_Player != null)
        {
            m_Player.InitTree(model, sBody, sWeapon, false, new string[] { "Run", "Stand", "Run2", "Stand2", "Run3", "Stand3" });
            m_assetDownLoadOver = true;
            if (m_Player.CityPlayerControl != null)
            {
                m_Player.CityPlayerControl.InitCityStand();
            }
        }
        PlayerFollower.CreateFairy(m_Player);
    }
	
	/// <summary>
	/// Marks the scene as not awake, tells the Client it left the hall, and reports the town as
	/// hidden to the server, undoing what DoStart set up.
	/// </summary>
	void OnDisable()
	{
        m_IsAwake = false;

        Client.DoLeaveHall();

        CClientSendMessage.SendCityHidden(1);
	}

    //获取当前场景CityControl(除去DestroyAllPlayer会销毁外尽量减少引用)
    public static CityControl GetCitySceneControl()
    {
        return mSelf;
    }

	/// <summary>
	/// Every removal here mirrors a subscription in Awake or Start. Objects are torn down before
	/// mSelf is cleared, and the fashion and attack-city flags are reset so the next town scene
	/// starts fresh.
	/// </summary>
	protected void OnDestroy()
	{
        Singleton<Client>.Instance.CityQuit -= OnDoCityQuit;
        Singleton<Client>.Instance.CityEnterNotify -= OnDoCityEnterNotify;
        Singleton<Client>.Instance.CityEquip -= OnCityEquip;
        
        Singleton<Client>.Instance.EquipGroupIdUpdateEve -= RefreshCityPlayerEquipGroupId;
        Singleton<Client>.Instance.FashionUpdateEve -= RefreshCityPlayerFashionId;
        Singleton<Client>.Instance.EquipStarFairyEve -= RefreshEquipStarFairyEve;

        Singleton<Client>.Instance.EquipSoul -= OnEquipSoul;
        Singleton<Client>.Instance.CityHideNetPlayer -= OnDoCityHideNetPlayer;
        Singleton<Client>.Instance.NetDisconnect -= OnDisconnect;
        Singleton<Client>.Instance.UpdateCityPrestige -= UpdatePlayerPrestige;
        Singleton<Client>.Instance.UpdateCityLevel -= UpdatePlayerLevel;
        Singleton<Client>.Instance.ActivityChangeState -= OnActivityChangeState;
        Singleton<Client>.Instance.ActivityStart -= OnActivityStart;
        Singleton<Client>.Instance.ActivityEnd -= OnActivityEnd;
        Singleton<Client>.Instance.GangBattleAward -= OnGangBattleAward;
        Singleton<Client>.Instance.UpdateOccupation -= OnUpdateOccupation;
        Singleton<Client>.Instance.CityChangeWing -= OnCityChangeWing;
        Singleton<Client>.Instance.ActivityBossCallSuccess -= CallBossSuccess;
        Singleton<Client>.Instance.FlowerEffectDel -= OnFlowerFullScreen;
        Singleton<Client>.Instance.CityStatueUpdate -= OnShowPvstrideHeros;
        Singleton<Client>.Instance.GangGvGStart -= OnShowGangGvGStart;

		DestroyAllPlayer();
        mSelf = null;
        Client.IsFashionActive = false;
        // Lets the next town scene spawn the attack-city monsters again. LateUpdate spawns them
        // only while this flag is false.
        Client.ActivityMgr.AttackCity.m_bInitActivityNpc = false ;
    }
    
    /// <summary>
    /// Returns early for a negative boss id or a destroyed component. Type 2 (world boss) is
    /// skipped when the local player made the call, and a missing caller name falls back to a stock
    /// text. Both types show a 30-second box. For the world boss, accepting enters its scene and
    /// declining resets the boss manager. For the gang boss, accepting resets and then enters the
    /// scene from the BuildBoss SceneId, and declining does nothing.
    /// </summary>
    private void CallBossSuccess(S2CBossStatus status, int type)
    {
        if (status.ndb_id < 0 || this == null || this.gameObject == null)
        {
            return;
        }

        if (type == 2)
        {
            if (!Singleton<Client>.Instance.ActivityBossMgr.isMeCallWorldBoss)
            {
                if (string.IsNullOrEmpty(status.call_role_name))
                {
					status.call_role_name = CDataMgr.GetText(200079);
                }
                string bossCallSuccessA = string.Format(CDataMgr.GetText(EClientText.E_CT_30126), status.call_role_name, CDataMgr.WorldBoss.GetData<string>(status.ndb_id, WorldBossField.Name));
                MessageBox bck = new MessageBox();
                bck.ShowTimeBtn(bossCallSuccessA, this.gameObject, delegate()
                {
                    CClientSendMessage.SendEnterWorldBossScene();
                }, delegate()
                {
                    Singleton<Client>.Instance.ActivityBossMgr.Reset();
                }, 30f, UIWidget.Pivot.Left);
            }
        }
        else if (type == 1)
        {
            string bossCallSuccessB = string.Format(CDataMgr.GetText(EClientText.E_CT_30089), status.call_role_name, CDataMgr.BuildBoss.GetData(status.ndb_id, BuildBossTable.Name));
            MessageBox bck = new MessageBox();
            bck.ShowTimeBtn(bossCallSuccessB, this.gameObject, delegate()
            {
                Singleton<Client>.Instance.ActivityBossMgr.Reset();
                CClientSendMessage.SendEnterActivityBossScene(CDataMgr.BuildBoss.GetData<int>(status.ndb_id, BuildBossTable.SceneId));
            }, delegate()
            {
            }, 30f, UIWidget.Pivot.Left);
        }
    }

    /// <summary>
    /// Plays the full-screen flower effect on the UI camera for 10 seconds, and does nothing while
    /// no UI camera is assigned.
    /// </summary>
    private void OnFlowerFullScreen()
    {
        if (mUICamera != null)
        {
			FlowerEffect.PlayEffect(mUICamera.gameObject, 10f); 
        }
    }

    /// <summary>
    /// Builds a new, uncached model from the Players table row. It returns null for id &lt;= 0, a
    /// missing table or a missing row.
    /// </summary>
    public static ModelPlayer CreatePlayerModel(int id)
    {
        if (id > 0 && CDataMgr.Players != null)
        {
            WDBSheetLine line = CDataMgr.Players.GetData(id);
            if (line != null)
            {
                ModelPlayer o = new ModelPlayer();
                o.LoadConfig(CDataMgr.Players, line);
                return o;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the cached model for the id, or creates it and caches it under the model's own Id.
    /// It returns null for id &lt;= 0 or when CreatePlayerModel fails, and a failed creation is not
    /// cached.
    /// </summary>
    public ModelPlayer GetPlayerModel(int id)
    {
        if (id > 0)
        {
            if (m_dPlayerModels == null)
            {
                m_dPlayerModels = new Dictionary<int, ModelPlayer>();
            }
            if (m_dPlayerModels.ContainsKey(id))
            {
                return m_dPlayerModels[id];
            }
             
            ModelPlayer o = CreatePlayerModel(id);
            if (o != null)
            {
                m_dPlayerModels.Add(o.Id, o);
            }
            return o;
        }
        return null;
    }

    /// <summary>
    /// Loads a prefab by Resources path synchronously. It returns null for an empty name or when
    /// nothing is found at that path.
    /// </summary>
    public GameObject GetPrefab(string name)
    {
        if (!string.IsNullOrEmpty(name))
        {
            GameObject prefab = Resources.Load(name, typeof(GameObject)) as GameObject;
            return prefab;
        }
        return null;
    }
	
	/// <summary>
	/// Maps the ghost id to a monster row through the Ghost table's MonsterID column, then spawns
	/// the PlayerSoul prefab at the owner's transform. Init runs before the action control and
	/// config are assigned, and the result is null when the id is not positive, the row is missing
	/// or the prefab is missing.
	/// </summary>
	public PlayerSoulControl AddPlayerSoul(int id, Transform initTrans, ActionControl cAction)
    {
        if (id > 0)
        {            
            int monsterId = CDataMgr.Ghost.GetData<int>(id, WDB_GhostField.MonsterID);
			WDBSheetLine line = CDataMgr.Monsters.GetData(monsterId);
            if (line != null)
            {
                string player_name = "Player/PlayerSoul";
                GameObject prefab = GetPrefab("Prefab/" + player_name);
                if (prefab != null)
                {
                    GameObject gameObj = (GameObject)UnityEngine.Object.Instantiate(prefab, initTrans.position, initTrans.rotation);
                    PlayerSoulControl cPlayerSoul = gameObj.GetComponent<PlayerSoulControl>();
                    cPlayerSoul.Init();
					cPlayerSoul.ActionControl = cAction;
                    cPlayerSoul.LoadConfig(CDataMgr.Monsters, line);
                    cPlayerSoul.Id = id;
                    cPlayerSoul.Visible = true;
                    return cPlayerSoul;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Runs only when the owner has an action control and no soul yet. Two things happen in
    /// sequence. First, the soul's bundles download, and the callback receives the session id and
    /// soul id as boxed values, so it finds the owner again by id instead of keeping a reference.
    /// Second, the name label is created right away from the ghost row.
    /// </summary>
    public void CreatePlayerSoul(int SoulId, ModelGameObject player, long sessionId)
    {
        if (SoulId > 0 && player.CAction != null && player.CPlayerSoul == null)
        {
            player.CPlayerSoul = AddPlayerSoul(SoulId, player.GObject.transform, player.CAction);
            if (player.CPlayerSoul != null)
            {
                player.CPlayerSoul.LimitMax = true;
                List<string> assets = player.CPlayerSoul.GetAllAsset();
                List<string> downBundle = new List<string>();
                foreach (string bundleName in assets)
                {
                    downBundle.Add(BundleManager.GetDownLoadAssetPath(bundleName));
                }
                // The soul's asset list is emptied once its paths have been copied into downBundle
                // as download paths.
                assets.Clear();

                List<object> userData = new List<object>();
                userData.Add(sessionId);
                userData.Add(SoulId);
                Singleton<Client>.Instance.BundleManager.DownLoadBundlesAndDependency(downBundle, delegate(object obj)
                {
					if (this == null||this.gameObject==null)
					{
						return;
					}
                    List<object> userData1 = obj as List<object>;
                    if (userData1.Count < 2)
                    {
                        return;
                    }
                    // The unboxing casts must match the exact types added above (long, then int);
                    // any other type would throw an InvalidCastException.
                    long sessionId1 = (long)userData1[0];
                    int SoulId1 = (int)userData1[1];

                    ModelGameObject go = GetGameObject(sessionId1);
                    if (go != null)
                    {
                        // A soul id of -1 only reloads the assets of the current config. Any other
                        // id first reloads the config from the ghost's monster row.
                        if (SoulId1 == -1)
                        {
                            if (go.CPlayerSoul != null)
                            {
                                go.CPlayerSoul.LoadAllAsset();
                            }
                        }
                        else
                        {
                            int monsterId1 = CDataMgr.Ghost.GetData<int>(SoulId1, WDB_GhostField.MonsterID);
                            WDBSheetLine line1 = CDataMgr.Monsters.GetData(monsterId1);
                            if (line1 != null && go.CPlayerSoul != null)
                            {
                                go.CPlayerSoul.LoadConfig(CDataMgr.Monsters, line1);
                                go.CPlayerSoul.LoadAllAsset();
                            }
                        }

                        if (go.CPlayerSoul != null)
                        {
                            SpriteAnimation soulAnim = go.CPlayerSoul.gameObject.GetComponent<SpriteAnimation>();
                            if (soulAnim != null && go.CPlayerSoulName != null)
                            {
                                // After the assets load, the label height is taken from the
                                // monster's Collider_Height column so the name sits above the
                                // soul's collider.
                                soulAnim.CalculateData();
                                int monsterId = CDataMgr.Ghost.GetData<int>(SoulId1, WDB_GhostField.MonsterID);
                                WDBSheetLine line = CDataMgr.Monsters.GetData(monsterId);
                                SpriteRenderer soulAnimSpriteRenderer = go.CPlayerSoul.gameObject.GetComponent<SpriteRenderer>();

                                if (soulAnimSpriteRenderer != null)
                                {
                                    int dataIndex;
                                    CDataMgr.Monsters.GetFieldByName("Collider_Height", out dataIndex);
                                    float height = line.GetData<int>(dataIndex);
                                    go.CPlayerSoulName.Height = height;
                                }
                            }
                        }
                    }
                }, userData);

                // Runs immediately, before the download finishes. The local player's soul name is
                // yellow and every other player's is white.
                SpriteAnimation gAnim = player.CPlayerSoul.gameObject.GetComponent<SpriteAnimation>();
                if (gAnim != null)
                {
                    gAnim.CalculateData();

                    WDBSheetLine ghostline = CDataMgr.Ghost.GetData(SoulId);
                    if (ghostline != null)
                    {
                        Color nameColor = Color.white;
                        if (sessionId == Client.ClientRole.role_id)
                        {
                            nameColor = Color.yellow;
                        }
                        
                        SpriteRenderer gAnimSpriteRenderer = player.CPlayerSoul.gameObject.GetComponent<SpriteRenderer>();
                        if (gAnimSpriteRenderer != null)
                        {
                            int dataIndex;
                            CDataMgr.Monsters.GetFieldByName("Collider_Height", out dataIndex);
                            int monsterId = ghostline.GetData<int>(WDB_GhostField.MonsterID);
                            float height = CDataMgr.Monsters.GetData<int>(monsterId, dataIndex);
                            PlayerSoulName(SoulId, player, nameColor, height);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Instantiates the CityPlayer prefab and then moves it to pos. InitTree runs before Init, and
    /// the object is marked Valid. The local role gets a CameraControl; other players lose their
    /// AudioSource, so only the local player's object keeps one. Returns null for a non-positive
    /// session id, a null model or a missing prefab.
    /// </summary>
    public ModelGameObject CreatePlayer(long sessionId, ModelPlayer model, string sbody, string swepon, Vector3 pos, bool isTmp,bool bShowAttackCity)
    {
        if (sessionId > 0 && model != null)
        {
            GameObject prefab = GetPrefab("Prefab/Player/CityPlayer");
            if (prefab == null)
            {
                return null;
            }
            Transform transTmp = prefab.transform;

            GameObject gameObj = (GameObject)UnityEngine.Object.Instantiate(prefab, transTmp.position, transTmp.rotation);
            gameObj.transform.position = pos;

            ModelGameObject lmodel = null;
            lmodel = new ModelGameObject();
            lmodel.GObject = gameObj;
            lmodel.InitTree(model, sbody, swepon, isTmp, new string[] { "Run", "Stand", "Run2", "Stand2", "Run3", "Stand3" });
            lmodel.Init(model, sessionId);

            if (lmodel.CityPlayerControl != null)
            {
                lmodel.CityPlayerControl.InitCityStand();
            }

            lmodel.Valid = true;

            if (sessionId == Client.ClientRole.role_id)
            {
                if (lmodel.CityPlayerControl != null)
                {
                    gameObj.AddComponent<CameraControl>();
                }
            }
            else
            {
                AudioSource audioSource = lmodel.GObject.GetComponent<AudioSource>();
                if(audioSource != null)
                {
                    GameObject.Destroy(audioSource);
                    audioSource = null;
                }
            }

            lmodel.PlayAttackEffect(bShowAttackCity);
                    
            return lmodel;
        }
        return null;
    }	

	/// <summary>
	/// Each monster waits index * 0.1 seconds (index 3 waits 0.3 s) so that spawns spread over
	/// several frames. The monster is created without clips, then its three bundles download.
	/// InitMonsterCallback receives the CityMonster component and assigns the clips.
	/// </summary>
	private IEnumerator CreateMonster(CityMonserInfo info, string strClip1, string strClip2, string strClip3, float x, float y,float scale,int index)
    {
		yield return new WaitForSeconds(index * 0.1f);
		
		// A clip path that is empty or "0" means the animation is not configured, so the monster
		// is skipped.
		if (string.IsNullOrEmpty(strClip1) || strClip1 == "0")
		{
			yield break;
		}
		
		if (string.IsNullOrEmpty(strClip2) || strClip2 == "0")
		{
			yield break;
		}
		
		if (string.IsNullOrEmpty(strClip3) || strClip3 == "0")
		{
			yield break;
		}
		
		strClip1 = BundleManager.GetDownLoadAssetPath(strClip1);
		strClip2 = BundleManager.GetDownLoadAssetPath(strClip2);
		strClip3 = BundleManager.GetDownLoadAssetPath(strClip3);
		
        List<string> assets = new List<string>();
        assets.Add(strClip1);
        assets.Add(strClip2);
		assets.Add(strClip3);
        ModelGameObject Monster = CreateMonster(info, strClip1, null, strClip2, null, strClip3, null, x, y,scale);
		if( Monster != null)
		{
			m_Monster.Add(Monster);	
			CityMonster cm = Monster.GObject.GetComponent<CityMonster>();
	        Singleton<Client>.Instance.BundleManager.DownLoadBundlesAndDependency(assets, InitMonsterCallback, cm);
		}
    }
	
	/// <summary>
	/// Reads back the clip paths and scale that CityMonster.Init stored, which are already download
	/// paths. Clips are assigned only when all three loaded.
	/// </summary>
	private void InitMonsterCallback(object userData)
    {
		if (this == null||this.gameObject==null)
		{
			return;
		}
        CityMonster cm = (userData as CityMonster);

        string stip1 = cm.StrClip1;
        string stip2 = cm.StrClip2;
        string stip3 = cm.StrClip3;

        float scale = cm.Scale;

        if (stip1 == string.Empty || stip1 == "0")
        {
            return;
        }
        if (stip2 == string.Empty || stip2 == "0")
        {
            return;
        }
		if (stip3 == string.Empty || stip3 == "0")
        {
            return;
        }

        SpriteAnimationClip clip1 = (Singleton<Client>.Instance.BundleManager.LoadBundleResource(stip1, string.Empty, true) as SpriteAnimationClip);
        SpriteAnimationClip clip2 = (Singleton<Client>.Instance.BundleManager.LoadBundleResource(stip2, string.Empty, true) as SpriteAnimationClip);
		SpriteAnimationClip clip3 = (Singleton<Client>.Instance.BundleManager.LoadBundleResource(stip3, string.Empty, true) as SpriteAnimationClip);
        if (cm != null && clip1 != null && clip2 != null && clip3 != null)
        {
            cm.InitClip(clip1, clip2, clip3, scale);
        }
    }
	
    /// <summary>
    /// Parents the object under the scene's "Monster" object, gives it a red name label, and
    /// registers a 150 by 150 button in the NPC list, so monsters are clickable like NPCs. Returns
    /// null when info.ID is not positive or the prefab is missing.
    /// </summary>
    public ModelGameObject CreateMonster(CityMonserInfo info, string strClip1, SpriteAnimationClip clip1, string strClip2, SpriteAnimationClip clip2, string strClip3, SpriteAnimationClip clip3, float x, float y, float scale)
    {
		if (info.ID >0 )
        {
            GameObject prefab = GetPrefab("Prefab/Player/CityMonster");
            if (prefab == null)
            {
                return null;
            }
            Transform transTmp = prefab.transform;			
            GameObject gameObj = (GameObject)UnityEngine.Object.Instantiate(prefab, transTmp.position, transTmp.rotation);
			
            ModelGameObject lmodel = new ModelGameObject();
            lmodel.GObject = gameObj;
            lmodel.SessionId = info.ID;			
            lmodel.Valid = true;
            lmodel.GObject.transform.position = new Vector3(x, y, 0);
            lmodel.Name = info.Name;
			
			GameObject monsterParent = GameObject.Find("Monster");
			lmodel.GObject.transform.parent = monsterParent.transform;
			
			CityMonster cm = gameObj.GetComponent<CityMonster>();
			if (cm != null)
            {
                cm.Init(info, strClip1, strClip2, strClip3, scale);
                cm.InitClip(clip1, clip2, clip3,scale);
            }
			
			Color color = Color.red;
            this.NpcName(lmodel, color, info.Height, mUICamera, mCamera2D);
            InitBtn(gameObj, x, y, BOUNDSIZE - 50, BOUNDSIZE - 50, true);

            return lmodel;
        }
        return null;
    }
	
	/// <summary>
	/// Scans the activity NPC rows for the current map. It skips rows with a non-positive id, the
	/// attack-city monster id, or any unconfigured clip. The spawn point is randomized within half
	/// the walk extents, using integer division, so 201 becomes 100. The stagger index counts only
	/// the monsters actually scheduled.
	/// </summary>
	void InitMonster()
	{
		int index = 0;
		for(int i = 0; i < CDataMgr.ActivityNpc.GetRecordCount() ; i ++)
		{
			WDBSheetLine line = CDataMgr.ActivityNpc.GetDataByNumber(i);
			int mapId = line.GetData<int>(WDB_ActivityNpcField.MapID);
			if( mapId == Client.CurrentMapID)
			{
				int id = line.GetData<int>(WDB_ActivityNpcField.Id);
				string name = line.GetData<string>(WDB_ActivityNpcField.Name);
				if( id <= 0 || id == Client.ActivityMgr.AttackCity.MonsterID )
				{
					continue ;
				}
				float pos_x = line.GetData<int>(WDB_ActivityNpcField.Pos_X);
				float pos_y = line.GetData<int>(WDB_ActivityNpcField.Pos_Y);
				float scale = line.GetData<float>(WDB_ActivityNpcField.Scale);
				float height = line.GetData<float>(WDB_ActivityNpcField.Height);
				int sceneid = line.GetData<int>(WDB_ActivityNpcField.SceneId);
				int walk_x = line.GetData<int>(WDB_ActivityNpcField.Walk_X);
				int walk_y = line.GetData<int>(WDB_ActivityNpcField.Walk_Y);
				string strClip1 = line.GetData<string>(WDB_ActivityNpcField.Aim_1);
				string strClip2 = line.GetData<string>(WDB_ActivityNpcField.Aim_2);
				string strClip3 = line.GetData<string>(WDB_ActivityNpcField.Aim_3);
				int level = line.GetData<int>(WDB_ActivityNpcField.Level);
				
				if (strClip1 == string.Empty || strClip1 == "0")
		       	{
		          	continue;
		        }
				if (strClip2 == string.Empty || strClip2 == "0")
		       	{
		          	continue;
		        }
				if (strClip3 == string.Empty || strClip3 == "0")
		       	{
		          	continue;
		        }
				
				CityMonserInfo info = new CityMonserInfo();
				info.ID = id;
				info.Name = name;
				info.Level = level;
				info.SceneID = sceneid;
				info.Height = height;
				info.Pos_X = pos_x;
				info.Pos_Y = pos_y;
				info.Walk_X = walk_x;
				info.Walk_Y = walk_y;
				Point pos = CityMonsterAIControl.GetRandomPos(pos_x, pos_y, walk_x /2, walk_y /2 );
				StartCoroutine(CreateMonster(info, strClip1, strClip2, strClip3,pos.x,pos.y,scale,index++));
			}
		}
	}

    /// <summary>
    /// Parents the NPC under the scene's "NPC" object. Random NPCs get no button, so they cannot be
    /// clicked or walked to through GoToLCNpc. Clips may be null here; InitNpcCallback sets them
    /// after download.
    /// </summary>
    public ModelGameObject CreateNpc(long NpcId, SpriteAnimationClip clip1, SpriteAnimationClip clip2, float x, float y, float scale)
    {
        if (NpcId > 0)
        {
            GameObject prefab = GetPrefab("Prefab/Player/NPC");
            if (prefab == null)
            {
                return null;
            }
            Transform transTmp = prefab.transform;

            GameObject gameObj = (GameObject)UnityEngine.Object.Instantiate(prefab, transTmp.position, transTmp.rotation);
            ModelGameObject lmodel = new ModelGameObject();
            lmodel.GObject = gameObj;
            lmodel.SessionId = NpcId;
            lmodel.Valid = true;
            lmodel.GObject.transform.position = new Vector3(x, y, 0);
            GameObject the_NPC = GameObject.Find("NPC");
            lmodel.GObject.transform.parent = the_NPC.transform;

            Npc npc = gameObj.GetComponent<Npc>();
            if (npc != null)
            {
                npc.InitClip(clip1, clip2, null, scale);
                npc.Init((int)NpcId);
            }


            int type = CDataMgr.NPC.GetData<int>((int)NpcId, WDB_NpcField.Type);

            if (type != (int)NpcType.RandomNpc)
            {
                InitBtn(gameObj, x, y, BOUNDSIZE, BOUNDSIZE, true);
            }

            return lmodel;
        }
        return null;
    }

    /// <summary>
    /// Same as CreateNpc but uses the SoulNpc prefab, skips the id-based Init, and registers a
    /// button for every soul NPC.
    /// </summary>
    public ModelGameObject CreateSoulNpc(long NpcId, SpriteAnimationClip clip1, SpriteAnimationClip clip2, float x, float y, float scale)
    {
        if (NpcId > 0)
        {
            GameObject prefab = GetPrefab("Prefab/Player/SoulNpc");
            if (prefab == null)
            {
                return null;
            }
            Transform transTmp = prefab.transform;

            GameObject gameObj = (GameObject)UnityEngine.Object.Instantiate(prefab, transTmp.position, transTmp.rotation);
            ModelGameObject lmodel = new ModelGameObject();
            lmodel.GObject = gameObj;
            lmodel.SessionId = NpcId;
            lmodel.Valid = true;
            lmodel.GObject.transform.position = new Vector3(x, y, 0);
            GameObject the_NPC = GameObject.Find("NPC");
            lmodel.GObject.transform.parent = the_NPC.transform;

            SoulNpc npc = gameObj.GetComponent<SoulNpc>();
            if (npc != null)
            {
                npc.InitClip(clip1, clip2, null, scale);
            }

            InitBtn(gameObj, x, y, BOUNDSIZE, BOUNDSIZE, true);

            return lmodel;
        }
        return null;
    }

    /// <summary>
    /// Parents the trigger under the scene's "Trigger" object, starts the effect clip by name, and
    /// registers its button in the trigger list (bNpc false), which SetChoosed tests after the
    /// NPCs.
    /// </summary>
    public ModelGameObject CreateTrigger(int TriggerID, SpriteAnimationClip clip1, float x, float y)
    {
        if (TriggerID > 0)
        {
            GameObject prefab = GetPrefab("Prefab/Player/Trigger");
            if (prefab == null)
            {
                return null;
            }
            Transform transTmp = prefab.transform;

            GameObject gameObj = (GameObject)UnityEngine.Object.Instantiate(prefab, transTmp.position, transTmp.rotation);
            ModelGameObject lmodel = new ModelGameObject();
            lmodel.GObject = gameObj;
            lmodel.SessionId = TriggerID;
            lmodel.Valid = true;
            lmodel.GObject.transform.position = new Vector3(x, y, 0);
            GameObject the_Trigger = GameObject.Find("Trigger");
            lmodel.GObject.transform.parent = the_Trigger.transform;

            SpriteAnimation gAnim = gameObj.GetComponent<SpriteAnimation>();
            if (gAnim != null)
            {
                gAnim.Play(clip1.name);
            }

            CityTrigger cTrigger = gameObj.GetComponent<CityTrigger>();
            if (cTrigger != null)
            {
                cTrigger.Init(TriggerID);
                cTrigger.InitClip(clip1, null, null, 1);
            }
			
			InitBtn(gameObj, x, y, BOUNDSIZE, BOUNDSIZE, false);

            return lmodel;
        }
        return null;
    }

    /// <summary>
    /// Parses ClientRole into the cached profession model, then resolves the appearance (equipped
    /// models, overridden by a valid fashion), and spawns the player at Client.ClientPos with
    /// direction -1.
    /// </summary>
    public void InitLocalPlayer(bool isTmp)
    {
        ModelPlayer mp = GetPlayerModel(m_iProSessionId);
        if (Client.ClientRole != null && mp != null)
        {
            mp.ParsePlayer(Client.ClientRole);
        }
		
        string sWeapon = string.Empty;
        string sBody = string.Empty;
        CItem item = Client.Inventory.GetEquipBag().LookItem(EquipSlot.WEAPON);
        if (item != null && item.Const != null)
        {
            sWeapon = item.Const.GetEquipModel();
        }
        CItem bodyItem = Client.Inventory.GetEquipBag().LookItem(EquipSlot.BODY);
        if (bodyItem != null && bodyItem.Const != null)
        {
            sBody = bodyItem.Const.GetEquipModel();
        }

        FashionData fashionData = new FashionData(Client.ClientRole);
        if (fashionData.IsValid)
        {
            sWeapon = fashionData.WeaponModel;
            sBody = fashionData.BodyModel;
        }

        InitLocalPlayer(-1, Client.ClientRole.role_id, mp, 0, sBody, sWeapon, Client.ClientPos, isTmp, false);
    }

    /// <summary>
    /// The direction is negated before SetDir, so -1 becomes 1. The local player sends movement
    /// messages, gets a green rank tag, and gets a soul when the shown soul's star count meets game
    /// config 197 and ShowSoul is on. The stance is chosen before the wing is attached, and the
    /// wing copies the body's current visibility.
    /// </summary>
    public void InitLocalPlayer(int dir, long sessionId, ModelPlayer model, int index, string sbody, string swepon, Vector3 pos, bool isTmp, bool bShowAttackCity)
    {
        if (sessionId > 0 && model != null)
        {
            ModelGameObject mo = CreatePlayer(sessionId, model, sbody, swepon, pos, isTmp, bShowAttackCity);
            if (mo != null)
            {
                mo.Valid = true;
                mo.Working = true;
                mo.CMove.ActionControl.SetDir(dir * -1, 1.0f, true);

                mo.CMove.ActionControl.UpdateDepth();
                mo.SetSendMsg(true);
                PlayerRankAndVip(mo,ColorOperation.GreenColor);
                m_Player = mo;

                if(Client.GhostMar.ShowSoulId > 0)
                {
                    CItem item = Client.GhostMar.GetShowSoulItem();
                    if(item != null && item.ConstGhost != null && item.ConstGhost.GetStarNum() >= CDataMgr.GetGameConfig(197) && ShowSoul)
                    {
                        CreatePlayerSoul(item.GetID(), mo, sessionId);
                    }
                }

                ChooseModelGobjectAction(mo, Client.ClientRole.upgradedOccupation, Client.WingMgr.CurWing.DisPlayWing, false);
                if(Client.WingMgr.CurWing.bShow && (Client.WingMgr.CurWing.DisPlayWing > 0))
                {
                    mo.CWing = WingManager.AddWing(mo.GObject,Client.ClientRole.occupation,Client.WingMgr.CurWing.DisPlayWing,false);
                    mo.CWing.Visible = mo.GObject.GetComponent<SpriteRenderer>().visible;
                }
            }
        }
    }

    /// <summary>
    /// Type 0 is body and 1 is weapon, each with a one-entry cache. Asking for body 1203 twice
    /// reads the Equip "Model" column once and returns m_sBody the second time. Returns null for a
    /// non-positive id or when the table or column is missing.
    /// </summary>
    public string GetEquipName(int equipId, int type)
    {
        if (equipId > 0)
        {
            if (type == 0 && m_iBodyId == equipId && m_sBody != null && m_sBody != string.Empty)
            {
                return m_sBody;
            }
            if (type == 1 && m_iWeaponId == equipId && m_sWeapon != null && m_sWeapon != string.Empty)
            {
                return m_sWeapon;
            }
            if (CDataMgr.Equip != null)
            {
                int dataIndex = 0;
                if (CDataMgr.Equip.GetFieldByName("Model", out dataIndex))
                {
                    string sFashion = CDataMgr.Equip.GetData(equipId, dataIndex).ToString();// 自定义字段
                    if (type == 0)
                    {
                        m_sBody = sFashion;
                        m_iBodyId = equipId;
                    }
                    else
                    {
                        m_sWeapon = sFashion;
                        m_iWeaponId = equipId;
                    }
                    return sFashion;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Converts both model names to download paths, leaves out any that come out empty, and
    /// downloads the rest with their dependencies; cb receives userdata.
    /// </summary>
    public void DownLoadPlayerAppearanceAssets(string sBody, string sWeapon, BundleManager.DownLoadCallBack cb, object userdata)
    {
        sBody = BundleManager.GetDownLoadAssetPath(sBody);
        sWeapon = BundleManager.GetDownLoadAssetPath(sWeapon);

        List<string> assets = new List<string>();
        if (sBody != string.Empty)
        {
            assets.Add(sBody);
        }
        if (sWeapon != string.Empty)
        {
            assets.Add(sWeapon);
        }
        Singleton<Client>.Instance.BundleManager.DownLoadBundlesAndDependency(assets, cb, userdata);
    }

    public void DownLoadPlayerAppearanceAssets(int bodyId, int weaponId, BundleManager.DownLoadCallBack cb, object userdata)
    {
        string sBody = GetEquipName(bodyId, 0); 
        string sWeapon = GetEquipName(weaponId, 1);
        DownLoadPlayerAppearanceAssets(sBody, sWeapon, cb, userdata);
    }

    /// <summary>
    /// Waits index * 0.1 seconds and then checks the performance cap, so a player that arrives once
    /// the cap is reached is not spawned. A random direction in -50..49 is chosen, since Range(int,
    /// int) excludes its maximum. Fashion players download the fashion first and spawn without body
    /// or weapon names. Others spawn at once, stay hidden until their appearance bundles arrive,
    /// and then get their tree rebuilt.
    /// </summary>
    protected IEnumerator StartInitNetPlayer(PlayerAttr player, int index, Color color, bool IsEnemy = false)
    {
        yield return new WaitForSeconds(index * 0.1f);

        if (player != null)
        {
            if (m_NetPlayers.Count >= Client.PerformanceManager.MaxCityPlayerCount)
            {
                yield break;
            }

            int iProsessionId = Client.GetPlayerByProfession(player.occupation);
            if (iProsessionId > 0)
            {
                ModelPlayer model = CreatePlayerModel(iProsessionId);
                if (model != null)
                {
                    model.ParsePlayer(player);
                    Vector3 pos = new Vector3(player.cityPosition.x, player.cityPosition.y, player.cityPosition.z);
                    int iRandom = UnityEngine.Random.Range(-50, 50);
                    bool bShowAttackCity = false;
                    if (player.state == (int)ePlayerState.ACTIVITY_NPC)
                    {
                        bShowAttackCity = true;
                    }

                    if (player.fashion_id != -1)
                    {
                        FashionData fashionData = new FashionData(player.fashion_id);
                        Equip.DownloadFashionAsset(fashionData, delegate(object data)
                        {
							if (this == null||this.gameObject==null)
							{
								return;
							}
                            bool init = InitNetPlayer(iRandom, player.role_id, model, index, null, null, pos, bShowAttackCity, color, IsEnemy);
                            if (init)
                            {
                                // 调用callback
                                StartInitNetPlayerCallback(GetGameObject(player.role_id));
                            }
                        });
                    }
                    else
                    {
                        bool init = InitNetPlayer(iRandom, player.role_id, model, index, GetEquipName(player.body, 0), GetEquipName(player.weapon, 1), pos, bShowAttackCity, color, IsEnemy);
                        if (init)
                        {
                            string sBody;
                            string sWeapon;
                            GetNetRoleAppearance(player, out sBody, out sWeapon);
                            ModelGameObject mgo = GetGameObject(player.role_id);
                            //暂时处理因为init Tree会替换role的模型颜色，canvas下的模型默认应该是设置灰色，强制关闭渲染
                            if (mgo != null && mgo.CAction != null)
                            {
                                // Keeps the player invisible between creation and the rebuild in
                                // the download callback, which turns the renderer back on.
                                mgo.CAction.SpriteRender.enabled = false;
                            }
                            DownLoadPlayerAppearanceAssets(sBody, sWeapon, delegate(object obj)
                            {
								if (this == null||this.gameObject==null)
								{
									return;
								}
                                if (mgo != null && mgo.CAction != null)
                                {
                                    mgo.InitTree(model, sBody, sWeapon, false, new string[] { "Run", "Stand", "Run2", "Stand2", "Run3", "Stand3" });
                                    mgo.CAction.SpriteRender.enabled = true;
                                    // 调用callback
                                    StartInitNetPlayerCallback(mgo);
                                }
                            }, null);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Virtual follow-up once a net player has its final tree: it adds the fairy follower and
    /// applies mPlayersShowing, so players that finish loading while a UI is open stay hidden.
    /// </summary>
    protected virtual void StartInitNetPlayerCallback(object userData)
    {
		if (this == null||this.gameObject==null)
		{
			return;
		}
        ModelGameObject player1 = userData as ModelGameObject;
        if (player1 != null)
        {
            PlayerFollower.CreateFairy(player1);
            setPlayersVisble(player1, mPlayersShowing);
        }
    }

    /// <summary>
    /// Does nothing when the system config hides players. Only role ids not yet spawned get a
    /// coroutine, and index counts only those, so delays run 0, 0.1, 0.2 seconds and so on.
    /// </summary>
    public void InitNetPlayer()
    {
        if (Singleton<Client>.Instance.systemConfig.HidePlayers)
        {
            return;
        }

        int index = 0;
        foreach (PlayerAttr player in Client.NetCityPlayerList)
        {
            if (!m_NetPlayers.ContainsKey(player.role_id))
            {
                // wait and init palyer
                StartCoroutine(StartInitNetPlayer(player, index, Color.white));
                index++;
            }
        }
    }    

    /// <summary>
    /// Resolves the local role id to m_Player and any other id to m_NetPlayers; returns null for
    /// NPCs, triggers or unknown ids.
    /// </summary>
    public virtual ModelGameObject GetGameObject(long sessionId)
    {
        if (Client.ClientRole.role_id == sessionId)
        {
            return m_Player;
        }

        if (m_NetPlayers.ContainsKey(sessionId))
        {
            return m_NetPlayers[sessionId];
        }
        return null;
    }

    /// <summary>
    /// Reuses a DisplayRankAndVip on the player object when one exists; otherwise it instantiates
    /// RankVipPrefab at the player's transform. Either way the component is parented through
    /// LeftBottom and stored on the player.
    /// </summary>
    protected void PlayerRankAndVip(ModelGameObject player, Color color)
    {
        if(player != null)
        {
            Transform transPlayer = player.GObject.transform;
            DisplayRankAndVip displayRankAndVip = player.GObject.GetComponent<DisplayRankAndVip>();
            if (displayRankAndVip != null)
            {
                displayRankAndVip.SetCamera(mUICamera, mCamera2D);
                displayRankAndVip.SetPlayerData(player, color ,LeftBottom.transform);
                player.RankVip = displayRankAndVip;
            }
            else
            {
                GameObject rankVipObj = (GameObject)UnityEngine.Object.Instantiate(RankVipPrefab, transPlayer.position, transPlayer.rotation);
                displayRankAndVip = rankVipObj.GetComponent<DisplayRankAndVip>();

                if (displayRankAndVip != null)
                {
                    displayRankAndVip.SetCamera(mUICamera, mCamera2D);
                    displayRankAndVip.SetPlayerData(player, color ,LeftBottom.transform);
                    player.RankVip = displayRankAndVip;
                }
            }
        }
    }

    /// <summary>
    /// Reuses an NpcName component on the object or instantiates NpcNamePrefab, then stores the
    /// label on the model so SetAllPalyerVisible can toggle it.
    /// </summary>
    protected NpcName NpcName(ModelGameObject npc, Color color, float height)
    {
        if (npc != null)
        {
            Transform transPlayer = npc.GObject.transform;
            NpcName npcName = (npc.GObject.GetComponent<NpcName>()==null ? ((GameObject)UnityEngine.Object.Instantiate(NpcNamePrefab, transPlayer.position, transPlayer.rotation)).GetComponent<NpcName>() : npc.GObject.GetComponent<NpcName>());
            npcName.SetName(npc.GObject, color, height, LeftBottom.transform, npc.Name);
			npc.CNpcName = npcName;
        }
		return npc.CNpcName;
    }

    /// <summary>
    /// Builds a throwaway CItem to read the ghost's quality colour and name. It wraps the name in
    /// an NGUI colour tag ("[colour]name[-]") and inserts it, with the owner's name, into the
    /// soul-name text. The label follows the soul object, not the player.
    /// </summary>
    protected NpcName PlayerSoulName(int soulid, ModelGameObject Player, Color color, float height)
    {
        if (Player != null)
        {
            Transform transPlayer = Player.GObject.transform;
            NpcName npcName = (Player.GObject.GetComponent<NpcName>() == null ? ((GameObject)UnityEngine.Object.Instantiate(NpcNamePrefab, transPlayer.position, transPlayer.rotation)).GetComponent<NpcName>() : Player.GObject.GetComponent<NpcName>());
            CItem item = new CItem();
            item.Init(soulid, 0, 0, string.Empty, null);
            string text = CDataMgr.GetText(EClientText.E_CT_10357);
            string qualityColor = ColorOperation.GetNameColorStrByQuality(item.ConstGhost.GetQualityLevel());
            string name = string.Format("[{0:s}]{1:s}[-]", qualityColor, item.ConstGhost.GetName(item.MutableGhost.BreakLevel));
            text = string.Format(text, name, Player.Name);
            npcName.SetName(Player.CPlayerSoul.gameObject, color, height, LeftBottom.transform, text);
            Player.CPlayerSoulName = npcName;
        }
        return Player.CPlayerSoulName;
    }

    /// <summary>
    /// The camera arguments are ignored; the label is positioned through LeftBottom by the
    /// three-argument overload.
    /// </summary>
    protected NpcName NpcName(ModelGameObject npc, Color color, float height, Camera camera, Camera camera2d)
    {
        return NpcName(npc, color, height);
    }

	/// <summary>
	/// Returns false only when the session id is already spawned, and true in every other case,
	/// including when nothing was created. Callers therefore null-check GetGameObject afterwards. A
	/// net player's soul also requires the local role's level to reach game config 199. Net players
	/// do not send movement messages.
	/// </summary>
	public virtual bool InitNetPlayer(int dir, long sessionId, ModelPlayer model, int index, string sbody, string swepon,
		Vector3 pos, bool bShowAttackCity, Color color, bool IsEnemy = false)
    {
        if (m_NetPlayers.Count > 0 && m_NetPlayers.ContainsKey(sessionId))
        {
            return false;
        }
        if (sessionId > 0 && model != null)
        {
            ModelGameObject mo = CreatePlayer(sessionId, model, sbody, swepon, pos, true, bShowAttackCity);
            if (mo != null)
            {
                if (!m_NetPlayers.ContainsKey(sessionId))
                {
                    m_NetPlayers.Add(sessionId, mo);
                }

                PlayerAttr player = Client.GetPlayer(sessionId);
                if (player != null)
                {
                    CItem item = new CItem();
                    item.Init(player.equipSoul, 0, 0, string.Empty, null);
                    if(item != null && item.ConstGhost != null && item.ConstGhost.GetStarNum() >= CDataMgr.GetGameConfig(197) && Client.ClientRole.level >= CDataMgr.GetGameConfig(199) && ShowSoul)
                    {
                        CreatePlayerSoul(player.equipSoul, mo, sessionId);
                    }
                }

                mo.Valid = true;
                mo.Working = true;
                mo.CMove.ActionControl.SetDir(dir * -1, 1.0f, true);
                
                mo.CMove.ActionControl.UpdateDepth();

                mo.SetSendMsg(false);
                
                PlayerRankAndVip(mo,color);

                PlayerAttr data = Client.GetPlayer(sessionId);
                if (data != null)
                {
                    
                    Client.NetWork.SendNetMessage(
                        NetOpcodes_C2SEnum.C2S_ARENA_INFO, SceneControl.GetInfo());
                        
                    ChooseModelGobjectAction(mo, data.upgradedOccupation, data.wing, false);
                }

                if (mo.CityPlayerControl != null)
                {
                    mo.CityPlayerControl.InitCityStand();
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Runs after InitNpc's bundles finish, with the table row as userdata, and finds the NPC
    /// created earlier in m_Npcs. Random NPCs put the second clip in the third slot and start
    /// wandering AI, using the Pos, time, speed and radius columns. Other NPCs use clip slots one
    /// and two.
    /// </summary>
    private void InitNpcCallback(object userData)
    {
		if (this == null||this.gameObject==null)
		{
			return;
		}
        WDBSheetLine line = (userData as WDBSheetLine);
        string strClip1 = line.GetData<string>(WDB_NpcField.Aim_1);
        string strClip2 = line.GetData<string>(WDB_NpcField.Aim_2);
        string before_weapon = line.GetData<string>(WDB_NpcField.Before_Weapon);
        string before_body = line.GetData<string>(WDB_NpcField.Before_Body);
        string weapon = line.GetData<string>(WDB_NpcField.Weapon);
        string body = line.GetData<string>(WDB_NpcField.Body);
        int type = line.GetData<int>(WDB_NpcField.Type);
        if (strClip1 == string.Empty || strClip1 == "0" || strClip2 == string.Empty || strClip2 == "0")
        {
            return;
        }

        strClip1 = BundleManager.GetDownLoadAssetPath(strClip1);
        strClip2 = BundleManager.GetDownLoadAssetPath(strClip2);

        SpriteAnimationClip clip1 = (Singleton<Client>.Instance.BundleManager.LoadBundleResource(strClip1, string.Empty, true) as SpriteAnimationClip);
        SpriteAnimationClip clip2 = (Singleton<Client>.Instance.BundleManager.LoadBundleResource(strClip2, string.Empty, true) as SpriteAnimationClip);

        int id = line.GetData<int>(WDB_NpcField.Id);
        float scale = line.GetData<float>(WDB_NpcField.Scale);
        if (m_Npcs != null && m_Npcs.Count > 0 && m_Npcs.ContainsKey(id))
        {
            ModelGameObject mo = m_Npcs[id];
            Npc npc = mo.GObject.GetComponent<Npc>();
            npc.SetDefaultEquip(before_body, before_weapon);
            npc.SetEquip(body, weapon);
            if (type == (int)NpcType.RandomNpc)
            {
                npc.InitClip(clip1, null, clip2, scale);
                int move_x = line.GetData<int>(WDB_NpcField.Pos_X);
                int move_y = line.GetData<int>(WDB_NpcField.Pos_Y);
                float randMinTime = line.GetData<float>(WDB_NpcField.MinTime);
                float randMaxTime = line.GetData<float>(WDB_NpcField.MaxTime);
                int moveSpeed = line.GetData<int>(WDB_NpcField.MoveSpeed);
                int moveRadius = line.GetData<int>(WDB_NpcField.MoveRadius);
                npc.InitNpcAI(new Vector3(move_x, move_y, 0), moveSpeed, randMinTime, randMaxTime, moveRadius);
                npc.PlayeEquipGroup();
            }
            else
            {
                npc.InitClip(clip1, clip2, null, scale);
            }
        }
    }

    /// <summary>
    /// Creates the NPC object without clips and records it in m_Npcs (Add throws if an id repeats)
    /// before starting the download of both clips, the weapon and the body. Rows with a
    /// non-positive id or unconfigured clips are skipped.
    /// </summary>
    public void InitNpc(WDBSheetLine line)
    {
        int id = line.GetData<int>(WDB_NpcField.Id);
        if (id <= 0)
        {
            return;
        }
        string strClip1 = line.GetData<string>(WDB_NpcField.Aim_1);
        string strClip2 = line.GetData<string>(WDB_NpcField.Aim_2);
        string weapon = line.GetData<string>(WDB_NpcField.Weapon);
        string body = line.GetData<string>(WDB_NpcField.Body);
        if (strClip1 == string.Empty || strClip1 == "0" || strClip2 == string.Empty || strClip2 == "0")
        {
            return;
        }
        float pos_x = line.GetData<int>(WDB_NpcField.Pos_X);
        float pos_y = line.GetData<int>(WDB_NpcField.Pos_Y);
        float scale = line.GetData<float>(WDB_NpcField.Scale);
        strClip1 = BundleManager.GetDownLoadAssetPath(strClip1);
        strClip2 = BundleManager.GetDownLoadAssetPath(strClip2);
        weapon = BundleManager.GetDownLoadAssetPath(weapon);
        body = BundleManager.GetDownLoadAssetPath(body);
        List<string> assets = new List<string>();
        assets.Add(strClip1);
        assets.Add(strClip2);
        assets.Add(weapon);
        assets.Add(body);
        ModelGameObject mo = CreateNpc(id, null, null, pos_x, pos_y, scale);
        if (mo != null)
        {
            m_Npcs.Add(mo.SessionId, mo);
            Singleton<Client>.Instance.BundleManager.DownLoadBundlesAndDependency(assets, InitNpcCallback, line);
        }
    }

    /// <summary>
    /// Spawns the NPCs of the current map except monster-type NPCs. Random NPCs appear only when
    /// the performance manager allows them and RandomShowNpc picked them.
    /// </summary>
    public void InitNpc()
    {
        if (CDataMgr.GameConfig != null)
        {
            mTotleShowNpcCount = CDataMgr.GetGameConfig(83);
        }
    
        List<int> showNpcList = RandomShowNpc();
        for (int i = 0; i < CDataMgr.NPC.GetRecordCount(); i++)
        {
            int mapId = CDataMgr.NPC.GetDataByNumber<int>(i, WDB_NpcField.MapID);
            if (mapId == Client.CurrentMapID)
            {
                int npcType = CDataMgr.NPC.GetDataByNumber<int>(i, WDB_NpcField.Type);
                if (npcType != (int)NpcType.MonsterNpc)
                {
                    if (npcType == (int)NpcType.RandomNpc)
                    {
                        if(Client.PerformanceManager.OpenHallRandomNPC &&
                            showNpcList.Contains(CDataMgr.NPC.GetDataByNumber<int>(i, WDB_NpcField.Id)))
                        {
                            InitNpc(CDataMgr.NPC.GetDataByNumber(i));
                        }
                    }
                    else
                    {
                        InitNpc(CDataMgr.NPC.GetDataByNumber(i));
                    }
                }
            }
        }
    }  

    /// <summary>
    /// Random NPCs with an equip group are included unconditionally, and the rest fill the
    /// remaining slots by drawing without replacement. For example, with 6 slots, 2 grouped NPCs
    /// and 7 others, 4 of the 7 are drawn. When the grouped ones already fill the slots, count is
    /// not positive and none are drawn.
    /// </summary>
    List<int> RandomShowNpc()
    {
        List<int> showNpcList = new List<int>();
        List<int> randomNpcList = new List<int>();
        for (int i = 0; i < CDataMgr.NPC.GetRecordCount(); i++)
        {
            int mapId = CDataMgr.NPC.GetDataByNumber<int>(i, WDB_NpcField.MapID);
            if (mapId == Client.CurrentMapID)
            {
                int npcType = CDataMgr.NPC.GetDataByNumber<int>(i, WDB_NpcField.Type);
                if (npcType == (int)NpcType.RandomNpc)
                {
					int groupId = CDataMgr.NPC.GetDataByNumber<int>(i, WDB_NpcField.Equip_GroupId);
    				int npcId = CDataMgr.NPC.GetDataByNumber<int>(i, WDB_NpcField.Id);
					if(groupId > 0)
					{
						showNpcList.Add(npcId);
					}
					else
					{
						randomNpcList.Add(npcId);
					}
                }
            }
        }

		for(int i = 0, count = mTotleShowNpcCount - showNpcList.Count; i < count && randomNpcList.Count > 0; ++ i)
		{
			int randIndex = UnityEngine.Random.Range(0, randomNpcList.Count);
	        showNpcList.Add(randomNpcList[randIndex]);
	        randomNpcList.RemoveAt(randIndex);
		}

        return showNpcList;
    }

    /// <summary>
    /// Spawns one trigger per row that starts on this map and leads to a different map; rows whose
    /// both ends are this map are skipped. The trigger sits 2 units above the row's position, and
    /// its effect clip is loaded from "Assets/Resources/&lt;Effect&gt;.asset" without a download
    /// step.
    /// </summary>
    public void InitCityTrigger(int MapID)
    {
        for (int i = 0; i < CDataMgr.CityTrigger.GetRecordCount(); i++)
        {
            WDBSheetLine line = CDataMgr.CityTrigger.GetDataByNumber(i);
            int iMapID1 = line.GetData<int>(WDB_CityTriggerField.MapID1);
            int iMapID2 = line.GetData<int>(WDB_CityTriggerField.MapID2);
            if (MapID != iMapID1)
            {
                continue;
            }

            if (iMapID1 == MapID && iMapID2 == MapID)
            {
                continue;
            }

            int TriggerID = 0;
            float pos_x = 0;
            float pos_y = 0;

            TriggerID = line.GetData<int>(WDB_CityTriggerField.TriggerID);
            pos_x = line.GetData<int>(WDB_CityTriggerField.Pos1_X);
            pos_y = line.GetData<int>(WDB_CityTriggerField.Pos1_Y) + 2;

            string strEffect = line.GetData<string>(WDB_CityTriggerField.Effect);
            strEffect = "Assets/Resources/" + strEffect + ".asset";
            SpriteAnimationClip clip1 = (Singleton<Client>.Instance.BundleManager.LoadBundleResource(strEffect, string.Empty, true, typeof(UnityEngine.Object)) as SpriteAnimationClip);

            ModelGameObject mo = CreateTrigger(TriggerID, clip1, pos_x, pos_y);
            if (mo != null)
            {
                m_Triggers.Add(TriggerID, mo);
            }
        }
    }

    /// <summary>
    /// Only the collider size is stored; hit tests in SetChoosed read the position from the
    /// target's transform each time.
    /// </summary>
    public void InitBtn(GameObject Obj, float pos_x, float pos_y, float collider_x, float collider_y, bool bNpc)
    {
        GameHallBtn btn = new GameHallBtn();
        btn.Target = Obj;
        btn.m_Collider.width = collider_x;
        btn.m_Collider.height = collider_y;

		if (bNpc)
		{
			m_NpcBtnList.Add(btn);
		}
		else
		{
			m_TriggerBtnList.Add(btn);
		}
    }

	/// <summary>
	/// Checks NPC buttons first, after sorting them with CompareNpcButton, and then triggers; the
	/// first hit is selected and highlighted. Each rectangle is centred on x and starts at the
	/// target's y, so an NPC at (300, 100) with size 200 is hit for x in 200..400 and y in
	/// 100..300. A null entry in either list ends the search.
	/// </summary>
	protected void SetChoosed(Vector3 postion)
	{
		// 当前是被引导状态
		if (m_bDirect && m_ChoosedObject != null)
		{
			return;
		}
		
		Vector3 vlocalPos =  mCamera2D.ScreenToWorldPoint(postion);
        CompareNpcButton cp = new CompareNpcButton();
        m_NpcBtnList.Sort(cp);
        for (int i = 0; i < m_NpcBtnList.Count; i++)
        {
            GameHallBtn btn = (m_NpcBtnList[i] as GameHallBtn);
            if (btn == null)
            {
                return;
            }

            if (vlocalPos.x >= (btn.Target.transform.position.x - btn.m_Collider.width / 2))
            {
                if (vlocalPos.x <= (btn.Target.transform.position.x + btn.m_Collider.width / 2))
                {
                    if (vlocalPos.y >= (btn.Target.transform.position.y ))
                    {
                        if (vlocalPos.y <= (btn.Target.transform.position.y + btn.m_Collider.height))
                        {
                            m_ChoosedObject = btn;
                            SelectEffect(1);
                            return;
                        }
                    }
                }
            }
        }

		for (int i = 0; i < m_TriggerBtnList.Count; i++)
		{
			GameHallBtn btn = (m_TriggerBtnList[i] as GameHallBtn);
            if (btn == null)
            {
                return;
            }

            if (vlocalPos.x >= (btn.Target.transform.position.x - btn.m_Collider.width / 2))
            {
                if (vlocalPos.x <= (btn.Target.transform.position.x + btn.m_Collider.width / 2))
                {
                    if (vlocalPos.y >= (btn.Target.transform.position.y))
                    {
                        if (vlocalPos.y <= (btn.Target.transform.position.y + btn.m_Collider.height))
                        {
                            m_ChoosedObject = btn;
                            SelectEffect(1);
                            return;
                        }
                    }
                }
            }
		}
    }
	
	/// <summary>
	/// State 1 switches the target to additive rendering as a highlight and state 0 restores alpha
	/// blending; Apply is needed for the new mode to take effect.
	/// </summary>
	protected void SelectEffect(int iState)
	{
        if (m_ChoosedObject.Target != null)
        {
            SpriteRenderer sp = m_ChoosedObject.Target.GetComponent<SpriteRenderer>();
            if (iState == 0)
            {
                sp.renderMode = RRenderModelAsset.RenderMode.m_AlphaBlend;
            }
            else if (iState == 1)
            {
                sp.renderMode = RRenderModelAsset.RenderMode.m_Additive;
            }
            sp.Apply();
        }
	}

    /// <summary>
    /// Aims 50 units below the target and clamps the point to the move range. For example, an NPC
    /// at (400, 300) gives (400, 250), or the range's bottom if 250 lies under it, which is why the
    /// arrival check also accepts the bottom. ov is set so LateUpdate fires the target's OnClick on
    /// arrival.
    /// </summary>
    protected void MoveTo(GameHallBtn btn)
    {
        Point destPos = new Point();

        if (btn == null || btn.Target == null)
        {
            return;
        }

		destPos.x = btn.Target.transform.localPosition.x;
		destPos.y = btn.Target.transform.localPosition.y - NPCTOPLAYERDIS; // NPC y position - 50

        if (m_Player != null)
        {
            destPos = GetValidPoint(destPos);
            m_Player.CMove.BeginCityMove(destPos);
        }

        m_ChoosedObject = btn;
        ov = true;
    }

    /// <summary>
    /// Walks to the first trigger button whose CityTrigger id matches; does nothing when none
    /// matches.
    /// </summary>
    public void GoToTrigger(int triggerID)
    {
        for (int i = 0; i < m_TriggerBtnList.Count; i++)
        {
            GameHallBtn btn = (m_TriggerBtnList[i] as GameHallBtn);
            CityTrigger ct = btn.Target.GetComponent<CityTrigger>();
            if (ct.ID == triggerID)
            {
                MoveTo(btn);
                break;
            }
        }
    }

    /// <summary>
    /// Buttons whose target has no Npc component (monsters, soul NPCs) are passed over; the first
    /// Npc with the id is walked to.
    /// </summary>
    public void GoToLCNpc(int npcid)
    {
        for (int i = 0; i < m_NpcBtnList.Count; i++)
        {
            GameHallBtn btn = (m_NpcBtnList[i] as GameHallBtn);
            Npc npcType = btn.Target.GetComponent<Npc>();
            if(npcType != null)
            {
                int npcTypeId = npcType.ID;
                if (npcTypeId == npcid)
                {
                    MoveTo(btn);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Returns the map of the first NPC row with this id, or -1 when no row matches.
    /// </summary>
    int GetMapID(int _npcid)
    {
        int mapid = -1;

        for (int i = 0; i < CDataMgr.NPC.GetRecordCount(); i++)
        {
            WDBSheetLine line = CDataMgr.NPC.GetDataByNumber(i);
            if (line != null)
            {
                int id = line.GetData<int>(WDB_NpcField.Id);
                int MapID = line.GetData<int>(WDB_NpcField.MapID);
                if (id == _npcid)
                {
                    mapid = MapID;
                    break;
                }
            }
        }
        return mapid;
    }

    /// <summary>
    /// Returns the first trigger that leads from the start map to the end map, or -1 when no row
    /// links them.
    /// </summary>
    int GetTriggerID(int iStartPoint, int iEndPoint)
    {
        int triggerID = -1;

        for (int i = 0; i < CDataMgr.CityTrigger.GetRecordCount(); i++)
        {
            WDBSheetLine line = CDataMgr.CityTrigger.GetDataByNumber(i);
            if (line != null)
            {
                int mapID1 = line.GetData<int>(WDB_CityTriggerField.MapID1);
                int mapID2 = line.GetData<int>(WDB_CityTriggerField.MapID2);
                int tempTriggerID = line.GetData<int>(WDB_CityTriggerField.TriggerID);
                if (iStartPoint == mapID1 && iEndPoint == mapID2)
                {
                    triggerID = tempTriggerID;
                    break;
                }
            }

        }
        return triggerID;
    }

    /// <summary>
    /// The search path holds routes separated by ';', each a comma list of map ids. For "1,2,5;1,3"
    /// with source 1 and destination 5, it returns "1,2,5". A single-id route has destination -1
    /// and so never matches a real map. Non-numeric ids make Convert.ToInt32 throw.
    /// </summary>
    string ParseSearchPath(string searchPath,int srcMapID,int DesMapID)
    {
        string mapPath = null;
        if(!string.IsNullOrEmpty(searchPath))
        {
            string[] arrMapPath = searchPath.Split(';');
            foreach(string path in arrMapPath)
            {
                if(!string.IsNullOrEmpty(path))
                {
                    string[]  arrMapID = path.Split(',');
                    if(arrMapID.Length >= 0)
                    {
                        int src_id = Convert.ToInt32(arrMapID[0]);
                        int des_id = (arrMapID.Length > 1) ? Convert.ToInt32(arrMapID[arrMapID.Length-1]):-1;
                        if(srcMapID == src_id && DesMapID == des_id)
                        {
                            mapPath = path;
                            break;
                        }
                    }
                }
            }
        }
        return mapPath;
    }

    /// <summary>
    /// Uses the first trigger row whose search path has a matching route and turns each consecutive
    /// map pair into a trigger id; "1,2,5" yields the triggers for 1→2 and 2→5. Pairs with no
    /// linking trigger are dropped.
    /// </summary>
    ArrayList GetSearchPath(int srcMapID, int DesMapID)
    {
        ArrayList arrTrigger = new ArrayList();
        for (int i = 0; i < CDataMgr.CityTrigger.GetRecordCount(); i++)
        {
            WDBSheetLine line = CDataMgr.CityTrigger.GetDataByNumber(i);
            if (line != null)
            {
                string searchMapID = line.GetData<string>(WDB_CityTriggerField.SearchPath);
                searchMapID = ParseSearchPath(searchMapID,srcMapID,DesMapID);
                if(!string.IsNullOrEmpty(searchMapID))
                {
                    string[] arrTempTrigger = searchMapID.Split(',');
                    for(int j = 0; j < arrTempTrigger.Length - 1; j ++)
                    {
                        int src = Convert.ToInt32(arrTempTrigger[j]);
                        int dst = Convert.ToInt32(arrTempTrigger[j+1]);
                        int triggerID = GetTriggerID(src, dst);
                        if (triggerID != -1)
                        {
                            arrTrigger.Add(triggerID);
                        }
                    }
                    break;
                }
            }

        }
        return arrTrigger;
    }

    /// <summary>
    /// Pops the next trigger from the shared route and walks to it; with no route left, it walks to
    /// the NPC on this map. Update calls this after each scene load, so a route across several maps
    /// advances one hop per map.
    /// </summary>
    void GotNextTrigger(int npcid)
    {
        if (Client.RoutPointList != null && Client.RoutPointList.Count > 0)
        {
            int triggerID = (int)Client.RoutPointList[0];
            Client.RoutPointList.RemoveAt(0);
            GoToTrigger(triggerID);
            
        }
        else
        {
            GoToLCNpc(npcid);
        }
    }

    /// <summary>
    /// Both branches end in GotNextTrigger; a route is built only when the NPC is on another map.
    /// An unknown NPC gives map -1, for which no route matches.
    /// </summary>
    public void GoToNpc(int npcid)
    {
        // Clear Cursor Effect
        ShowCursorEffect(false, null);

        // Clear RoutPointList
        Client.RoutPointList.Clear();
        Client.DesNpcID = npcid;
        int SrcMapID = Client.CurrentMapID;
        int DesMapID = GetMapID(npcid);
        if (SrcMapID != DesMapID)
        {
            Client.RoutPointList = GetSearchPath(SrcMapID, DesMapID);
            GotNextTrigger(npcid);
        }
        else
        {
            GotNextTrigger(npcid);
        }
    }

    /// <summary>
    /// Walks to the first map-transfer trigger button; function triggers and rows missing from the
    /// table are passed over.
    /// </summary>
    public void GoToBattle()
    {
        ShowCursorEffect(false, null);

        for (int i = 0; i < m_TriggerBtnList.Count; i++)
        {
            GameHallBtn btn = (m_TriggerBtnList[i] as GameHallBtn);
            CityTrigger ct = btn.Target.GetComponent<CityTrigger>();
            WDBSheetLine line = CDataMgr.CityTrigger.GetData(ct.ID);

            if (line != null)
            {
                int nTriggerType = line.GetData<int>(WDB_CityTriggerField.Type);
                if (nTriggerType == (int)TriggerType.MapTrigger)
                {
                    MoveTo(btn);
                    break;
                }
                else if (nTriggerType == (int)TriggerType.FuctionTrigger)
                {
                    continue;
                }
            }
        }
    }

    /// <summary>
    /// Clamps a point to the move range. Top and right are matched with &gt;=, so a y of 900 with
    /// top 700 becomes 700.
    /// </summary>
    protected Point GetValidPoint(Point pos)
    {
        if (pos.y >= mMoveRange.top)
        {
            pos.y = mMoveRange.top;
        }

        if (pos.y < mMoveRange.bottom)
        {
            pos.y = mMoveRange.bottom;
        }

        if (pos.x < mMoveRange.left)
        {
            pos.x = mMoveRange.left;
        }

        if (pos.x >= mMoveRange.right)
        {
            pos.x = mMoveRange.right;
        }

        return pos;
    }

    /// <summary>
    /// On first use, when the animation has no clip, it loads the mouse-effect clip and plays it.
    /// On later clicks it recalculates and restarts the existing clip at the new point. Hiding just
    /// deactivates the object.
    /// </summary>
    protected void ShowCursorEffect(bool bShow, Point pt)
    {
        if (bShow)
        {
            Vector3 pos = Vector3.zero;
            pos.x = pt.x;
            pos.y = pt.y;
            MouseEffect.gameObject.SetActive(true);
            MouseEffect.gameObject.transform.localPosition = pos;
            CityObject cc = MouseEffect.gameObject.GetComponent<CityObject>();
            if (cc != null)
            {
                cc.UpdateDepth();
            }

            SpriteAnimation anim = MouseEffect.gameObject.GetComponent<SpriteAnimation>();
            if (anim != null && anim.clip == null)
            {
                Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_ARENA_INFO, SceneControl.GetInfo());

                SpriteAnimationClip clip1 = (Singleton<Client>.Instance.BundleManager.LoadBundleResource("Assets/Resources/Effects/UI/mouse_effect.asset", string.Empty, true, typeof(UnityEngine.Object)) as SpriteAnimationClip);
                if (clip1 != null)
                {
                    anim.AddClip(clip1);
                    anim.clip = clip1;
                    anim.Play();
                }
            }
            else
            {
                anim.CalculateData();
                anim.Stop();
                anim.Play();
            }
        }
        else
        {
            MouseEffect.gameObject.SetActive(false);
        }
    }

	/// <summary>
	/// Input is ignored while a new-function intro is open or the client is reconnecting. Step
	/// order matters: selection on mouse-down, walking on mouse-up, the arrival check, then a free
	/// walk for clicks that selected nothing.
	/// </summary>
	void LateUpdate()
	{
        if (Singleton<Client>.Instance.isOpenNewFunction)
        {
            return;
        }

        if (Singleton<Client>.Instance.CurrentState == EClientState.E_CS_Reconect)
        {
            return;
        }

        if (m_NpcBtnList != null && m_TriggerBtnList != null)
        {
            // A press that lands on an NGUI object (UICamera.TouchPressObject) is not treated as a
            // click on the town.
            if (Input.GetMouseButtonDown(0) && !UICamera.TouchPressObject)
            {
                m_OldPostion = Input.mousePosition;
                // 首先处理Npc，如果npc没有被选中，那么选中Trigger
                // Direct方式不掉用MoveTo所以不会重置m_ChoosedObject
                // 大部分点击导致的MoveTo只是发生于onClick中，所以此处对鼠标按下会重置ChoosedObject
                if (!m_bDirect)
                {
                    // Outside guided mode each new press drops the old selection and its pending
                    // arrival, and any route target in DesNpcID is cleared.
                    m_ChoosedObject = null;
                    ov = false;
                }
                Client.DesNpcID = -1;
                SetChoosed(m_OldPostion);
                ShowCursorEffect(false, null);
            }

            // Releasing over a selection starts the walk to it and restores the target's normal
            // blend mode.
            if (Input.GetMouseButtonUp(0))
            {
                if (m_ChoosedObject != null && !UICamera.TouchPressObject)
                {
                    MoveTo(m_ChoosedObject);
                }

                if (m_ChoosedObject != null)
                {
                    SelectEffect(0);
                }
            }
        } 
		
		// 到达50像素间
		if( m_ChoosedObject != null )
		{
			if( m_ChoosedObject.Target != null )
			{
				if( m_Player != null )
				{
                    // Arrival means the x position and either the y position 50 units under the
                    // target or the range's bottom match, tested with Mathf.Approximately, and
                    // only while a walk order (ov) is pending.
                    bool yState = (Mathf.Approximately(m_Player.GObject.transform.localPosition.y, m_ChoosedObject.Target.transform.localPosition.y - NPCTOPLAYERDIS));
                    if(!yState)
                    {
                        yState = (Mathf.Approximately(m_Player.GObject.transform.localPosition.y, mMoveRange.bottom));
                    }

					bool xState = (Mathf.Approximately(m_Player.GObject.transform.localPosition.x, m_ChoosedObject.Target.transform.localPosition.x));
					if (yState && xState && ov)
					{
						Npc npc = m_ChoosedObject.Target.GetComponent<Npc>();
						if(npc != null && npc.ID == Client.DesNpcID)
						{
							Client.DesNpcID = -1;
						}

						// DontRequireReceiver lets targets without an OnClick handler be reached
						// without Unity logging an error.
						m_ChoosedObject.Target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
						m_ChoosedObject = null;
                        ov = false;
                        
                        if(ReachNPC != null)
                        {
                            ReachNPC();
                        }
					}
				}
			}
		}
		
        if (Input.GetMouseButtonDown(0) && !UICamera.TouchPressObject)
        {
			// Both branches return, so a press that selected something skips the free walk and
			// also the remaining steps of LateUpdate for this frame.
			if (m_ChoosedObject != null && m_bDirect)
			{
				return;
			}
			else if (m_ChoosedObject != null)
			{
				return;
			}
		
            Point destPos = new Point();
            // Converts the mouse position to world space through the 2D camera and clamps it
            // before showing the marker and moving there.
            destPos.x = mCamera2D.ScreenToWorldPoint(Input.mousePosition).x;
            destPos.y = mCamera2D.ScreenToWorldPoint(Input.mousePosition).y;
            if (m_Player != null)
            {
                destPos = GetValidPoint(destPos);
                ShowCursorEffect(true, destPos);
                m_Player.CMove.BeginCityMove(destPos);
            }
        }
		
		// 停止移动时隐藏特效
        if (m_Player != null && m_Player.CAction != null)
        {
            // The marker hides once the player's action control has no stop point left, meaning
            // the walk has finished.
            if (m_Player.CAction.StopPoint == null && MouseEffect.active)
            {
                ShowCursorEffect(false, null);
            }
        }

		// UI更新以后弹出玩家信息
		if (m_bInitPlayer && LeftBottom.active && m_assetDownLoadOver)
        {
            InitNetPlayer();
            m_bInitPlayer = false;
        }
		
		// 第一次进入城镇，且遭袭中
		if( Client.ActivityMgr.AttackCity.BDoing && !Client.ActivityMgr.AttackCity.m_bInitActivityNpc && LeftBottom.active )
		{
			Activity tempAct = Client.ActivityMgr.GetActivity(302);
			if(tempAct != null && Client.ClientRole.level >= tempAct.Lv)
			{
				InitMonster();
				Client.ActivityMgr.AttackCity.m_bInitActivityNpc = true;
			}
		}
	}

	void OnDoCityEnter()
	{
		if (m_Player != null)
		{
			m_Player.GObject.transform.position = Client.ClientPos;
			m_Player.CMove.ActionControl.UpdateDepth();
			m_Player.UpdateCamera();
		}
	}

    /// <summary>
    /// When the UI has not loaded yet, spawning is deferred to LateUpdate through m_bInitPlayer
    /// instead of running here.
    /// </summary>
    void OnDoCityEnterNotify()
    {
        if (LeftBottom == null)
        {
            return;
        }

        if (!LeftBottom.active)
        {
            // 表示UI还没有加载
            m_bInitPlayer = true;
        }
        else
        {
            InitNetPlayer();
        }
    }

    // equipId: EQUIP表中equip_id 
    private void OnCityEquipCallback(object userData)
    {
		if (this == null||this.gameObject==null)
		{
			return;
		}
        KeyValuePair<long, List<int>> pair = (KeyValuePair<long, List<int>>)userData;

        long role_id = pair.Key;
        int body_id = pair.Value[0];
        int eqip_id = pair.Value[1];
        ModelGameObject mgo = GetGameObject(role_id);
        if (mgo != null)
        {
            int protID = -1;
            int equipGroupId = -1;
            if (role_id == Client.ClientRole.role_id)
            {
                protID = m_iProSessionId;
                equipGroupId = Client.ClientRole.equipGroupId;
            }
            else
            {
                PlayerAttr player = Client.GetPlayer(role_id);
                protID = Client.GetPlayerByProfession(player.occupation);
                equipGroupId = player.equipGroupId;
            }
            ModelPlayer model = GetPlayerModel(protID);
            if (model != null && mgo.CAction != null)
            {
                mgo.CAction.tree.SetDefaultEquip(model.Body, model.Weapon);
            }
            string sBody = null;
            string sWeapon = null;
            if (body_id == 0)
            {
                sBody = model.Body;
            }
            else
            {
                sBody = GetEquipName(body_id, 0);
            }
            if (eqip_id == 0)
            {
                sWeapon = model.Weapon;
            }
            else
            {
                sWeapon = GetEquipName(eqip_id, 1);
            }

            if (mgo.CAction!=null)
                mgo.CAction.tree.SetEquip(sBody, sWeapon);

            if (mgo.CAction != null)
                mgo.CAction.tree.ChangeEquip();

            if (mgo.CAction != null)
                mgo.CAction.SetEquipGroupId(equipGroupId);
        }
    }

    /// <summary>
    /// Fashion wearers only refresh their equip group, since the fashion decides their look. Other
    /// players download the profession's default parts and the new parts, leaving out empty paths,
    /// then OnCityEquipCallback applies them.
    /// </summary>
    void OnCityEquip(long role_id, int body_id, int eqip_id)
    {
        ModelGameObject mgo = GetGameObject(role_id);
        if(mgo != null)
        {
            List<string> assets = new List<string>();
            int iProsessionId = -1;
            int iFashionId = -1;
            int iequipGroupId = -1;
            if (role_id == Client.ClientRole.role_id)
            {
                iProsessionId = m_iProSessionId;
                iFashionId = Client.ClientRole.fashion_id;
                iequipGroupId = Client.ClientRole.equipGroupId;
            }
            else
            {
                PlayerAttr player = Client.GetPlayer(role_id);
                iProsessionId = Client.GetPlayerByProfession(player.occupation);
                iFashionId = player.fashion_id;
                iequipGroupId = player.equipGroupId;
            }
            if (iFashionId != -1)
            {
                mgo.CAction.SetEquipGroupId(iequipGroupId);
                return;
            }

            ModelPlayer model = GetPlayerModel(iProsessionId);
            string beforeBody = null;
            string beforeWeapon = null;
            if (model != null)
            {
                beforeBody = BundleManager.GetDownLoadAssetPath(model.Body);
                beforeWeapon = BundleManager.GetDownLoadAssetPath(model.Weapon);
            }
            string sBody = null;
            string sWeapon = null;
            if (body_id == 0)
            {
                sBody = model.Body;
            }
            else
            {
                sBody = GetEquipName(body_id, 0);
            }
            if (eqip_id == 0)
            {
                sWeapon = model.Weapon;
            }
            else
            {
                sWeapon = GetEquipName(eqip_id, 0);
            }

            sBody = BundleManager.GetDownLoadAssetPath(sBody);
            sWeapon = BundleManager.GetDownLoadAssetPath(sWeapon);

            if (beforeBody != string.Empty)
            {
                assets.Add(beforeBody);
            }
            if (beforeWeapon != string.Empty)
            {
                assets.Add(beforeWeapon);
            }
            if (sBody != string.Empty)
            {
                assets.Add(sBody);
            }
            if (sWeapon != string.Empty)
            {
                assets.Add(sWeapon);
            }

            List<int> equipIds = new List<int>();
            equipIds.Add(body_id);
            equipIds.Add(eqip_id);

            KeyValuePair<long, List<int>> pair = new KeyValuePair<long, System.Collections.Generic.List<int>>(role_id, equipIds);
            Singleton<Client>.Instance.BundleManager.DownLoadBundlesAndDependency(assets, OnCityEquipCallback, pair);
        }        
    }

    /// <summary>
    /// Updates the equip group on the spawned model of the role; unknown roles are ignored.
    /// </summary>
    private void RefreshCityPlayerEquipGroupId(long roleId, int equipGroupId)
    {
        ModelGameObject mgo = GetGameObject(roleId);
        if (mgo == null) { return; }

        mgo.CAction.SetEquipGroupId(equipGroupId);
    }

    /// <summary>
    /// Stores the new star fairy on the model and rebuilds the fairy follower from it.
    /// </summary>
    private void RefreshEquipStarFairyEve(long roleId, int startId)
    {
        ModelGameObject mgo = GetGameObject(roleId);
        if (mgo == null) { return; }

        mgo.ModelPlayer.CurStarFairy = startId;
        PlayerFollower.CreateFairy(mgo);
    }

    /// <summary>
    /// Fashion id -1 restores equipped parts, downloading them before RebuildAnimTree. Any other id
    /// downloads the fashion and rebuilds with null body and weapon.
    /// </summary>
    private void RefreshCityPlayerFashionId(long roleId, int fashionId)
    {
        ModelGameObject mgo = GetGameObject(roleId);
        if (mgo == null) { return; }

        mgo.ModelPlayer.CurFashionId = fashionId;
        if (fashionId == -1)
        {
            // 使用默认装备
            string sbody;
            string swepon;
            if (Client.ClientRole.role_id == roleId)
            {
                GetSelfRoleAppearance(out sbody, out swepon);
            }
            else
            {
                PlayerAttr playerAttr = Client.GetPlayer(roleId);
                GetNetRoleAppearance(playerAttr, out sbody, out swepon);
            }
            DownLoadPlayerAppearanceAssets   (sbody, swepon, delegate(object obj)
            {
                RebuildAnimTree(roleId, sbody, swepon);
            }, mgo);
        }
        else
        {
            // 使用fashion
            FashionData fashionData = new FashionData(fashionId);
            Equip.DownloadFashionAsset(fashionData, delegate(object data)
            {
				if ((this == null) || (this.gameObject==null))
				{
					return;
				}
                RebuildAnimTree(roleId, null, null);
            });
        }
    }

    /// <summary>
    /// Same rule as InitBaseAssest: equipped weapon and body models, both replaced by a valid
    /// fashion. Empty strings mean the slot is empty.
    /// </summary>
    public static void GetSelfRoleAppearance(out string sBody, out string sWeapon)
    {
        sWeapon = string.Empty;
        sBody = string.Empty;

        CItem item = Client.Inventory.GetEquipBag().LookItem(EquipSlot.WEAPON);
        if (item != null && item.Const != null)
        {
            sWeapon = item.Const.GetEquipModel();
        }
        
        CItem bodyItem = Client.Inventory.GetEquipBag().LookItem(EquipSlot.BODY);
        if (bodyItem != null && bodyItem.Const != null)
        {
            sBody = bodyItem.Const.GetEquipModel();
        }

        FashionData fashionData = new FashionData(Client.ClientRole);
        if (fashionData.IsValid)
        {
            sWeapon = fashionData.WeaponModel;
            sBody = fashionData.BodyModel;
        }
    }

    /// <summary>
    /// Resolves through GetEquipName, so it overwrites the shared one-entry body and weapon caches.
    /// </summary>
    public void GetNetRoleAppearance(PlayerAttr playerAttr, out string sBody, out string sWeapon)
    {
        sWeapon = string.Empty;
        sBody = string.Empty;
        sBody = GetEquipName(playerAttr.body, 0);
        sWeapon = GetEquipName(playerAttr.weapon, 1);
    }

    /// <summary>
    /// Clears the action control before loading a new tree from the model's current data.
    /// Afterwards it restores the stand pose and re-applies the equip group of the local role or of
    /// the net player.
    /// </summary>
    private void RebuildAnimTree(long roleId, string sbody, string swepon)
    {
        ModelGameObject mgo = GetGameObject(roleId);
        if (mgo == null) { return; }

        if (mgo.CAction == null) { return; }

        if (mgo.ModelPlayer == null)
        {
            return;
        }
        mgo.CAction.ClearAll();
        mgo.CAction.LoadTree(mgo.ModelPlayer, sbody, swepon, false, new string[] { "Run", "Stand", "Run2", "Stand2", "Run3", "Stand3" });
        if (mgo.CityPlayerControl != null)
        {
            mgo.CityPlayerControl.InitCityStand();
        }

        if (roleId == Client.ClientRole.role_id)
        {
            mgo.CAction.SetEquipGroupId(Client.ClientRole.equipGroupId);
        }
        else
        {
            PlayerAttr player = Client.GetPlayer(roleId);
            if (player != null)
            {
                mgo.CAction.SetEquipGroupId(player.equipGroupId);
            }
        }
    }

    /// <summary>
    /// Removes any existing soul and its label, then creates the new one only when the local role's
    /// level reaches game config 199, the soul's star count reaches game config 197, and ShowSoul
    /// is on.
    /// </summary>
    void OnEquipSoul(net_protocol.PlayerAttr player)
    {
        ModelGameObject mo = GetGameObject(player.role_id);
        if (mo != null)
        {
            if(mo.CPlayerSoul != null)
            {
                mo.DestroyPlayerSoul();
            }
            if(mo.CPlayerSoulName != null)
            {
                UnityEngine.Object.DestroyImmediate(mo.CPlayerSoulName.gameObject);
                mo.CPlayerSoulName = null;
            }
            if (Client.ClientRole.level >= CDataMgr.GetGameConfig(199))
            {
                CItem item = new CItem();
                item.Init(player.equipSoul, 0, 0, string.Empty, null);
                if (item != null && item.ConstGhost != null && item.ConstGhost.GetStarNum() >= CDataMgr.GetGameConfig(197) && ShowSoul)
                {
                    CreatePlayerSoul(player.equipSoul, mo, player.role_id);
                }
            }
        }
    }

    /// <summary>
    /// The stance is updated first with change set to true. A wing of the same level is kept.
    /// Otherwise the old wing is destroyed, and a new one is attached for a level above zero,
    /// copying the body's visibility.
    /// </summary>
    private void OnCityChangeWing(PlayerAttr data)
    {
        ModelGameObject mo = GetGameObject(data.role_id);

        if(mo != null)
        {            
            ChooseModelGobjectAction(mo, data.upgradedOccupation, data.wing, true);
            if(mo.CWing != null)                        
            {
                if(mo.CWing.CurWingLevel == data.wing)
                {
                    return;
                }
                mo.DestroyPlayerWing();
            }
            if (data.wing > 0)
            {
                mo.CWing = WingManager.AddWing(mo.GObject, data.occupation, data.wing, false);
                mo.CWing.Visible = mo.GObject.GetComponent<SpriteRenderer>().visible;
            }
        }
    }

    /// <summary>
    /// Default stance is stand1/run. By C# precedence the test is (challenge count 2 and ShowSoul)
    /// or an already-upgraded model; the upgraded flag is sticky, so that model stays on
    /// stand2/run2. A wing that qualifies for city flight overrides either with stand3/run3. With
    /// change set, the new idle or run action plays at once.
    /// </summary>
    private void ChooseModelGobjectAction(ModelGameObject mo, int upgradedOccupation,int wingLevel, bool change)
    {
        if (mo != null)
        {
            mo.CMove.ActionControl.CityDefaultAction = "stand1";
			mo.CMove.m_sRunAction = "run";

			int challengeCount = upgradedOccupation;
			challengeCount = Client.ChallengeMgr.GetChallengeCount(challengeCount);
			if (challengeCount == 2 && ShowSoul||mo.bUpgradeOccupation)
			{
                mo.bUpgradeOccupation = true;
                mo.CMove.ActionControl.CityDefaultAction = "stand2";
                mo.CMove.m_sRunAction = "run2";
			}

            //城镇飞行
            if(WDB_WingConfig.ShouldShowCityFly(wingLevel))
            {
                mo.CMove.ActionControl.CityDefaultAction = "stand3";
                mo.CMove.m_sRunAction = "run3";
            }

            if (change)
            {
                if (mo.CAction != null && mo.CAction.m_iCurrStatus == ActionControl.EAnimationState.PLAY_IDEL)
                {
					mo.CAction.PlayAction(mo.CMove.ActionControl.CityDefaultAction, null, null, 0f);
                }
                else if (mo.CAction != null)
                {
					mo.CAction.PlayAction(mo.CMove.m_sRunAction, null, null, 0f);
                }
            }

        }
    }

    /// <summary>
    /// Flag 0 respawns net players once the local assets are ready; flag 1 destroys them and clears
    /// the Client's player list.
    /// </summary>
    void OnDoCityHideNetPlayer(int iFlag)
    {
        if (iFlag == 0 && m_assetDownLoadOver)
        {
            InitNetPlayer();
        }
        else if (iFlag == 1)
        {
            DestroyNetPlayer();
        }
    }

    void OnDisconnect()
    {
        DestroyAllPlayer();
    }

    /// <summary>
    /// Breaks right after Remove, since continuing a foreach over a list that was just changed
    /// would throw.
    /// </summary>
    void RemovePlayer(long role_id)
    {
        foreach (PlayerAttr p in Client.NetCityPlayerList)
        {
            if (p.role_id == role_id)
            {
                Client.NetCityPlayerList.Remove(p);
                break;
            }
        }
    }

    /// <summary>
    /// Returns true only when a spawned net player was destroyed; the entry is removed from both
    /// the dictionary and the Client's list first.
    /// </summary>
    bool DestroyPlayer(long role_id)
    {
        bool bDestory = false;

        ModelGameObject mgo = GetPlayer(role_id);
        if (mgo != null)
        {
            m_NetPlayers.Remove(role_id);
            RemovePlayer(role_id);
            mgo.DestroyAll();
            bDestory = true;
        }
        return bDestory;
    }

    /// <summary>
    /// Destroys the local player, net players, NPCs, triggers and monsters, then empties every
    /// collection and button list. The Client's city player list is cleared too, so InitNetPlayer
    /// has nothing left to spawn until new entries arrive.
    /// </summary>
    public void DestroyAllPlayer()
    {
        if (m_Player != null)
        {
            m_Player.DestroyAll();
            m_Player = null;
        }

        Dictionary<long, ModelGameObject>.ValueCollection ids = m_NetPlayers.Values;
        foreach (ModelGameObject mo in ids)
        {
            mo.DestroyAll();
        }
        Client.NetCityPlayerList.Clear();
        m_NetPlayers.Clear();

        Dictionary<long, ModelGameObject>.ValueCollection npc = m_Npcs.Values;
        foreach (ModelGameObject mo in npc)
        {
            mo.DestroyAll();
        }
        m_Npcs.Clear();


        Dictionary<long, ModelGameObject>.ValueCollection trigger = m_Triggers.Values;
        foreach (ModelGameObject mo in trigger)
        {
            mo.DestroyAll();
        }

        for (int i = 0; i < m_Monster.Count; i++)
        {
            ModelGameObject mo = m_Monster[i] as ModelGameObject;
            if (mo != null)
            {
                mo.DestroyAll();
                mo = null;
            }
        }
        m_Monster.Clear();

        m_Triggers.Clear();
        m_NpcBtnList.Clear();
        m_TriggerBtnList.Clear();
        mPvsShowHeroDic.Clear();
    }

    /// <summary>
    /// Unlike DestroyAllPlayer, this leaves the local player, NPCs, triggers and monsters in place.
    /// </summary>
    public void DestroyNetPlayer()
    {
        Dictionary<long, ModelGameObject>.ValueCollection ids = m_NetPlayers.Values;
        foreach (ModelGameObject mo in ids)
        {
            mo.DestroyAll();
        }
        m_NetPlayers.Clear();

        Client.NetCityPlayerList.Clear();
    }

    /// <summary>
    /// A player whose coroutine has not spawned it yet is still dropped from the Client's list, so
    /// a later InitNetPlayer does not bring it back.
    /// </summary>
    void OnDoCityQuit(long role_id)
    {
        if (!DestroyPlayer(role_id))
        {
            RemovePlayer(role_id);
        }
    }

    /// <summary>
    /// Updates the stored prestige on the player's movement data, and on ClientRole as well when
    /// the role is the local player.
    /// </summary>
    private void UpdatePlayerPrestige(long roleId, int prestige)
    {
        ModelGameObject player = GetGameObject(roleId);
        if (player != null)
        {
            if (roleId == Client.ClientRole.role_id)
            {
                Client.ClientRole.prestige = prestige;
            }
            player.CMove.Data.Prestige = prestige;
        }
    }

    private void UpdatePlayerLevel(long roleId, int lv)
    {
		ModelGameObject player = GetGameObject(roleId);
        if (player != null)
        {
            player.CMove.Data.Level = lv;
        }
    }

    /// <summary>
    /// Counts open UIs and hides players on the first one; SetAllPalyerVisible skips repeat calls.
    /// </summary>
    public void OpenOneUI()
    {
        mNumberofOpenUI++;
        SetAllPalyerVisible(false);
    }

    /// <summary>
    /// Shows players only when the count drops to zero. Opening two and closing one keeps them
    /// hidden, and an extra close is clamped back to 0.
    /// </summary>
    public void CloseOneUI()
    {
        mNumberofOpenUI--;
        if (mNumberofOpenUI <= 0)
        {
            SetAllPalyerVisible(true);
            mNumberofOpenUI = 0;
        }
    }

    /// <summary>
    /// The Unity object checks are false for missing or destroyed objects, so parts that do not
    /// exist are skipped. Each part's renderer visibility and animation component are switched
    /// together.
    /// </summary>
    public void setPlayersVisble(ModelGameObject player, bool ifvisible)
    {
        if (player.GObject)
        {
            player.GObject.GetComponent<SpriteRenderer>().visible = ifvisible;
            player.GObject.GetComponent<SpriteAnimation>().enabled = ifvisible;
        }

        if(player.GObjectAttackEff)
        {
            player.GObjectAttackEff.GetComponent<SpriteRenderer>().visible = ifvisible;
            player.GObjectAttackEff.GetComponent<SpriteAnimation>().enabled = ifvisible;
        }

        if (player.CPlayerSoul != null)
        {
            player.CPlayerSoul.GetComponent<SpriteRenderer>().visible = ifvisible;
            player.CPlayerSoul.GetComponent<SpriteAnimation>().enabled = ifvisible;
        }
        if (player.CPlayerSoulName != null)
        {
            player.CPlayerSoulName.UIName.enabled = ifvisible;
        }
        if (player.RankVip != null)
        {
            player.RankVip.Visible = ifvisible;
        }
        if (player.CWing != null) 
        {
            player.CWing.GetComponent<SpriteRenderer>().visible = ifvisible;
            player.CWing.GetComponent<SpriteAnimation>().enabled = ifvisible;
        }

    }

    /// <summary>
    /// Affects net players and monsters only; the local player is left visible. A repeated call
    /// with the current value returns immediately.
    /// </summary>
    public void SetAllPalyerVisible(bool ifvis)
    {
        // 18281 one more open window or close window, it will set all player visible false ,if it is false aready, so it doesn't need following
        // Because it has into method which has caused by open UI. so it return directly
        if (mPlayersShowing == ifvis)
        {
            return;
        }
        Dictionary<long, ModelGameObject>.ValueCollection ids = m_NetPlayers.Values;
        foreach (ModelGameObject mo in ids)
        {
            setPlayersVisble(mo, ifvis);
        }

        if (m_Monster != null)
        {
            foreach (ModelGameObject mo in m_Monster)
            {
                if (mo == null || mo.GObject == null)
                {
                    continue;
                }
                mo.GObject.GetComponent<SpriteRenderer>().visible = ifvis;
                mo.GObject.GetComponent<SpriteAnimation>().enabled = ifvis;
                if (mo.CNpcName != null)
                {
                    mo.CNpcName.UIName.enabled = ifvis;
                }
            }
        }

        mPlayersShowing = ifvis;
    }

	/// <summary>
	/// Ignores roles that are not spawned and local roles below the level of activity 302. Players
	/// in the ACTIVITY_NPC state get the attack effect, and every other state removes it.
	/// </summary>
	private void OnActivityChangeState(PlayerAttr attr)
	{
        if (!m_NetPlayers.ContainsKey(attr.role_id))
			return;

        if (Client.ClientRole.level < Client.ActivityMgr.GetActivity(302).Lv)
		{
            return;
		}

		ModelGameObject mo = m_NetPlayers[attr.role_id];		
		if(mo != null)
		{
			if(attr.state == (int)ePlayerState.ACTIVITY_NPC)
			{
				mo.PlayAttackEffect(true);
			}
			else
            {
                mo.PlayAttackEffect(false);
            }
		}
	}
	
	private void OnActivityStart(int activityid)
	{
	}
	
	/// <summary>
	/// For activity 302, each monster's button is removed from the NPC list before the monster is
	/// destroyed, then the monster list is emptied.
	/// </summary>
	private void OnActivityEnd(int activityid)
	{
		if(activityid == 302)
		{
			for(int i = 0; i<m_Monster.Count; i++)
			{
				ModelGameObject mo = m_Monster[i] as ModelGameObject;

				for (int j = 0; j < m_NpcBtnList.Count; j++)
				{
					GameHallBtn btn = (m_NpcBtnList[j] as GameHallBtn);
					if(btn != null && btn.Target == mo.GObject)
					{
						m_NpcBtnList.Remove(btn);
					}
				}

				if(mo != null)
				{
					mo.DestroyAll();
				}
			}
			
			m_Monster.Clear();
		}
	}
	
	/// <summary>
	/// Runs only when an award exists, its message has arrived, and its UI is not already shown.
	/// Only item awards contribute, and the last item's param2 is the one shown. ClearAward
	/// afterwards keeps the box from repeating.
	/// </summary>
	private void OnGangBattleAward()
	{
        if(Client.GangMgr.GangBattleAward == null)
        {
            return;
        }
        if (Client.GangMgr.RecieveAwardMsg && !Client.GangMgr.ShowAwardUI)
        {
            string strRest = CDataMgr.GetText(EClientText.E_CT_10207);
            string copy = string.Empty;
            int itemId = 0;
            if (Client.GangMgr.GangBattleAward.awardType == (int)GangWarRewardType.INTERR_PROP)
            {
                copy = CDataMgr.GetText(EClientText.E_CT_10205);
            }
            if (Client.GangMgr.GangBattleAward.awardType == (int)GangWarRewardType.FIRST_OCC_PROP)
            {
                copy = CDataMgr.GetText(EClientText.E_CT_10206);
            }
            foreach (PBAward data in Client.GangMgr.GangBattleAward.award)
            {
                switch ((AwardType)data.type)
                {
                case AwardType.AT_Money:
                    break;
                case AwardType.AT_EXP:
                    break;
                case AwardType.AT_Item:
                    itemId = data.param2;
                    break;
                case AwardType.AT_Honour:
                    break;
                default:
                    break;
                }
            }
            strRest = string.Format(strRest, copy, itemId);
            string btnText = CDataMgr.GetText(EClientText.E_CT_10208);
            GameObject ui = GameObject.Find("GameHallUI");
            if (ui != null)
            {
                AutoMessageBox am = new AutoMessageBox();
                am.Show(strRest, btnText, ui, ui);
            }
            Client.GangMgr.ClearAward();
        }
    }

	/// <summary>
	/// Switches a spawned player to the second stance when its upgraded occupation has a challenge
	/// count of 2, and replays idle or run depending on the current state.
	/// </summary>
	private void OnUpdateOccupation(PlayerAttr player)
	{
		int challengeCount = Client.ChallengeMgr.GetChallengeCount(player.upgradedOccupation);

		if (challengeCount == 2)
		{
			ModelGameObject mo = GetGameObject(player.role_id);            
			if (mo != null)
			{
                mo.CMove.ActionControl.CityDefaultAction = "stand2";
                mo.CMove.m_sRunAction = "run2";

				if (mo.CAction != null && mo.CAction.m_iCurrStatus == ActionControl.EAnimationState.PLAY_IDEL)
				{
					mo.CAction.PlayAction(mo.CMove.ActionControl.CityDefaultAction, null, null, 0f);
				}
				else if (mo.CAction != null)
				{
					mo.CAction.PlayAction(mo.CMove.m_sRunAction, null, null, 0f);
				}
			}
		}
	}
	
	/// <summary>
	/// The type picks a game config row whose Param names the Activity row that holds the level
	/// limit. The type is saved in curType so OnConfirmJoin knows which mode to load.
	/// </summary>
	private void OnShowGangGvGStart(PvPGangOrSevenType type)
	{
		int activityid = (type == PvPGangOrSevenType.GangGvG) ? 267 : 269;

		int paramValue = CDataMgr.GameConfig.GetData<int>(activityid, WDB_GameConfig.Param);
		int levelLimit = CDataMgr.Activity.GetData<int>(paramValue, CActivityTableField.Lv);
		if (Client.ClientRole.level >= levelLimit)
		{
            int id = (type == PvPGangOrSevenType.GangGvG) ? 47347 : 47348;
            curType = type;
            MessageBox.JustShow(CDataMgr.GetText(id),new MessageBox.OnOK(OnConfirmJoin), null);
		}
	}
	
	/// <summary>
	/// Sets the PvP mode on the Client and starts the async load of the matching level; other types
	/// do nothing.
	/// </summary>
	void OnConfirmJoin()
	{
		if(curType == PvPGangOrSevenType.GangGvG)
		{
			Singleton<Client>.Instance.openPvpType = ENUM_OPENPVP_TYPE.ENUM_OPENPVP_GANGGVG_PK;
            Singleton<Client>.Instance.AsyncLoadLevel("GangGvG", EClientState.E_CS_GangGvG);
		}
		else if(curType == PvPGangOrSevenType.SevenPK)
		{
			Singleton<Client>.Instance.openPvpType = ENUM_OPENPVP_TYPE.ENUM_OPENPVP_SEVEN_PK;
			Singleton<Client>.Instance.AsyncLoadLevel("PVPsenven", EClientState.E_CS_SevenPK);
		}
	}
	
    /// <summary>
    /// Runs on map 1 only. One controller is created per statue area and reused on later updates.
    /// Each update places, scales and relabels it from the PvsModel and PVPart rows, then downloads
    /// the statue clip; PvstrideHeroResDone plays it.
    /// </summary>
    void OnShowPvstrideHeros()
    {
        if (Client.CityStatus == null || Client.CurrentMapID != 1)
        {
            return;
        }
        foreach (PBStatue data in Client.CityStatus)
        {
            PvsShowHeroController controller = null;
            if (!mPvsShowHeroDic.TryGetValue(data.area, out controller))
            {
                GameObject prefab = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefab/Player/PvstrideShowHero")) as GameObject;
                if (prefab != null)
                {
                    controller = prefab.GetComponent<PvsShowHeroController>();
                }
                Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_ARENA_INFO, CClientHandleMessage.GetResInfo());
                mPvsShowHeroDic.Add(data.area, controller);
            }
            if (controller != null)
            {
                string path = CDataMgr.Players.GetData<string>(Client.GetPlayerByProfession(data.occupation), PlayerTableFiled.Statue);
                path = BundleManager.GetDownLoadAssetPath(path);
                int posx = CDataMgr.PvsModel.GetData<int>(data.area, WDB_PvsModel.Xsitz);
                int posy = CDataMgr.PvsModel.GetData<int>(data.area, WDB_PvsModel.Ysitz);
                controller.transform.position = new Vector3(posx, posy,0);
                float scale = CDataMgr.PvsModel.GetData<float>(data.area, WDB_PvsModel.Scale);
                controller.AnimComp.spriteRenderer.scaleFactor = scale;
                int highDis = CDataMgr.PvsModel.GetData<int>(data.area, WDB_PvsModel.High);
                controller.UIHeadContainer.transform.localPosition = new Vector3(0, highDis,0);
                controller.NameLabel.text = data.role_name;
                controller.RankLabel.text = string.Format(CDataMgr.GetText(EClientText.E_CT_3241), CDataMgr.PVPart.GetData<string>(data.area, 1));
                controller.ServerAreaLabel.text = data.gateway_name;
                Singleton<Client>.Instance.BundleManager.DownLoadBundlesAndDependency(path, PvstrideHeroResDone, data);
            }
        }
    }

    /// <summary>
    /// Resolves the same statue path again from the statue data, and plays the clip only if the
    /// asset loaded and the area still has a controller.
    /// </summary>
    void PvstrideHeroResDone(object obj)
    {
		if (this == null||this.gameObject==null)
		{
			return;
		}
        PBStatue data = (obj as PBStatue);
        string path = CDataMgr.Players.GetData<string>(Client.GetPlayerByProfession(data.occupation), PlayerTableFiled.Statue);
        path = BundleManager.GetDownLoadAssetPath(path);
        SpriteAnimationClip clip1 = (Singleton<Client>.Instance.BundleManager.GetAsset(path) as SpriteAnimationClip);
        PvsShowHeroController controller = null;
        if (clip1 != null && mPvsShowHeroDic.TryGetValue(data.area, out controller) && controller != null)
        {
            controller.PlayAnim(clip1);
        }
    }

    /// <summary>
    /// Opens the UI that matches the saved lose-operation type and then resets the type, so the
    /// request is handled once.
    /// </summary>
    void LoseOperateHandler()
    {
        ELoseOperateType type = Singleton<Client>.Instance.LoseOperateType;
        if (type == ELoseOperateType.TO_ENHANCE_GS)
        {
            Client.DoOpenUI(null, "CombatImproveHint");
        }
        else if(type == ELoseOperateType.TO_MARKET)
        {
            Client.DoOpenUI(null, "LimitMarketUI");
        }
        Singleton<Client>.Instance.LoseOperateType = ELoseOperateType.NONE;
    }
}
