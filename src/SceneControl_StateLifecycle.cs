/*
 * Sets up a battle scene, runs it each frame and holds the state the scene code shares. Awake
 * publishes the instance in mSelf. Start reads the scene row of Client.CurrentScene, builds the
 * move range, UI and operator components, then branches on the scene kind to place players and
 * monsters before asking the server for the role's attributes. Update then advances the clock,
 * monster brushing, castle waves, combo, the wait to move to the next order and the result check.
 * Every spawn path writes into mAllModelGoDic by session id, so GetModelGo and GetGroupCount see
 * actors however they came in. The private enums and static classes give shared protocol numbers
 * the names the scene code uses, and several of them alias the same value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using EasyMotion2D;
using net_protocol;
using UnityEngine;

public partial class SceneControl : MonoBehaviour
{
    #region 场景类型

    /// <summary>
    /// Public scene-kind numbers for other classes. SceneType_PVEMOREARENA holds an EPveMoreType
    /// number, not an ESceneType one, so it matches PveMoreType values rather than SceneType.
    /// </summary>
    public const int SceneType_PVE = ESceneType.E_PVE_ONE;
    public const int SceneType_PVEMORE = ESceneType.E_PVE_MORE;
    public const int SceneType_PVP = ESceneType.E_PVP;
    public const int SceneType_PVEMOREARENA = EPveMoreType.E_PVE_BALANCE_TOWER;

    /// <summary>
    /// The win and lose tracks are kept as full asset paths.
    /// </summary>
    public static readonly string BattleWinAudioPath = "Assets/Resources/Music/Summary/win.mp3";
    public static readonly string BattleFailedAudioPath = "Assets/Resources/Music/Summary/lose.mp3";

    // Scene kinds (the ESceneType numbers) as the exit and summary code name them.
    private enum Scene
    {
        Single = ESceneType.E_PVE_ONE,
        More = ESceneType.E_PVE_MORE,
        Pvp = ESceneType.E_PVP,
        /// <summary>
        /// Start sends this kind to InitPVPAsync.
        /// </summary>
        Arena = ESceneType.E_PVPAsync,
    }

    /// <summary>
    /// These hold the same ESceneType numbers as Scene, so a value cast from either enum compares
    /// equal to SceneType.
    /// </summary>
    private enum FightType
    {
        PVE = ESceneType.E_PVE_ONE,
        PVE_More = ESceneType.E_PVE_MORE,
        PVP = ESceneType.E_PVP,
        PVP_MercenaryTrial = ESceneType.E_PVPAsync,
    }

    private enum ENUM_Scene
    {
        Arena = ESceneType.E_PVPAsync,
    }

    // Single-player kinds (the EPveOneType numbers of PveOne_Type).
    private enum EPVEONE
    {
        LegendClash = EPveOneType.E_PVE_ONE_GODPOWER,
        AwakenWing = EPveOneType.E_PVE_ONE_WING,
        SceneThrough = EPveOneType.E_PVE_ONE_SceneThrough,
        Soul = EPveOneType.E_PVE_ONE_Soul,
        ActivityBoss = EPveOneType.E_PVE_ONE_ACTIVITY_BOSS,
        ConstellationCopy = EPveOneType.E_PVE_ONE_ZODIAC,
        SingleRaid = EPveOneType.E_PVE_ONE_FAME,
        ControlGhost = EPveOneType.E_PVE_ACHIEVE,
    }

    /// <summary>
    /// Start checks SceneThrough from this enum to run the blood check. InitPVEOne picks the show,
    /// activity boss and soul set-ups from it.
    /// </summary>
    private enum PveOneType
    {
        GodWeapon = EPveOneType.E_PVE_ONE_GODPOWER,
        SceneThrough = EPveOneType.E_PVE_ONE_SceneThrough,
        Soul = EPveOneType.E_PVE_ONE_Soul,
        ActivityBoss = EPveOneType.E_PVE_ONE_ACTIVITY_BOSS,
        Constellation = EPveOneType.E_PVE_ONE_ZODIAC,
        Achievement = EPveOneType.E_PVE_ACHIEVE,
    }

    /// <summary>
    /// Challenge_Boss exists only in this enum, so InitPVEOne compares PveOne_Type against
    /// SP_SceneType for the boss challenge.
    /// </summary>
    private enum SP_SceneType
    {
        GodWeapon = EPveOneType.E_PVE_ONE_GODPOWER,
        Gem = EPveOneType.E_PVE_ONE_WING,
        Guide = EPveOneType.E_PVE_ONE_SceneThrough,
        Soul_Challenge = EPveOneType.E_PVE_ONE_Soul,
        WorldBoss = EPveOneType.E_PVE_ONE_ACTIVITY_BOSS,
        Star = EPveOneType.E_PVE_ONE_ZODIAC,
        Achieve = EPveOneType.E_PVE_ACHIEVE,
        Challenge_Boss = EPveOneType.E_PVE_CHALLENGE,
    }

    private enum PveOne_BossSceneType
    {
        PVE08_Dangeon = EPveOneType.E_PVE_ONE_Soul,
        PVE13_Feixian = EPveOneType.E_PVE_ONE_ACTIVITY_BOSS,
    }

    // Co-op kinds (the EPveMoreType numbers of PveMoreType). The castle defence (PveCastleMgr) is
    // the WarcraftFight whose summary Win opens with the castle's numbers.
    private enum EPVEMore
    {
        PushTower = EPveMoreType.E_PVE_MORE_PUSH_TOWER,
        FieldBoss = EPveMoreType.E_PVE_MORE_FIELD_BOSS,
        Castle = 15,
        WarcraftFight = EPveMoreType.E_PVE_MORE_CASTLE,
    }

    /// <summary>
    /// PVECastle selects the castle path in Start, InitSceneUI and Update, always together with
    /// SceneType equal to Scene.More.
    /// </summary>
    private enum MorenPveType
    {
        Tmpbattle = EPveMoreType.E_PVE_MORE_DEFAULT,
        PushTower = EPveMoreType.E_PVE_MORE_PUSH_TOWER,
        FieldBoss = EPveMoreType.E_PVE_MORE_FIELD_BOSS,
        PVECastle = EPveMoreType.E_PVE_MORE_CASTLE,
        MengJingTiaoZhan = EPveMoreType.E_PVE_BALANCE_TOWER,
    }

    // Battle kinds (the EPvpType numbers of PvpType).
    private enum PvPType
    {
        JingJi = EPvpType.E_PVP_HONOR,
        GangGvG = EPvpType.E_PVP_GANG_GVGPK,
        ConvoyGvG = EPvpType.E_PVP_CONVOY,
        SoulCollect = EPvpType.E_PVP_GHOST,
    }

    private enum EPVP
    {
        LadderArena = EPvpType.E_PVP_LADDER,
    }

    // The scene config's play type (its "type" member, an EPlayType): what wins the stage.
    private enum ENUM_ScenePlayType
    {
        ENUM_ScenePlayType_Time = EPlayType.E_TIME,
        ENUM_ScenePlayType_Kill = EPlayType.E_MONSTER_COUNT,
        ENUM_ScenePlayType_Defend = EPlayType.E_SCENE_COUNT,
        ENUM_ScenePlayType_Hero = EPlayType.E_SCENE_TIMELIVE,
    }

    /// <summary>
    /// Gives the SceneResultState numbers win and lose names, so they compare directly with
    /// ResultState.
    /// </summary>
    private enum BattleResult
    {
        BATTLELOSE = SceneResultState.Failed,
        BATTLEWIN = SceneResultState.Win,
    }

    /// <summary>
    /// Normal is -1, the same as the starting value of SceneStatue.
    /// </summary>
    private enum SceneStatu
    {
        Normal = -1,
        Battle = 1,
    }

    private enum SceneState
    {
        E_SS_Successed = SceneResultState.Win,
    }

    // Scene groups (the SceneGroupType numbers) and actor kinds as the scene code names them.
    private enum EntityType
    {
        ENTITY_TYPE_MONSTER = SceneGroupType.EnemyGroup,
        ENTITY_TYPE_PLAYER = SceneGroupType.FriendGroup,
    }

    private enum EntityGroupName
    {
        GROUP_ENEMY = SceneGroupType.EnemyGroup,
    }

    private enum EPlayerGroup
    {
        Enemy = SceneGroupType.EnemyGroup,
        Client = SceneGroupType.FriendGroup,
    }

    private enum EVisualGroup
    {
        E_VG_MONSTER = SceneGroupType.EnemyGroup,
        E_VG_HERO = SceneGroupType.FriendGroup,
    }

    private enum CampType
    {
        GROUP_ENEMY = SceneGroupType.EnemyGroup,
        GROUP_SELF = SceneGroupType.FriendGroup,
        GROUP_ENEMY_MAX = SceneGroupType.HurtfulNeutralityGroup,
    }

    private enum SelfBattleCheck
    {
        Monster_Tower = SceneGroupType.EnemyGroup,
        Hero_Tower = SceneGroupType.FriendGroup,
    }

    /// <summary>
    /// The same group numbers as int constants, for places that need an int rather than an enum.
    /// </summary>
    private static class Groups
    {
        public const int GRoup_Monster = SceneGroupType.EnemyGroup;
        public const int GRoup_Role = SceneGroupType.FriendGroup;
    }

    /// <summary>
    /// The direction constants are x signs: -1 is left and +1 is right, the same as Dir and
    /// CharacterDirection.
    /// </summary>
    private static class SceneConstant
    {
        public const int Group_Enemy = SceneGroupType.EnemyGroup;
        public const int DirType2Left = -1;
        public const int DirType1Right = 1;
    }

    private static class SceneConfig
    {
        public const int MONSTER_BATTLE_GROUP = SceneGroupType.FriendGroup;
    }

    private enum CharacterType
    {
        Boss = SceneActorType.Boss,
    }

    private enum EBufferTypes
    {
        E_Clone_Man = 21000,
    }

    private enum Dir
    {
        Left = -1,
        Right = 1,
    }

    private enum CharacterDirection
    {
        CHARACTER_POSITION_LEFT = -1,
        CHARACTER_POSITION_RIGHT = 1,
    }

    private enum ActionState
    {
        Stand = ActionControl.STATE_STAND,
    }

    private enum EntityStatus
    {
        EnumEntityStatus_Ent_Die = ActionControl.STATE_DEAD,
    }

    private enum EMoveState
    {
        Die = ActionControl.STATE_DEAD,
    }

    // The GameConfig rows that hold the two sides' born points.
    private enum PVPCamID
    {
        UserLeft = 142,
        UserRight = 143,
    }

    // When a scene config cross comes in (its enter_scene member).
    private enum ECrossInitType
    {
        SPstart = ECrossEnterType.E_LOCATION,
        POSTstart = ECrossEnterType.E_MOVE,
        CPend = ECrossEnterType.E_BEFORE,
        LAST = ECrossEnterType.E_END,
    }

    // When a cross closes again.
    private enum ECloseCrossType
    {
        BeforeDialog = ESceneDialogType.E_BEGIN_SCENE,
        BeforeDialogEnd = ESceneDialogType.E_END_SCENE,
        Server = 3,
    }

    private enum ECrossTypes
    {
        OPEND = ECrossType.E_CHUANSONG,
    }

    // Effect ids of the effects that are made before the fight.
    private enum EffectIndex
    {
        Trigram_Earth = 9001,
        Trigram_Fire = 9002,
        Trigram_Wind = 9003,
        Trigram_Water = 9004,
        Wanxian_ShengJi = 9011,
        Huntian_ShengJi = 9012,
        Wuhun_ShengJi = 9013,
        Wuxing_ShengJi = 9014,
    }

    #endregion

    /// <summary>
    /// Set in Awake, so it refers to the most recently awoken SceneControl.
    /// </summary>
    public static SceneControl mSelf;

    #region 场景对象

    public Camera2D SceneCamera2D;
    public Camera SceneUICamera;
    public Camera SceneMainCamera;
    public Transform RootTrans;
    public GameObject CenterObj;
    public GameObject LeftBottom;
    public GameObject MainUI;
    public GameObject UIOpenControls;
    public GameObject UIExitButton;
    public GameObject UICreteRoleNameGo;
    public GameObject BattleMapUI;
    public UILabel SceneThroughLevelLabel;
    public UIPlayerInfo UIRoleInfo;
    public UIPlayerPanel UILPlayerPanel;
    public UIPlayerPanel UIRPlayerPanel;
    public GameObject NamePrefab;
    public GameObject attackEffectPrefab;
    public GoEffect GoEffect;
    public ComboEffect CombEffect;
    public AddMoneyEffect addMoneyEffect;
    public DamageEffect DamageEffect;
    public GreetingUIInBattle HeroBalanceMsgGo;
    /// <summary>
    /// Not serialized, so Awake creates it whenever it is still null. Pre-made clones are parented
    /// under it.
    /// </summary>
    [System.NonSerialized] public GameObject mPlayersContainerGo;
    public string DialogPrefabName = "Dialog";
    public int DropMoneyEffectId;
    public int PreCreateBulletNum = 10;
    public int PreCreateEffectNum = 10;
    public int AttackEffectNum = 5;

    [System.NonSerialized] public GameObject SceneGameObject;
    /// <summary>
    /// Filled by InitMap from the map's near layer. SetLeftRange and SetRightRange move its left
    /// and right bounds as orders advance.
    /// </summary>
    [System.NonSerialized] public MoveRange m_Range;
    /// <summary>
    /// The left bound as the map first gave it. The order bounds are worked out from this value, so
    /// repeated calls to SetLeftRange do not pile offsets onto an already moved bound.
    /// </summary>
    private int m_RangeInitLeft;
    private AreaMath m_aAreaMath = new AreaMath();

    private GameObject m_gEffectPrefab;
    private GameObject m_gBulletPrefab;
    private GameObject m_gBufferPrefab;
    private GameObject m_gCrossPrefab;
    private GameObject m_gTrapPrefab;
    private GameObject mBossDeathEffect;

    private FightUI mFightUIComp;
    private ReadyEffect mReadyEffectUIComp;
    private SceneMessage mUISceneMessageComp;
    private SceneMessage mUIAutoFightMessageComp;
    private SceneMessage mUICastleMsgComp;
    private CastleNumEffect mCastleEffect;
    private UISmallRelive mUISmallReliveComp;
    private SpeekPanel mUISpeekPanelComp;
    [System.NonSerialized] public SummaryUI SummaryResultUI;
    [System.NonSerialized] public PVPSummary mPVPSummaryUIComp;

    #endregion

    #region 战斗数据

    public ModelGameObject RoleModelGo;
    [System.NonSerialized] public PlayerControl RolePlayerControl;
    [System.NonSerialized] public CameraControl SceneCameraControl;

    /// <summary>
    /// Every live actor, keyed by session id. Players are keyed by role id, since RemoveLeftPlayer
    /// looks them up that way. AddCloneManMsg writes with the indexer, so a reused id replaces the
    /// old entry instead of throwing.
    /// </summary>
    public Dictionary<long, ModelGameObject> mAllModelGoDic = new Dictionary<long, ModelGameObject>();
    private Dictionary<long, ModelGameObject> mTrapModelGoDic = new Dictionary<long, ModelGameObject>();
    private Dictionary<int, List<ModelGameObject>> m_dEnemyAllGamObjs = new Dictionary<int, List<ModelGameObject>>();
    private Dictionary<int, List<ModelGameObject>> m_dTrapAllGamObjs = new Dictionary<int, List<ModelGameObject>>();
    public List<CrossControl> CrossControlList = new List<CrossControl>();
    public List<BulletControl> m_lCBullets = new List<BulletControl>();
    private List<EffectControl> mCEffectList = new List<EffectControl>();
    private List<AttackEffect> m_lAttackEffects = new List<AttackEffect>();
    private List<ParticleSystem> mTimeScaleNotEffectParticleSystemList = new List<ParticleSystem>();
    private Queue<Vector3> mDropMoneyStructQueue = new Queue<Vector3>();
    public Dictionary<long, GameObject> PlayerBloodDic;
    public Dictionary<long, bool> ExitDic;

    public BattleCacheContainer mBattleCacheContainer = new BattleCacheContainer();
    public MercenaryBattleManager mMercenaryBattleMgr = new MercenaryBattleManager();
    public PushTowerBattleControl mPushTowerBattleControl;
    public SceneFieldBossControl mSceneFieldBossControl;
    public GangGvGControl mGangGvGControl;
    [System.NonSerialized] public PVPSevenControl mPvpSevenControl;
    public SceneThroughBuyTimeController SceneThroughBuyTimeController = new SceneThroughBuyTimeController();
    public BattleAudioShotManager BattleAudioShotManager = new BattleAudioShotManager();
    private SceneOperatorContainer mSceneOperatorContainer;

    /// <summary>
    /// Update gates the clock, monster brushing and castle waves on this flag.
    /// </summary>
    public bool IsBegin;
    public bool IsEnd;
    public bool IsNormalStart = true;
    public bool IsPVPWin;
    public bool IsSendDeadMsg;
    public bool CanBegined;
    public bool NeedStopTiming;
    public bool NeedSendMessageInPveMore;
    public bool NeedSendMessageInPvPMore;
    public bool m_bWinEnd;
    public bool m_bTimeOver;
    private bool m_bCanBegin;
    private bool m_bSceneBegin;
    private bool m_bSetMainAi;
    private bool m_bBossDeath;
    /// <summary>
    /// Once this leaves Undefined, Update hands it to ResultHandlerComp.DoHandle on every frame for
    /// as long as it stays set.
    /// </summary>
    public int ResultState = SceneResultState.Undefined;
    public int SceneStatue = -1;
    // The wave being fought is m_iCurrOrder: the parts read it under this name right after they
    // advance m_iCurrOrder.
    public int CurrAttackOrder
    {
        get { return m_iCurrOrder; }
        set { m_iCurrOrder = value; }
    }
    public int m_iCurrOrder;
    public int mTotalOrderCount;
    public int m_iSceneId;
    private int mCurrentSceneId;
    private int mCurrentSceneTaskId;
    private int mScenePlayType;
    private string m_sSceneConfigName;
    private string m_sSceneConfigNameOne;
    private LKJsonObj mSceneSegmentContentList;
    private LKJsonObj mCurSceneSegmentContent;
    private LKJsonObj mMonsterContentList;
    private LKJsonObj mSceneDialogContentList;
    private ModelSceneMonster m_mSceneMonModel;
    /// <summary>
    /// CastleBrushMonsterMsg passes this index for monsters announced by another client.
    /// </summary>
    private int mSceneConfigMonsterIndex;
    public int mRoleBeginXPos = -1;
    private int mOrderBeginXPos;
    private float m_fCellWidth;
    private float m_fCellHeight;
    private float m_Scenecount = 1f;

    public float m_fUseTime;
    public float m_fTotalTime;
    public int m_iTotalMonster;
    public int m_iMonsterTotalNum;
    public int m_iDisplayedMonster;
    public int DeathMonsterCount;
    public int m_iBossId;
    public long CurrentSceneBossSessionId;
    /// <summary>
    /// Monsters still owed by the last brush check. Update calls BrushSceneAdd while this is above
    /// zero and mAddMonsterIntervalTime has passed since mCheckAddMonsterBeginTime. Update only
    /// reads that start time and never resets it.
    /// </summary>
    private int m_iReqAddMonster;
    private int mMaxExistMonsterCount;
    private bool mNeedCheckBrushMonster;
    private float mCheckBrushMonsterBeginTime;
    private float mCheckBrushMonsterIntervalTime;
    private float mCheckAddMonsterBeginTime;
    /// <summary>
    /// Seconds between single monster arrivals, measured in scaled time (Time.time).
    /// </summary>
    private float mAddMonsterIntervalTime = 0.5f;
    private int m_iTotalMoney;
    private int m_iDropTotalMoney;
    private int m_iDropMoney;
    private int m_iProbability = 30;
    public List<PBMonsterCount> mMonsterDeathInfoListForServer = new List<PBMonsterCount>();

    private int m_iCombo;
    public int m_iMaxCombo;
    private float mBeginComboTime;
    private bool mHasComboChanged;

    public int m_iCurrReLiveCount;
    public int m_iTotalReLiveCount;
    private int m_iDialogType;
    private int m_iDialogEndId;
    private bool mIsShowingDialog;
    private bool mIsShowingNotChangeOrderGo;
    private bool mHasShownHelperUI;
    private bool mHasTrapStartedSkill;
    private bool mIsFirstPlayScene = true;
    private bool mIsPausingPlayerForShowScene;
    private float mPausingPlayerBeginTimeForShowScene;
    /// <summary>
    /// Seconds a show scene keeps the players paused before Update calls ResumePlayer.
    /// </summary>
    private float mPausingPlayerTimeForShowScene = 2f;
    private bool mIsWaitingMoveToNextOrder;
    private Vector3 mWaitingMoveTargetPos;
    private UIRelive.OperateDHandler m_ReliveHandler;

    public int m_iPvpPlayerCount;
    public long mShengWang;
    public long mRongYu;
    public long mJiFen;
    public long mXunZhang;

    /// <summary>
    /// Each actor kind draws session ids from its own base, so ids of different kinds start in
    /// separate ranges. For example, clones come from mCloneManSessionId: the first call to
    /// CallCloneMen takes 50000, then 50001, and so on.
    /// </summary>
    private long mMonsterSessionId = 10000;
    private long mTrapSessionId = 20000;
    private long mCrossSessionIdBase = 30000;
    public long mPushedTowerSessionId = 40000;
    private long mCloneManSessionId = 50000;
    /// <summary>
    /// Bullets start at their own base, above the actor bases.
    /// </summary>
    private long mBulletSessionIdBase = 100000;
    public long CurBulletSessionID;

    public Action OnTransferToNextScene;

    #endregion

    #region 属性

    /// <summary>
    /// The kind of the scene (an ESceneType number), as Client.CurrentScene holds it.
    /// </summary>
    public int SceneType
    {
        // Read from Client.CurrentScene on every access, so it follows whatever scene the client
        // currently holds.
        get { return Client.CurrentScene.Type; }
    }

    public int ScenePlayType
    {
        get { return mScenePlayType; }
    }

    public float TotalTime
    {
        get { return m_fTotalTime; }
        set { m_fTotalTime = value; }
    }

    public float UseTime
    {
        get { return m_fUseTime; }
        set { m_fUseTime = value; }
    }

    public int TotalMonsterCurScene
    {
        get { return m_iTotalMonster; }
    }

    public Dictionary<long, ModelGameObject> ModelGoDic
    {
        get { return mAllModelGoDic; }
    }

    /// <summary>
    /// Returns a struct enumerator, which avoids an allocation, and each get starts a fresh pass.
    /// Adding to or removing from mAllModelGoDic during such a pass makes MoveNext throw
    /// InvalidOperationException.
    /// </summary>
    public Dictionary<long, ModelGameObject>.Enumerator ModelGoDicEnumerator
    {
        get { return mAllModelGoDic.GetEnumerator(); }
    }

    public BattleCacheContainer BattleCacheContainer
    {
        get { return mBattleCacheContainer; }
    }

    public MercenaryBattleManager MercenaryBattleMgr
    {
        get { return mMercenaryBattleMgr; }
    }

    public PushTowerBattleControl PushTowerBattleControl
    {
        get { return mPushTowerBattleControl; }
    }

    public SceneFieldBossControl SceneFieldBossControl
    {
        get { return mSceneFieldBossControl; }
    }

    public GangGvGControl GangGvGControl
    {
        get { return mGangGvGControl; }
    }

    public SpeekPanel CSpeekPanel
    {
        get { return mUISpeekPanelComp; }
    }

    public MoveRange CurrentOrderMoveRange
    {
        get { return m_Range; }
    }

    /// <summary>
    /// Writes Unity's global Time.timeScale, which also scales Time.deltaTime and Time.time as used
    /// in Update.
    /// </summary>
    public float TimeScale
    {
        get { return Time.timeScale; }
        set { Time.timeScale = value; }
    }

    /// <summary>
    /// Groups are SceneGroupType bits: two actors fight when their groups share none.
    /// </summary>
    public static bool IsHostility(int groupType, int otherGroupType)
    {
        // Example: groups 1 and 2 give 1 & 2 = 0, so they are hostile. Groups 3 and 2 give 2, so
        // they are not hostile. A group of 0 is hostile to everything.
        return (groupType & otherGroupType) == 0;
    }

    #endregion

    #region 生命周期

    private void Awake()
    {
        mSelf = this;
        // The container may already be assigned, so a new "Players" object is made only when it is
        // still null.
        if (mPlayersContainerGo == null)
        {
            mPlayersContainerGo = new GameObject("Players");
        }
    }

    /// <summary>
    /// Builds the scene of Client.CurrentScene: its map and config, its operator components, the
    /// players and the monsters waiting in each order, then asks the server for the role's battle
    /// attributes; the fight starts once they and the first frame are in.
    /// </summary>
    private void Start()
    {
        int field = 0;
        // If the scene has no row, both column reads below are skipped and the map falls back to
        // an empty name.
        WDBSheetLine sceneLine = CDataMgr.GameScene.GetData(Client.CurrentScene.ID);
        if (sceneLine != null && CDataMgr.GameScene.GetFieldByName("Map", out field))
        {
            InitMap(sceneLine.GetData(field).ToString());
        }
        if (sceneLine != null && CDataMgr.GameScene.GetFieldByName("UseSence", out field))
        {
            // The config name is kept twice. m_sSceneConfigNameOne holds the first value even if
            // m_sSceneConfigName is changed later.
            m_sSceneConfigName = sceneLine.GetData(field).ToString();
            m_sSceneConfigNameOne = m_sSceneConfigName;
        }
        // Without a Map column no range exists yet. Loading with an empty name still gives m_Range
        // a value before the range-dependent set-up below runs.
        if (m_Range == null)
        {
            InitMap(string.Empty);
        }

        // Runs before any actor is made, because every spawn path draws its id from these bases.
        SetBaseSessionIds();
        BattleDetail.Reset();
        InitSceneUI();
        mSceneOperatorContainer = SceneOperatorComponentFactory.CreateCompsContainer();
        // A container may have no initer component, and then DoInit is skipped.
        if (mSceneOperatorContainer.IniterComp != null)
        {
            mSceneOperatorContainer.IniterComp.DoInit();
        }

        // Only one branch runs. Co-op scenes other than the castle get InitDefaultPVEMore only
        // when the initer is a NormalSceneOperatorIniterComp; with any other initer this branch
        // does nothing.
        if (SceneType == (int)Scene.Single)
        {
            InitPVEOne();
        }
        else if (SceneType == (int)Scene.More)
        {
            if (Client.CurrentScene.PveMoreType == (int)MorenPveType.PVECastle)
            {
                InitPveCastle();
                // The castle manager is started right after its scene set-up, so its Update,
                // called from this class's Update, finds the castle ready.
                Client.PveCastle.Start();
            }
            else if (mSceneOperatorContainer.IniterComp is NormalSceneOperatorIniterComp)
            {
                InitDefaultPVEMore();
            }
        }
        else if (SceneType == (int)Scene.Pvp)
        {
            InitPVP();
        }
        else if (SceneType == (int)Scene.Arena)
        {
            InitPVPAsync();
        }

        // The bullet, effect and attack-effect pools are built after the actors are placed.
        // SetBulletRange runs after them, once the map range is known.
        PreCreateBullet();
        PreCreateEffect();
        InitAttackEffect(AttackEffectNum);
        SetBulletRange();
        // The coroutines that watch orders run only in single-player and co-op scenes. The blood
        // check runs only in the scene-through stage.
        if (SceneType == (int)Scene.Single || SceneType == (int)Scene.More)
        {
            StartCoroutine(CheckAndShowNotChangeOrderGo());
            if (Client.CurrentScene.PveOne_Type == (int)PveOneType.SceneThrough)
            {
                StartCoroutine(CheckAllEnemiesNoBloodInSceneThrough());
            }
        }
        // The attribute request goes out before NotifySceneStart, and the fight begins only after
        // the reply has arrived.
        SendRefreshRoleBattleAttr();
        NotifySceneStart();
    }

    /// <summary>
    /// The scene's message lines (one for the scene, one for auto fight and, in the castle, one in
    /// red), the monsters' speech panel and the castle's pass and group counter.
    /// </summary>
    private void InitSceneUI()
    {
        // Castle mode needs both the co-op scene kind and the castle sub-kind. It adds the red
        // message line and the pass counter.
        bool castle = SceneType == (int)Scene.More && Client.CurrentScene.PveMoreType == (int)MorenPveType.PVECastle;
        GameObject msgPrefab = GetPrefab("Prefab/Scene/SceneMessage");
        // Without the prefab or the CenterObj anchor, none of the message lines exist, and their
        // fields stay null.
        if (msgPrefab != null && CenterObj != null)
        {
            mUISceneMessageComp = AddSceneMsg(msgPrefab);
            mUIAutoFightMessageComp = AddSceneMsg(msgPrefab);
            if (castle)
            {
                AddCastleMsg(msgPrefab);
            }
        }
        GameObject speekPrefab = GetPrefab("Prefab/Scene/SpeekPanel");
        if (speekPrefab != null && CenterObj != null)
        {
            mUISpeekPanelComp = NGUITools.AddChild(CenterObj, speekPrefab).GetComponent<SpeekPanel>();
        }
        // The castle counter is loaded only in castle scenes. It is parented to the 2D scene
        // camera rather than to the UI anchor.
        GameObject castlePrefab = castle ? GetPrefab("Prefab/Scene/CastleNumEffect") : null;
        if (castlePrefab != null && SceneCamera2D != null)
        {
            mCastleEffect = NGUITools.AddChild(SceneCamera2D.gameObject, castlePrefab).GetComponent<CastleNumEffect>();
        }
    }

    private SceneMessage AddSceneMsg(GameObject sceneMessagePrefab)
    {
        // GetComponent can return null if the prefab lacks SceneMessage. In that case Init is
        // skipped and null is returned.
        SceneMessage msg = NGUITools.AddChild(CenterObj, sceneMessagePrefab).GetComponent<SceneMessage>();
        if (msg != null)
        {
            // Init receives the prefab's transform, not the new copy's transform.
            msg.Init(sceneMessagePrefab.transform);
        }
        return msg;
    }

    /// <summary>
    /// A single-player stage: the config's orders, the local role (or the players of a show,
    /// boss or soul stage) and the monsters that wait in each order.
    /// </summary>
    private void InitPVEOne()
    {
        // The config is read first, because the set-ups below place actors in its orders.
        InitSceneConfig();
        // The show scene takes precedence over the activity boss. Only the remaining kinds get the
        // local role, to which the soul or boss challenge extras are added.
        if (IsShowScene())
        {
            InitShowScenePlayer();
        }
        else if (Client.CurrentScene.PveOne_Type == (int)PveOneType.ActivityBoss)
        {
            InitActivityBoss();
        }
        else
        {
            InitRole();
            if (Client.CurrentScene.PveOne_Type == (int)PveOneType.Soul)
            {
                InitSoul();
            }
            else if (Client.CurrentScene.PveOne_Type == (int)SP_SceneType.Challenge_Boss)
            {
                InitChallengeBoss();
            }
        }
        // InitBefore runs only when the scene starts normally.
        if (IsNormalStart)
        {
            InitBefore();
        }
        // A new stage always starts without a pending win ending.
        m_bWinEnd = false;
    }

    /// <summary>
    /// The boss challenge: every boss of the list waits mid-field from the start, as the field boss
    /// waits, and is kept in MonsterObj, where a death counts it off (the next Fight banner, or the
    /// win after the last).
    /// </summary>
    private void InitChallengeBoss()
    {
        List<ChallengeBossData> bosses = Client.ChallengeBossMgr.MonsterList;
        // The range bounds are ints, so the centre is truncated. For example, left 0 and right
        // 1001 give x = 500.
        Vector3 pos = new Vector3((m_Range.left + m_Range.right) / 2, (m_Range.top + m_Range.bottom) / 2, 0);
        // The list is cleared first, so a second set-up does not keep bosses from an earlier one.
        Client.ChallengeBossMgr.MonsterObj.Clear();
        for (int i = 0; i < bosses.Count; i++)
        {
            // Every boss is made at the same centre point, facing left, and a boss whose model
            // cannot be made is skipped.
            ModelGameObject boss = AddSole(bosses[i].BossID, pos, Vector3.left, 1, false);
            if (boss != null)
            {
                // The boss waits at its spawn point, using its born facing and attack zoom, until
                // its AI is woken.
                boss.CMonsterAi.InitWaiting(boss.CMove.Data.BornToward, pos, boss.CAttack.Data.Zoom);
                Client.ChallengeBossMgr.MonsterObj.Add(boss);
            }
        }
    }

    private void Update()
    {
        // The clock uses scaled delta time, so slow motion also slows the recorded use time.
        if (IsBegin && !NeedStopTiming)
        {
            m_fUseTime += Time.deltaTime;
        }

        // The main client brings monsters in: each check interval works out how many may come,
        // and they come one by one.
        if (IsBegin && m_bSceneBegin && mNeedCheckBrushMonster)
        {
            // The brush check runs once per mCheckBrushMonsterIntervalTime. Resetting the start
            // time right after the check keeps the checks at that spacing.
            if (Time.time - mCheckBrushMonsterBeginTime >= mCheckBrushMonsterIntervalTime)
            {
                BrushScene();
                mCheckBrushMonsterBeginTime = Time.time;
            }
            if (m_iReqAddMonster > 0 && Time.time - mCheckAddMonsterBeginTime >= mAddMonsterIntervalTime)
            {
                BrushSceneAdd();
            }
        }

        // A castle's waves come from its manager, once the castle has begun.
        if (IsBegin && SceneType == (int)Scene.More && Client.CurrentScene.PveMoreType == (int)MorenPveType.PVECastle)
        {
            // The castle manager updates every frame once the fight has begun, separately from the
            // normal monster brushing.
            Client.PveCastle.Update();
        }

        // Combo decay and the audio shots update every frame, even before the fight has begun.
        UpdateCombo();
        BattleAudioShotManager.Update(Time.deltaTime);

        if (mIsWaitingMoveToNextOrder)
        {
            // The push is repeated every frame until the role is running or has gone. A single
            // call may not get the role moving.
            ForceMoveToNextOrder();
            if (RoleModelGo == null || RoleModelGo.CAction.CurrStatus == ActionControl.STATE_RUN)
            {
                mIsWaitingMoveToNextOrder = false;
            }
        }

        // Scaled time, so a lowered time scale stretches the show-scene pause.
        if (mIsPausingPlayerForShowScene && Time.time - mPausingPlayerBeginTimeForShowScene >= mPausingPlayerTimeForShowScene)
        {
            mIsPausingPlayerForShowScene = false;
            ResumePlayer();
        }

        // Without a result-check component, the result is never handed on from here.
        if (mSceneOperatorContainer != null && mSceneOperatorContainer.CheckResultComp != null)
        {
            mSceneOperatorContainer.CheckResultComp.DoUpdate();
            if (ResultState != SceneResultState.Undefined && mSceneOperatorContainer.ResultHandlerComp != null)
            {
                mSceneOperatorContainer.ResultHandlerComp.DoHandle(ResultState);
            }
        }
    }

    #endregion

    #region 地图和范围

    public void InitMap(string mapName)
    {
        LoadMap(mapName);
        if (SceneGameObject == null)
        {
            // When LoadMap leaves no scene object, a bare one named LevelMgr.Scene is made. The
            // lookup below requires a child named DepthRangeDefine.NearName that holds a
            // MoveRange.
            SceneGameObject = new GameObject(LevelMgr.Scene);
        }
        // The map's near layer holds the range the actors move in.
        m_Range = SceneGameObject.transform.Find(DepthRangeDefine.NearName).GetComponent<MoveRange>();
        LevelMgr.gMoveRange = m_Range;
        // Captures the untouched left bound once per map, as the base for the order bounds.
        m_RangeInitLeft = m_Range.left;
    }

    /// <summary>
    /// The left bound of an order is where the orders before it end, so the role cannot walk
    /// back once an order is cleared.
    /// </summary>
    public void SetLeftRange(int orderId)
    {
        // Order numbers start at 1, and 0 or less leaves the range alone. Example: with order
        // lengths 300 and 400, order 2 gets left = initial left + mOrderBeginXPos + 300.
        if (m_Range != null && orderId > 0)
        {
            m_Range.left = m_RangeInitLeft + mOrderBeginXPos + GetOrdersLength(orderId - 1);
        }
    }

    public void SetRightRange(int orderId)
    {
        if (m_Range != null && orderId > 0)
        {
            // The right bound includes the order itself. In the same example, order 2 gets right =
            // initial left + mOrderBeginXPos + 700.
            m_Range.right = m_RangeInitLeft + mOrderBeginXPos + GetOrdersLength(orderId);
        }
    }

    private int GetOrdersLength(int orderCount)
    {
        int length = 0;
        // Sums the lengths of orders 1 through orderCount, so a count of 0 gives 0.
        for (int i = 1; i <= orderCount; i++)
        {
            length += Client.CurrentScene.GetCurrOrderSceneLength(i);
        }
        return length;
    }

    #endregion

    #region 角色

    /// <summary>
    /// The local role, from the client's own role, battle attributes, skills and equipment.
    /// </summary>
    public void InitRole()
    {
        // The model comes from the player id that matches the role's occupation. If no model can
        // be made, the role is not placed at all.
        int playerId = Client.GetPlayerByProfession(Client.ClientRole.occupation);
        ModelPlayer model = CreatePlayerModel(playerId);
        if (model == null)
        {
            return;
        }
        // The role's battle container is added with no special ids before the model is filled.
        mBattleCacheContainer.AddBattleModelsContainer(Client.ClientRole.role_id, null);
        model.ParsePlayer(Client.ClientRole);
        model.ParseAttribute(Client.CurPlayerBattleAttr);
        model.UsableSkills = Client.RoleSkills.GetUsableSkillsToGame();
        model.FairySkills = Client.RoleSkills.GetUsableFairySkillsToGame();
        // Empty weapon or body slots, or items without const data, leave the model's own defaults.
        CItem weapon = Client.Inventory.GetEquipBag().LookItem(EquipSlot.WEAPON);
        if (weapon != null && weapon.Const != null)
        {
            model.NewWeapon = weapon.Const.GetEquipModel();
        }
        CItem body = Client.Inventory.GetEquipBag().LookItem(EquipSlot.BODY);
        if (body != null && body.Const != null)
        {
            model.After = body.Const.GetEquipModel();
        }
        // The role joins the friendly side under its role id, wearing the body and weapon chosen
        // above.
        InitFriendGamObj(1, -1, Client.ClientRole.role_id, model, 0, model.After, model.NewWeapon);
    }

    public void RemovePlayerInFieldBoss(long roleId)
    {
        RemoveLeftPlayer(roleId);
    }

    public void RemovePlayerInGangGvG(long roleId)
    {
        RemoveLeftPlayer(roleId);
    }

    /// <summary>
    /// A player who left the fight: its actor, its panel entry and its battle records go.
    /// </summary>
    private void RemoveLeftPlayer(long roleId)
    {
        ModelGameObject modelGo = GetModelGo(roleId);
        if (modelGo != null)
        {
            // The actor is destroyed before its entry is dropped. The panel entry and battle
            // container are removed even when no actor was found.
            modelGo.DestroyAll();
            mAllModelGoDic.Remove(roleId);
        }
        RemoveUIPlayerInfo(roleId);
        mBattleCacheContainer.RemoveBattleModelsContainer(roleId);
    }

    public ModelGameObject GetModelGo(long sessionId)
    {
        ModelGameObject modelGo = null;
        // Returns null for an unknown session id instead of throwing.
        mAllModelGoDic.TryGetValue(sessionId, out modelGo);
        return modelGo;
    }

    public void RemoveModelGo(long sessionId)
    {
        mAllModelGoDic.Remove(sessionId);
    }

    /// <summary>
    /// The valid actors of a group, less those in the given action state (-1 counts them all).
    /// </summary>
    public int GetGroupCount(int groupType, int exceptStatus = -1)
    {
        int count = 0;
        Dictionary<long, ModelGameObject>.Enumerator enumerator = ModelGoDicEnumerator;
        while (enumerator.MoveNext())
        {
            ModelGameObject modelGo = enumerator.Current.Value;
            // The group must be equal, not just share a bit as in IsHostility. Actors without an
            // action component are always counted. Example: GetGroupCount(g,
            // ActionControl.STATE_DEAD) counts only the living actors of g.
            if (modelGo.Valid && modelGo.GroupType == groupType
                && (exceptStatus == -1 || modelGo.CAction == null || modelGo.CAction.CurrStatus != exceptStatus))
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// The damage the role dealt in the fight as the server scores it: its records added up,
    /// divided by the given base.
    /// </summary>
    public int RoleBattleDamage(int divisor)
    {
        int damage = 0;
        if (RoleModelGo != null && RoleModelGo.CDamageRecord != null)
        {
            DamageRecord record = RoleModelGo.CDamageRecord;
            // The eight damage kinds recorded for the role are added up. This includes mercenary
            // damage.
            damage = record.BaseDamage + record.IceDamage + record.FireDamage + record.BaoJiDamage + record.PoFangDamgage
                + record.LightDamage + record.DarkDamage + record.MercenaryDamage;
        }
        // Integer division truncates: 2599 with divisor 100 gives 25. A divisor of 0 or less
        // returns the raw sum.
        return divisor > 0 ? damage / divisor : damage;
    }

    #endregion

    #region combo

    public void AddCombo()
    {
        // The best combo is raised as soon as the count passes it. The start time and the flag let
        // UpdateCombo notice the change and time the combo's decay.
        m_iCombo++;
        if (m_iCombo > m_iMaxCombo)
        {
            m_iMaxCombo = m_iCombo;
        }
        mBeginComboTime = Time.time;
        mHasComboChanged = true;
    }

    public void ReduceCombo()
    {
        // Only the running count resets, and m_iMaxCombo keeps the best value reached.
        m_iCombo = 0;
        mHasComboChanged = true;
    }

    #endregion

    #region 召唤

    /// <summary>
    /// A castle monster the main client brings in: it works (the begin's ResumePause is past), its stop is the castle's
    /// line, and the room hears of it.
    /// </summary>
    public void CastleBrushMonster(int modelId, int orderId, Vector3 position, Vector3 vdir, int batch)
    {
        // The id is read before AddMonster, so the new monster can be looked up by it afterwards.
        // This requires AddMonster to give the monster the current mMonsterSessionId.
        long session = mMonsterSessionId;
        AddMonster(modelId, position, vdir, orderId, false, batch);
        ModelGameObject monsterModelGo = GetModelGo(session);
        if (monsterModelGo != null)
        {
            monsterModelGo.Working = true;
            // The monster stops at the castle's x line while keeping its spawn y.
            monsterModelGo.CMonsterAi.SetCastleStopPos(Client.PveCastle.PveCastleStopX, position.y);
            // Only the integer part of vdir.x goes to the room, so the facing travels as its sign.
            CClientSendMessage.SendPveCastleBrushMonster(session, modelId, position, (int)vdir.x, batch);
        }
    }

    public void CastleBrushMonsterMsg(long session, int modelId, Vector3 position, int dir, int batch)
    {
        // Another client's castle monster keeps the session id that client sent and joins the
        // current order.
        AddMonsterMsg(mSceneConfigMonsterIndex, session, modelId, m_iCurrOrder, position, dir, batch);
    }

    /// <summary>
    /// Monsters a buffer calls in around its caller, in the current order.
    /// </summary>
    public void CallMonsters(BufferControl.CallMonsterBufferContent content)
    {
        for (int i = 0; i < content.Count; i++)
        {
            Vector3 position = content.CallerPosition;
            // Float Random.Range includes both ends. With radius 100, x moves by -100 to 100 and y
            // by -50 to 50, half the spread for depth.
            position.x += UnityEngine.Random.Range(-content.CallRadius, content.CallRadius);
            position.y += UnityEngine.Random.Range(-content.CallRadius, content.CallRadius) * 0.5f;
            AddMonster(content.Id, position, content.Direction, CurrAttackOrder, true, content.BatchId);
        }
    }

    /// <summary>
    /// Makes the clones a caller's clone buffer may call in, before the fight needs them: copies
    /// of the caller with its properties scaled.
    /// </summary>
    public void PreCreateCloneMan(ModelGameObject caller, int count, float propertiesTimes)
    {
        // Without a caller or its player model, nothing is made.
        if (caller == null || caller.ModelPlayer == null)
        {
            return;
        }
        for (int i = 0; i < count; i++)
        {
            // Each clone is a separate copy of the caller's model with its properties scaled by
            // propertiesTimes.
            ModelPlayer model = caller.ModelPlayer.CloneWithPercent(propertiesTimes);
            GameObject prefab = GetPrefab("Prefab/" + model.Prefab);
            if (prefab == null)
            {
                // A missing prefab ends the loop, and clones made earlier in the loop stay cached.
                return;
            }
            GameObject go = (GameObject)Instantiate(prefab);
            go.transform.parent = mPlayersContainerGo.transform;
            ModelGameObject cloneMan = new ModelGameObject();
            cloneMan.GObject = go;
            cloneMan.InitTree(model, model.After, model.NewWeapon);
            cloneMan.Init(model, 0);
            cloneMan.GroupType = caller.GroupType;
            // Cached clones stay invalid and hidden until AddCloneManMsg places them.
            cloneMan.Valid = false;
            cloneMan.Visible = false;
            mBattleCacheContainer.CacheCloneManModelGo(caller.SessionId, cloneMan);
        }
    }

    public List<long> CallCloneMen(BufferControl.CallCloneMenBufferContent content)
    {
        List<long> sessionIds = new List<long>();
        ModelGameObject caller = GetModelGo(content.CallerSessionId);
        if (caller == null)
        {
            // With the caller gone, an empty list is returned and no clone appears.
            return sessionIds;
        }
        for (int i = 0; i < content.Count; i++)
        {
            Vector3 position = caller.GObject.transform.position;
            position.x += UnityEngine.Random.Range(-content.CallRadius, content.CallRadius);
            // The id is used up even when placing the clone fails, so the ids of placed clones can
            // have gaps.
            long sessionId = mCloneManSessionId++;
            if (AddCloneManMsg(caller, position, content.PropertiesTimes, sessionId) != null)
            {
                sessionIds.Add(sessionId);
                // Only a caller that sends messages announces its clones. Receiving clients place
                // theirs through AddCloneManMsg with the sent id.
                if (caller.CMove.NeedSendMsg)
                {
                    CClientSendMessage.SendAddCloneMan(caller.SessionId, position, content.PropertiesTimes, sessionId);
                }
            }
        }
        return sessionIds;
    }

    public ModelGameObject AddCloneManMsg(ModelGameObject caller, Vector3 position, float propertiesTimes, long sessionId)
    {
        // Cached clones are used first. Only when none is left is one made on the spot with this
        // call's propertiesTimes; a cached clone keeps the scale it was made with.
        ModelGameObject cloneMan = mBattleCacheContainer.GetCloneManModelGo(caller.SessionId);
        if (cloneMan == null)
        {
            PreCreateCloneMan(caller, 1, propertiesTimes);
            cloneMan = mBattleCacheContainer.GetCloneManModelGo(caller.SessionId);
        }
        if (cloneMan != null)
        {
            cloneMan.SessionId = sessionId;
            cloneMan.GObject.transform.position = position;
            cloneMan.CUnderAttack.InitLife();
            // The clone sends messages only when its caller does, so clones of remote actors stay
            // silent.
            cloneMan.SetSendMsg(caller.CMove.NeedSendMsg);
            cloneMan.Valid = true;
            cloneMan.Visible = true;
            cloneMan.Working = true;
            cloneMan.CAction.UpdateDepth();
            mAllModelGoDic[sessionId] = cloneMan;
            // The born skill runs last, after the clone is registered, valid and placed.
            cloneMan.CSkill.BornBeginSkillForCloneMan();
        }
        return cloneMan;
    }

    #endregion

    #region 结算界面

    public void LoadSummaryUI()
    {
        // The summary UI is made once, on first use, and later calls reuse it. It stays null if
        // the prefab cannot be loaded.
        if (SummaryResultUI == null)
        {
            GameObject prefab = GetPrefab("Prefab/UI/Summary/SummaryUI");
            if (prefab != null)
            {
                SummaryResultUI = NGUITools.AddChild(CenterObj, prefab).GetComponent<SummaryUI>();
            }
        }
    }

    public void LoadPVPSumeraUI()
    {
        // Like LoadSummaryUI, the PVP summary is made lazily, only once.
        if (mPVPSummaryUIComp == null)
        {
            GameObject prefab = GetPrefab("Prefab/UI/Summary/PVPSummarys");
            if (prefab != null)
            {
                mPVPSummaryUIComp = NGUITools.AddChild(CenterObj, prefab).GetComponent<PVPSummary>();
            }
        }
    }

    public void SetReliveTimeInFieldBoss(int time)
    {
        // Without a field boss control the time is dropped.
        if (mSceneFieldBossControl != null)
        {
            mSceneFieldBossControl.WaitReliveTime = time;
        }
    }

    public void SetReliveTimeInGangGvG(int time)
    {
        Client.GangGvGMgr.ReliveTimes = time;
    }

    #endregion

    public sealed partial class FieldBossSceneOperatorIniterComp
    {
        /// <summary>
        /// One player of the field boss fight: on the role's side when its battle group is the
        /// role's, else an enemy. A player who has left by then is not made.
        /// </summary>
        private void CreatePlayer_Impl(object userData)
        {
            // userData must be a PlayerAttr. Anything else, or a player no longer in PlayerDic,
            // makes nothing.
            PlayerAttr playerAttr = userData as PlayerAttr;
            if (playerAttr == null || !Client.FieldBossMgr.PlayerDic.ContainsKey(playerAttr.role_id))
            {
                return;
            }
            // The battle container, with the player's special ids, is added before the model, so
            // it exists even if the model then fails.
            mSceneControl.mBattleCacheContainer.AddBattleModelsContainer(playerAttr.role_id, playerAttr.specialIdArray);
            ModelPlayer model = mSceneControl.CreatePlayerModel(Client.GetPlayerByProfession(playerAttr.occupation));
            if (model == null)
            {
                return;
            }
            // The local role takes its own usable skills. Other players take the skill list the
            // server sent.
            if (Client.ClientRole.role_id == playerAttr.role_id)
            {
                model.UsableSkills = Client.RoleSkills.GetUsableSkillsToGame();
                model.FairySkills = Client.RoleSkills.GetUsableFairySkillsToGame();
            }
            model.ParsePlayer(playerAttr);
            model.ParseAttribute(playerAttr.battleAttr);
            if (Client.ClientRole.role_id != playerAttr.role_id)
            {
                model.ParseSkills(playerAttr.skills);
            }
            model.After = mSceneControl.GetEquipName(playerAttr.body);
            model.NewWeapon = mSceneControl.GetEquipName(playerAttr.weapon);
            ModelGameObject mGO = null;
            // Players in the role's battle group join the friendly side facing -1, and all others
            // join the enemy side facing 1. Both calls receive the current player count and the
            // role id as key.
            if (playerAttr.battle_group == mSceneControl.mSceneFieldBossControl.RoleBattleGroup)
            {
                mGO = mSceneControl.InitFriendGamObj(Client.FieldBossMgr.PlayerDic.Count, -1, playerAttr.role_id, model, 0, model.After, model.NewWeapon);
            }
            else
            {
                mGO = mSceneControl.InitEnemyGamObj(Client.FieldBossMgr.PlayerDic.Count, 1, playerAttr.role_id, model, 0, model.After, model.NewWeapon);
            }
            if (mGO != null)
            {
                // Field boss players work at once, with no begin step.
                mGO.Working = true;
                mGO.CAction.UpdateDepth();
            }
        }
    }
}
