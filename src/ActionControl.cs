/*
 * Drives one character's action state machine in battle and city scenes: walking to stop points,
 * standing, attacking, being hit and knocked back, being launched into the air and bouncing,
 * dying, scripted scene play and winning. Requests are queued as ModelCommand objects, but every
 * Add method clears the queue first, so only the newest request waits. CommandProcess runs it once
 * the current action's end handler releases m_bProcessing. Update applies gravity through the
 * animation tree's ObjectHeight, steps walking toward m_pStopPoint, and advances the tree. Two
 * handlers registered in LoadTree turn the animated root bone into world movement and the height
 * bone into height. LoadTree must run before the first Update, because IsInAir reads the tree's
 * height.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class ActionControl : MonoBehaviour
{
	/// <summary>
	/// Bone names read from the renderer: the height bone feeds HeightControlHandler, and the
	/// horizontal root bone feeds MoveHandler's root motion.
	/// </summary>
	public static readonly string AnimRootHeightCompName = "rooty";
	public static readonly string AnimRootCompName = "rootx";
	/// <summary>
	/// Animation-tree state names for the knockback flight phases: "fly" plays first and hands over
	/// to "flyLoop" when it ends, and "flyDown" plays on the first landing.
	/// </summary>
	public static readonly string DropReadyInput = "fly";
	public static readonly string DropLoopInput = "flyLoop";
	public static readonly string DropDownInput = "flyDown";
	/// <summary>
	/// Played by UpdateDropDown when a standing character finds itself above the ground.
	/// </summary>
	public static readonly string AirDownInput = "airDown";
	public static readonly string StunInput = "stun";

	/// <summary>
	/// Values stored in m_iCurrStatus. Attack copies its attackType argument straight into the
	/// status, so attack types must use these codes, typically STATE_ATTACK or STATE_SKILL.
	/// </summary>
	public const int STATE_NONE = 0;
	public const int STATE_STAND = 1;
	public const int STATE_RUN = 2;
	public const int STATE_BACKRUN = 3;
	public const int STATE_ATTACK = 4;
	public const int STATE_SKILL = 5;
	public const int STATE_UNDERATTACK = 6;
	public const int STATE_DROPMOVE = 7;
	public const int STATE_DEAD = 8;
	public const int STATE_SCENE_PLAY = 9;
	public const int STATE_WIN = 10;
	public const int STATE_INTERMISSION = 11;
	public const int STATE_DIZZY = 12;

	// The action states under the names the hit handling and the AI use.
	public static class ActionStatus
	{
		/// <summary>
		/// SHOOT and Skill have the same value, so the status alone cannot tell them apart.
		/// </summary>
		public const int Normal = STATE_STAND;
		public const int ATTACK = STATE_ATTACK;
		public const int SHOOT = STATE_SKILL;
		public const int Skill = STATE_SKILL;
		public const int Flying = STATE_DROPMOVE;
		public const int Death = STATE_DEAD;
		public const int Squat = STATE_DIZZY;
	}

	// The city's name for the idle (stand) state.
	public static class EAnimationState { public const int PLAY_IDEL = STATE_STAND; }

	/// <summary>
	/// Values stored in ModelCommand.type and dispatched by CommandProcess; 3 is not used.
	/// </summary>
	public const int Command_Stand = 1;
	public const int Command_Move = 2;
	public const int Command_Attack = 4;
	public const int Command_SkillMove = 5;
	public const int Command_SkillStand = 6;

	/// <summary>
	/// Sets only the facing sign read by CurrDir; the sprite is not flipped until SetDir runs.
	/// </summary>
	public int BornDir
	{
		set { m_iDir = value; }
	}

	/// <summary>
	/// Walkable bounds taken from LevelMgr; WalkStep and ClampPosInCurOrder keep positions inside
	/// them.
	/// </summary>
	public MoveRange m_Range;
	/// <summary>
	/// When true, every horizontal step is range-checked; when false, steps are checked only while
	/// MoveRandom is false.
	/// </summary>
	public bool m_bCheckRange = true;
	private ScreenShake mScreenShake;
	public string BattleDefaultAction = "stand";
	public string CityDefaultAction = "stand1";
    /// <summary>
    /// Actor id of the loaded tree. LoadTree compares it with the incoming id to decide whether to
    /// restart the tree.
    /// </summary>
    private int m_iActor;
	/// <summary>
	/// Facing sign, +1 or -1. It multiplies root-motion offsets in MoveHandler.
	/// </summary>
	private int m_iDir;
    /// <summary>
    /// Name of the action now playing. PlayAction does nothing when asked for this same name, so
    /// callers set it to empty to force a replay and store the name after a successful change.
    /// </summary>
    private string m_sCurrAction;
	public int m_iCurrStatus = STATE_STAND;
	/// <summary>
	/// Pending commands, read first-in first-out by PopCommand. Every Add method clears the list
	/// before pushing, so it holds at most one command.
	/// </summary>
	private ArrayList m_aCommands = new ArrayList();
	private bool mIsMoving = false;
	/// <summary>
	/// Walking speeds in units per second. UpdateMove multiplies them by m_fDirX/m_fDirY and the
	/// frame time.
	/// </summary>
	private float m_fXspeed;
	private float m_fYspeed;
	/// <summary>
	/// Movement direction. It is normalised when derived from a stop point, and it is the raw
	/// attackDir sign during knockback flight.
	/// </summary>
	public float m_fDirX;
	public float m_fDirY;
	/// <summary>
	/// Walking target. While it is null, CheckMoveEnd never reports arrival and walking continues
	/// until another call stops it.
	/// </summary>
	private Point m_pStopPoint;
	public delegate void DHandler();
    /// <summary>
    /// The session id is passed by reference, so the handler can change the scene's bullet session
    /// counter in place.
    /// </summary>
    public delegate void DHandlerAttack(int emitterId, ref long StartSessionID);
	
	public EasyMotion2D.SpriteRenderer SpriteRender;
	private AnimationTreeIns mAnimationTree;

	//帧道具组ID运行时数据
	private EquipGroupRunTimeData mEquipGroupRunTime;

	//特效管理
	private ParticleEffectController mParticleEffectCtrl;

	private DHandlerAttack m_dAttackHandler;
	private DHandler m_dBeginStateHandler;
	private DHandler m_dDeathEndHandler;
	private DHandler m_dEndHandler;
	/// <summary>
	/// Cleared by EndHandler and AttackEndHandler and reported by ValidAttacking.
	/// </summary>
	private bool m_bAttacking = false;
	/// <summary>
	/// Gate for CommandProcess. While it is true, queued commands wait for the current action's end
	/// handler to clear it.
	/// </summary>
	private bool m_bProcessing = false;
	private bool m_bTreeLoaded = false;

	//技能移动类型
	private int mSkillMoveType = 0;
	/// <summary>
	/// Passed to SetDir as changeFaceDir during skill movement. When it is false, the direction
	/// changes but the sprite keeps its facing.
	/// </summary>
	private bool mCanTurnBackWhenSkillMove = true;

	//真是摆放时x/y的缩放值
	private float m_fScaleZoom = 1f;

	/// <summary>
	/// Used as the renderer's localScale: the sign of x mirrors the sprite horizontally.
	/// </summary>
	public static readonly Vector2 m_v2Left = new Vector2(-1, 1);
	public static readonly Vector2 m_v2Right = new Vector2(1, 1);

	private MoveControl mMC;
	private AttackControl mAC;
	private UnderAttackControl mUnderAttack;

    public bool MoveRandom = false;

    //震屏号码(hit抖屏有变化)
    private bool mbShakeHit = false;
    /// <summary>
    /// Index 0 holds the hit shake curve and index 1 the drop shake curve. mShakeTimeArray holds
    /// each curve's last key time, which is used as its duration.
    /// </summary>
    private float mShakeBeginTime = 0f;
    private float mShakeX = 0f;
    private int mShakeIdx = 0;
    private ScreenShakeAsset[] mShakeHitAsset = new ScreenShakeAsset[2];
    private float[] mShakeTimeArray = new float[2];

    //Time倍率（技能Hit抖动演出微调用）
    private float mShakeTimeMultiple = 1.0f;

	AudioClip[] m_RoarClip = new AudioClip[4];

	private EasyMotion2D.SpriteTransform mAnimHeightTrans;
	/// <summary>
	/// Animated y of the height bone on the previous frame, so HeightControlHandler can add only
	/// the change.
	/// </summary>
	private float mLastHeightInAnim;

	//飞起时使用的数据
	private float mYLastVelocity;
	private float mYCurrentFlyVelocity;
	private float mXCurrentFlyVelocity;
	/// <summary>
	/// Counts landings during knockback: 0 before the first, 1 after the first bounce, 2 once
	/// stand-up is scheduled.
	/// </summary>
	private int mUnderAttackFlyBouncingCounting;
	private bool mIsDeadInUnderAttackFly;
	//动画移动时长
	private float mUnderAttackMoveTime;
	//吃击退暂停攻击帧的时间
	private float mUnderAttackFlyAnimPauseTime;
	//计时：不在地上的时间
	private float mTimingFlyNotDropDown;
	/// <summary>
	/// Delay before gravity starts acting in knockback flight, taken from extraPauseTime.
	/// mTimingFlyNotDropDown counts toward it.
	/// </summary>
	private float mFlyNotDropDownTime;

	/// <summary>
	/// Time since the last stand-up protection was granted. OnEnable starts it at the full period,
	/// so the first stand-up qualifies.
	/// </summary>
	private float mTimingFlyToStandProtectPeriod;
	/// <summary>
	/// Height above the ground kept on the animation tree; it is 0 while no tree is loaded.
	/// </summary>
	public float ObjectHeight
	{
		get { return mAnimationTree != null ? mAnimationTree.ObjectHeight : 0f; }
	}
	public float YCurrentFlyVelocity
	{
		get { return mYCurrentFlyVelocity; }
	}
	/// <summary>
	/// True from the first landing of a knockback until EndHandlerDropDownToStand or
	/// RevertBouncingState.
	/// </summary>
	public bool IsInDropBouncingAndLieLowState
	{
		get;
		private set;
	}
	public bool IsInDropDownState
	{
		get { return m_sCurrAction == DropDownInput; }
	}
	public bool IsDeadInUnderAttackFly
	{
		get { return mIsDeadInUnderAttackFly; }
	}

	private EasyMotion2D.SpriteTransform mAnimRootTrans;
	private EasyMotion2D.SpriteTransform mAnimYingziTrans;
	private EasyMotion2D.SpriteTransform mAnimCanYingTrans;

	/// <summary>
	/// Attack sets this flag to request root motion. It is honoured at the next animation change
	/// (ChangeAnimHandler), which sets mNeedRefreshAnimTrans so MoveHandler looks the bones up
	/// again.
	/// </summary>
	private bool mNeedRegMoveHandler;
	private bool mNeedRefreshAnimTrans;
	private float mLastRootXPos;
	/// <summary>
	/// Caches components and the camera's ScreenShake. The inspector value STATE_SCENE_PLAY is
	/// kept; any other status starts as stand. Shake assets load only in a battle scene
	/// (SceneControl.mSelf); if either fails, both durations stay 0 and UpdateShakeHit ends a shake
	/// on the next frame.
	/// </summary>
	void Awake()
	{
		SpriteRender = gameObject.GetComponent<EasyMotion2D.SpriteRenderer>();

		InitRange();
		mScreenShake = GameObject.Find("Camera2D").GetComponent<ScreenShake>();

		if (m_iCurrStatus != STATE_SCENE_PLAY)
			m_iCurrStatus = STATE_STAND;

		mMC = gameObject.GetComponent<MoveControl>();
		mAC = gameObject.GetComponent<AttackControl>();
		mUnderAttack = gameObject.GetComponent<UnderAttackControl>();

		if (null != SceneControl.mSelf)
		{
			mShakeHitAsset[0] = Singleton<DataLoader>.Instance.LoadCommonData("CommonData/shake/hitshake") as ScreenShakeAsset;
			mShakeHitAsset[1] = Singleton<DataLoader>.Instance.LoadCommonData("CommonData/shake/dropshake") as ScreenShakeAsset;

			if (null != mShakeHitAsset[0] && null != mShakeHitAsset[1])
			{
				// Duration is the time of the curve's last key. Loop wrapping lets a time
				// multiplier above 1 replay the curve instead of holding its final value.
				mShakeTimeArray[0] = mShakeHitAsset[0].m_Curve.keys[mShakeHitAsset[0].m_Curve.length - 1].time;
				mShakeTimeArray[1] = mShakeHitAsset[1].m_Curve.keys[mShakeHitAsset[1].m_Curve.length - 1].time;
				mShakeHitAsset[0].m_Curve.postWrapMode = WrapMode.Loop;
				mShakeHitAsset[1].m_Curve.postWrapMode = WrapMode.Loop;
			}
		}
	}

    void OnDestroy()
    {
        mMC = null;
        mAC = null;
        mUnderAttack = null;
		ClearEquipGroupEffect();
    } 

	/// <summary>
	/// Releases the equipment-group data and particle effects created by SetEquipGroupId and
	/// LoadTree; it is also called from OnDestroy and ClearAll.
	/// </summary>
	public void ClearEquipGroupEffect()
	{
		if(mEquipGroupRunTime != null)
		{
			mEquipGroupRunTime.Clear();
		}
		
		if(mParticleEffectCtrl != null)
		{
			mParticleEffectCtrl.Clear();
		}
	}

	public void InitRange()
    {
        m_Range = LevelMgr.gMoveRange;
    }

    // Use this for initialization
	void Start()
    {
		//初始化物体显示层级
		UpdateDepth();
	}

    /// <summary>
    /// Resets flight, bounce and height-bone state and cancels the stand-up invokes, so a
    /// re-enabled object does not resume an old knockback.
    /// </summary>
    void OnEnable()
    {
        mCanTurnBackWhenSkillMove = true;
        mAnimHeightTrans = null;
        mLastHeightInAnim = 0;
        mYLastVelocity = 0;
        mYCurrentFlyVelocity = 0;
        mXCurrentFlyVelocity = 0;
        mIsDeadInUnderAttackFly = false;
        mUnderAttackMoveTime = 0;
        mUnderAttackFlyAnimPauseTime = 0;
		mTimingFlyToStandProtectPeriod = Singleton<CPlayerConfig>.Instance.FlyToStandProtectPeriod;
		
		CloseMoveHandler();
		ClearFlyNotDropDownTime();
        RevertBouncingState();
		CancelFlyInvokes();
    }

	//停止hit震屏
	private void UpdateShakeHit()
	{
		//震屏时间结束
		float _time = Time.time - mShakeBeginTime;
		// Elapsed time is compared with the scaled duration, but the curve is sampled at unscaled
		// time. With duration 0.3 and multiple 2, the shake lasts 0.6 s and the looped curve plays
		// twice.
		if (_time > mShakeTimeArray[mShakeIdx] * mShakeTimeMultiple)
		{
			HitShakeEnd();
		}
		else if (null != mShakeHitAsset[mShakeIdx])
		{
			float _value = mShakeHitAsset[mShakeIdx].m_Curve.Evaluate(_time);
			// The curve value is an offset from mShakeX, which HitShakeBegin sets to 0.
			SpriteRender.localPosition.x = mShakeX + _value * mShakeHitAsset[mShakeIdx].m_fScale;
		}
	}
    
	void Update()
	{
		// Runs every frame, so EndHandlerDropDownToStand can test whether FlyToStandProtectPeriod
		// has passed since protection was last granted.
		mTimingFlyToStandProtectPeriod += Time.deltaTime;
		// Airborne characters fall here unless a skill, knockback flight or death is in progress.
		// Knockback and flying deaths take the else branch, so UpdateUnderAttackFly applies their
		// gravity instead.
		if ( IsInAir && CurrStatus != STATE_SKILL && CurrStatus != STATE_DROPMOVE && CurrStatus != STATE_DEAD) 
		{
			UpdateDropDown ();
		}
		else
		{ 
			// Walking and knockback flight freeze while the current animation state is still in
			// its lead-in wait.
			if ( mAnimationTree.mCurrentState != null && !mAnimationTree.mCurrentState.IsWaitingAnimBefore )	// 动画没有等待开始的时候才响应移动
			{
				if (mIsMoving) 
				{
					UpdateMove ();
				}
				if ( CurrStatus == STATE_DROPMOVE || (CurrStatus == STATE_DEAD && mIsDeadInUnderAttackFly))
				{
					UpdateUnderAttackFly(); 
				}
			}
		}
		if ( mAnimationTree != null )
		{
			mAnimationTree.Update(); 
		}

		//震屏：hit
		if (mbShakeHit)
			UpdateShakeHit();
	}

	public float GetAABBHeight()
	{
		return SpriteRender.boundingAABB.position.height;
	}

    /// <summary>
    /// Flies horizontally every frame but applies gravity only after mFlyNotDropDownTime has
    /// passed. With extraPauseTime 0.2, the body hangs at its height for 0.2 s while sliding.
    /// EndUnderAttackFly handles each landing.
    /// </summary>
    void UpdateUnderAttackFly()
    {
        UpdateFlyMove_Impl();

		if (mTimingFlyNotDropDown >= mFlyNotDropDownTime)
        {
            UpdateDropDown_Impl();
            if (!IsInAir)
                EndUnderAttackFly();
        }
		else
			mTimingFlyNotDropDown += Time.deltaTime;
    }

    public void DeathHandler()
    {
        EndHandler();	
    }
    
    /// <summary>
    /// The step is direction × speed × frame time. With m_fDirX 1, speed 200 and dt 0.02 that is 4
    /// units, and CheckMoveEnd may shorten it to land on the stop point.
    /// </summary>
    void UpdateMove()
    {
		float _xDis = 0f;
		float _yDis = 0f;
        float _rate = Time.deltaTime;

		_xDis = m_fDirX * m_fXspeed * _rate;
		_yDis = m_fDirY * m_fYspeed * _rate;

        bool _stopFlag = CheckMoveEnd( ref _xDis, ref _yDis );

        //移动半径，死亡状态，被击飞等状态不进行移动
        if (mIsMoving)
            WalkStep( _xDis, _yDis);

        if (_stopFlag)
        {
            HandleMoveEnd();
        }
	}

	/// <summary>
	/// For each axis, if the next position reaches or passes the stop coordinate in the travel
	/// direction, or that axis has almost no direction, the step becomes the exact remaining
	/// distance. At x 100, stop 103 and step 4, the step becomes 3. Arrival needs both axes, and a
	/// null stop point never arrives.
	/// </summary>
	bool CheckMoveEnd( ref float xDis, ref float yDis )
	{
		bool finish = false;
		if ( m_pStopPoint != null )
		{
            float _xPos = transform.position.x + xDis;
            float _yPos = transform.position.y + yDis;

			int iCount = 0;
			if( (m_fDirX >= 0 && _xPos >= m_pStopPoint.x ) 
				|| (m_fDirX <= 0 && _xPos <= m_pStopPoint.x )
				|| Mathf.Abs(m_fDirX) <= 0.001f )
			{
				xDis = m_pStopPoint.x - transform.position.x;
				++iCount;
			}
			if( ( m_fDirY >= 0 && _yPos >= m_pStopPoint.y )
				|| ( m_fDirY <= 0 && _yPos <= m_pStopPoint.y )
				|| Mathf.Abs(m_fDirY) <= 0.001f)
			{
				yDis = m_pStopPoint.y - transform.position.y;
				++iCount;
			}
			
			if( iCount >= 2 )
				finish = true;
		}

		return finish;
	}

	/// <summary>
	/// Scene play finishes through InitEndHandler, which acts because mIsMoving is now false. A run
	/// or back-run releases the gate and runs the queued command, or falls back to the scene's
	/// default stand. Any other status only stops moving.
	/// </summary>
	void HandleMoveEnd()
	{
		m_pStopPoint = null;
		mIsMoving = false;

		if (m_iCurrStatus == STATE_SCENE_PLAY)//SceneMove的特殊处理
		{
            InitEndHandler();
		}
		else if (m_iCurrStatus == STATE_RUN || m_iCurrStatus == STATE_BACKRUN)
        {
            m_bProcessing = false;
            if (m_aCommands.Count > 0)
            {
                CommandProcess();
            }
            else
            {
                m_iCurrStatus = STATE_STAND;
                m_sCurrAction = string.Empty;

                //根据场景类型的不同，设置默认战士状态
                if (null != SceneControl.mSelf)
                {
                    PlayAction(BattleDefaultAction, null, null, 0);
                }
                else if (null != CityControl.mSelf || null != CityControl.mSelf)
                {
                    PlayAction(CityDefaultAction, null, null, 0);
                }

                SetDir(CurrDir().x, CurrDir().y);
            }
        }
    }

    /// <summary>
    /// Needs a loaded tree. The runtime data is created once, bound to the tree's SpriteAnimation,
    /// and reused by later calls.
    /// </summary>
    public void SetEquipGroupId(int equipGroupId)
    {
		if(mEquipGroupRunTime == null)
		{
			mEquipGroupRunTime = new EquipGroupRunTimeData(mAnimationTree.m_SpriteAnimation);
		}
		
		mEquipGroupRunTime.SetEquipGroupId(equipGroupId, mAnimationTree);
    }

    public void LoadTree(ModelPlayer model, string sbody, string swepon, bool isBlackSprite, params string[] nodeNames)
    {
        // Fashion models are used when fashion is active and the model wears fashion, or when
        // fashion is inactive and the model's fashion changes equipment. Inactive fashion reads
        // CurBattleFashionId instead of CurFashionId.
        if ((Client.IsFashionActive && model.IsEquipFashion) || (!Client.IsFashionActive && model.IsFashionChangeEquip))
        {
            FashionData fashionData = new FashionData(model.CurFashionId);
            
            if (!Client.IsFashionActive)
            {
                fashionData = new FashionData(model.CurBattleFashionId);
            }

            LoadTree(model.Animation_Tree, fashionData.Actor, model.Body, model.Weapon, fashionData.BodyModel, fashionData.WeaponModel, isBlackSprite, fashionData.IsChangeEquip, nodeNames);
        }
        else
        {
            LoadTree(model.Animation_Tree, model.Actor, model.Body, model.Weapon, sbody, swepon, isBlackSprite, false, nodeNames);
        }

        // Whenever fashion is active, the scale comes from CurFashionId, whichever branch loaded
        // the tree.
        if(Client.IsFashionActive)
        {
            gameObject.transform.localScale = 
            new FashionData(model.CurFashionId).AvatarScale;
        }
        else
        {
            gameObject.transform.localScale = Vector3.one;
        }
    }

	/// <summary>
	/// An empty tree name leaves everything unchanged. Otherwise the tree is loaded, bound to this
	/// object's SpriteAnimation, and given the anim-change callback and the two BEFORE_CALC
	/// handlers for height and root motion.
	/// </summary>
	public void LoadTree( string treeName, int actor, string sDebody, string sDewepon, string sbody, string swepon, bool isBlackSprite, bool isFashionChange,params string[] nodeNames ) 
	{
		if ( !string.IsNullOrEmpty(treeName) )
		{
            mAnimationTree = Singleton<AnimationTreeMgr>.Instance.Load( treeName );
            mAnimationTree.m_SpriteAnimation = gameObject.GetComponent<EasyMotion2D.SpriteAnimation>();

			mAnimationTree.CallbackInChangeAnim = ChangeAnimHandler;
            mAnimationTree.m_SpriteAnimation.AddComponentUpdateHandler(EasyMotion2D.SpriteAnimationComponentUpdateType.BEFORE_CALC, HeightControlHandler);
            mAnimationTree.m_SpriteAnimation.AddComponentUpdateHandler(EasyMotion2D.SpriteAnimationComponentUpdateType.BEFORE_CALC, MoveHandler);

			// The tree starts only when one was loaded before or the actor id changes. A first
			// load whose actor equals the stored id, 0 initially, does not call Start.
			if ( m_bTreeLoaded == true || m_iActor != actor )
			{
				// Equipment is applied unless isBlackSprite is set without a fashion change.
				if ( isBlackSprite == false || isFashionChange == true )
				{
					mAnimationTree.SetDefaultEquip( sDebody, sDewepon );
					mAnimationTree.SetEquip( sbody, swepon );
				}
				mAnimationTree.Start( actor, isBlackSprite, nodeNames );

				 m_iActor = actor;
				m_bTreeLoaded = true;

				// Restores the action that was playing before the restart.
				if ( !string.IsNullOrEmpty(m_sCurrAction) )
				{
					mAnimationTree.ChangeState( m_sCurrAction, null, null );
				}
			}

			if(mParticleEffectCtrl == null)
			{
				mParticleEffectCtrl = new ParticleEffectController(mAnimationTree.m_SpriteAnimation);
			}
			// SetActorId receives m_iActor before the next line updates it. That is the new id
			// when the tree was restarted and the previous id otherwise.
			mParticleEffectCtrl.SetActorId(m_iActor);
			m_iActor = actor;
		}
	}

    /// <summary>
    /// Only non-empty names other than "0" become bundle paths. All four raw names go to the
    /// callback, so the list index still matches the roar slot.
    /// </summary>
    public void SetRoar(string roar1, string roar2, string roar3, string roar4)
    {
        List<string> _resList = new List<string>();
        List<string> _clipList = new List<string>();

        _clipList.Add(roar1); 
        _clipList.Add(roar2);
        _clipList.Add(roar3);
        _clipList.Add(roar4);

        if (!string.IsNullOrEmpty(roar1) && roar1 != "0")
            _resList.Add("Assets/Resources/" + roar1 + ".wav");
        if (!string.IsNullOrEmpty(roar2) && roar2 != "0")
            _resList.Add("Assets/Resources/" + roar2 + ".wav");
        if (!string.IsNullOrEmpty(roar3) && roar3 != "0")
            _resList.Add("Assets/Resources/" + roar3 + ".wav");
        if (!string.IsNullOrEmpty(roar4) && roar4 != "0")
            _resList.Add("Assets/Resources/" + roar4 + ".wav");

        Singleton<Client>.Instance.BundleManager.DownLoadBundlesAndDependency(_resList, SetRoarCallback, _clipList);
    }

    private void SetRoarCallback(object userData)
    {
        //加载吼叫声资源
        if (null == this || null == gameObject)
            return;

        if (null == userData)
            return;

        List<string> das = userData as List<string>;
        // Expects exactly four names, as built by SetRoar, and fills each slot whose name is
        // non-empty.
        for (int i = 0; i < 4; ++i)
        {
            if (!string.IsNullOrEmpty(das[i]))
            {
                m_RoarClip[i] = Singleton<Client>.Instance.BundleManager.LoadBundleResource("Assets/Resources/" + das[i] + ".wav", string.Empty, true, typeof(UnityEngine.Object)) as AudioClip;
            }
        }
    }

    /// <summary>
    /// Removes and returns the oldest command, or null when the queue is empty.
    /// </summary>
    private ModelCommand PopCommand()
    {
        ModelCommand stackCommand = null;
        if (m_aCommands.Count > 0)
        {
            stackCommand = m_aCommands[0] as ModelCommand;
            m_aCommands.RemoveAt(0);
        }
        return stackCommand;
    }

	public Vector2 CurrDir()
	{
        // A zero sign counts as facing right.
        if (m_iDir >= 0)
		{
			return m_v2Right;
		}
		else
		{
			return m_v2Left;
		}
	}

	public Vector2 LeftDir
	{
		get
		{
			return m_v2Left;
		}
	}

	public Vector2 RightDir
	{
		get
		{
			return m_v2Right;
		}
	}

    private void PushCommand( ModelCommand command )
	{
		m_aCommands.Add( command );
	}

    /// <summary>
    /// Does nothing while an action holds m_bProcessing. The popped command is consumed even when
    /// ignored: a Stand while already standing does nothing. The stop point is cleared, so a new
    /// move never inherits the old target.
    /// </summary>
    private void CommandProcess()
	{
		if(m_bProcessing)
		{
			return;
		}
        ModelCommand command = PopCommand();
		if ( command != null )
		{
			int commandtype = command.type;
			m_pStopPoint = null;
			switch( commandtype )
			{
                case Command_Stand:
				{
					if(CurrStatus != STATE_STAND)
					{
						Stand( command.action, command.direction );
					}

				}
					break;
                    
				case Command_Move:
                    {
						Move( command.action, command.xSpeed, command.ySpeed, command.direction, command.stop_point, null );
                    }
					break;

				case Command_Attack:
                    {
						Attack( command.action, command.attack_type, command.direction, command.SkillMoveType, command.CanTurnBackWhenSkillMove, null, null, null);
                    }
					break;

                case Command_SkillMove:
                    {
                        SkillMove(command.xSpeed, command.ySpeed, command.direction, command.stop_point);
                    }
                    break;

                case Command_SkillStand:
                    {
                        SkillStand(command.direction);
                    }
                    break;
			}
		}
	}

    /// <summary>
    /// Set from the attack's moveType in Attack and reset to 0 by AttackEndHandler. SkillMove and
    /// SkillStand act only while it is positive during a skill.
    /// </summary>
    public bool CanSkillMove
    {
        get { return mSkillMoveType > 0; }
    }

    public int SkillMoveType
    {
        get { return mSkillMoveType; }
    }

    public string AnimationTreeState
    {
        get
        {
            if (null != mAnimationTree && null != mAnimationTree.mCurrentState)
                return mAnimationTree.mCurrentState.mNode.m_Name;
            else
                return null;
        }
    }

    public AnimationTreeIns tree
    {
        get { return mAnimationTree; }
    }

    public bool Moving
	{
		get
		{
			return mIsMoving;
		}
        set
        {
            mIsMoving = value;
        }
	}

    public bool ValidAttacking
    {
        get { return m_bAttacking; }
    }

    public int CurrStatus
	{
		get
		{
			return m_iCurrStatus;
		}
        set
        {
            m_iCurrStatus = value;
        }
	}

	/// <summary>
	/// Rejects a run that repeats the current action with exactly the same speeds and direction, so
	/// repeated input does not restart the run animation. The floats are compared for exact
	/// equality.
	/// </summary>
	public bool CanMove(string action, float xSpeed, float ySpeed, Vector3 vdir)
	{
		if(!CanMove())
		{
			return false;
		}
		if(m_iCurrStatus == STATE_BACKRUN || m_iCurrStatus == STATE_RUN)
		{
			if(m_sCurrAction == action && m_fXspeed == xSpeed && m_fYspeed == ySpeed && m_fDirX == vdir.x && m_fDirY == vdir.y)
			{
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// Blocked while attacking, using a skill, being hit, flying, dead, or above the ground.
	/// </summary>
	public bool CanMove()
	{
		if(m_iCurrStatus == STATE_ATTACK || m_iCurrStatus == STATE_UNDERATTACK
			|| m_iCurrStatus == STATE_DEAD || m_iCurrStatus == STATE_DROPMOVE
			|| m_iCurrStatus == STATE_SKILL || IsInAir )
		{
			return false;
		}
        
		return true;
	}

    /// <summary>
    /// Returns false without a tree or when the action is already m_sCurrAction. It does not store
    /// the name; callers do that.
    /// </summary>
    public bool PlayAction(string action, AnimationTrigger startHandler, AnimationTrigger endHandler, float additonalBeforeTime = 0.0f)
	{
		if( m_sCurrAction != action && mAnimationTree != null )
		{
			return mAnimationTree.ChangeState(action, startHandler, endHandler, additonalBeforeTime);
		}
		return false;
	}

	public void ForceEnd()
	{
		if ( mAnimationTree != null )
		{
			mAnimationTree.ForceEnd();
		}
		m_sCurrAction = string.Empty;
	}

	/// <summary>
	/// Zero and negative values are ignored, so STATE_NONE cannot be set here.
	/// </summary>
	public void SetStatue(int state)
	{
		if(state > STATE_NONE)
		{
			m_iCurrStatus = state;
		}
	}

	/// <summary>
	/// Recomputes draw order from the renderer and m_Range. WalkStep calls it only when y changes,
	/// since horizontal steps leave it unchanged.
	/// </summary>
	public void UpdateDepth()
	{
		if (SpriteRender == null)
		{
            m_Range = LevelMgr.gMoveRange;
		}
		if (SpriteRender != null)
		{
            DepthRangeDefine.UpdateMovableObjectDepth(SpriteRender, m_Range);
		}
	}

    /// <summary>
    /// Replaces any pending command with a move. Add methods only queue; the move starts when
    /// CommandProcess next runs.
    /// </summary>
    public void AddMoveCommand(string action, float xSpeed, float ySpeed, Vector3 direction, Point stopPoint, int moveType )
    {
        m_aCommands.Clear();
        ModelCommand command = new ModelCommand();
        command.type = Command_Move;
        command.xSpeed = xSpeed;
        command.ySpeed = ySpeed;
        command.action = action;
        command.direction = direction;
        command.stop_point = stopPoint;
        command.move_type = moveType;
        PushCommand( command );
    }

    public void AddSkillMoveCommand(float xSpeed, float ySpeed, Vector3 direction, Point stopPoint)
    {
        m_aCommands.Clear();
        ModelCommand command = new ModelCommand();
        command.type = Command_SkillMove;
        command.xSpeed = xSpeed;
        command.ySpeed = ySpeed;
        command.direction = direction;
        command.stop_point = stopPoint;
        PushCommand(command);
    }

	public void AddStopCommand(string action, Vector3 vdir)
	{
        m_aCommands.Clear();
        ModelCommand command = new ModelCommand();
        command.type = Command_Stand;
        command.action = action;
        command.direction = vdir;
        PushCommand( command );
    }
    /// <summary>
    /// Outside a movable skill the request is dropped rather than queued.
    /// </summary>
    public void AddSkillStopCommand(Vector3 vdir)
    {
        if (CurrStatus == STATE_SKILL && CanSkillMove)
        {
            m_aCommands.Clear();
            ModelCommand command = new ModelCommand();
            command.type = Command_SkillStand;
            command.direction = vdir;
            PushCommand(command);
        }
        
    }

    public void AddAttackCommand(string action, int attackType, Vector3 direction, int skillMoveType, bool canTurnBackWhenSkillMove)
	{
		m_aCommands.Clear();
		ModelCommand command = new ModelCommand();
		command.type = Command_Attack;
		command.action = action;
		command.attack_type = attackType;
		command.direction = direction;
        command.SkillMoveType = skillMoveType;
        command.CanTurnBackWhenSkillMove = canTurnBackWhenSkillMove;
		PushCommand( command );
	}

	public void ClearCommands()
	{
		m_aCommands.Clear();
	}

	/// <summary>
	/// Needs both the renderer and the tree; the zoom is pushed to both.
	/// </summary>
	public float Scale
	{
		get { return m_fScaleZoom;}
		set 
		{
			m_fScaleZoom = value;
			SpriteRender.scaleFactor = m_fScaleZoom;
            tree.Scale = m_fScaleZoom;
		}
	}

	/// <summary>
	/// Starts a scripted scene move. With a stop point, the direction points at it: from (100,100)
	/// to (103,104) the distance is 5 and the direction is (0.6,0.8). Zero distance gives (0,0),
	/// which SetDir ignores. InitEndHandler returns to stand only after both the animation ends and
	/// movement stops.
	/// </summary>
	public void Init( string action, Vector3 vdir, float xSpeed, float ySpeed, Point stopPoint, DHandler endHandler )
	{
		EndHandler();

		if ( SpriteRender != null )
		{
			SpriteRender.visible = true;
		}

		m_aCommands.Clear();

		m_fXspeed = xSpeed;
		m_fYspeed = ySpeed;

		float xdir = vdir.x;
		float ydir = vdir.y;

		m_pStopPoint = stopPoint;

		m_bProcessing = false;
		m_aCommands.Clear ();

		if( stopPoint != null )
		{
			m_pStopPoint = stopPoint;
			float distx = m_pStopPoint.x - transform.position.x;
			float disty = m_pStopPoint.y - transform.position.y;
			float distm = Mathf.Sqrt(distx * distx + disty * disty);
			xdir =  distm == 0 ? 0 : distx / distm;
			ydir =  distm == 0 ? 0 : disty / distm;

			// The direction was computed before clamping, so a clamped stop point is approached
			// along the unclamped line until CheckMoveEnd snaps each axis.
			SetStopRange( m_pStopPoint );

			m_bProcessing = true;
		}
		
		SetDir (xdir, ydir);
        // m_iDir follows vdir's sign, not the stop-point direction used by SetDir above.
        if (vdir.x >= 0)
        {
            m_iDir = 1;
        }
        else
        {
            m_iDir = -1;
        }

		mIsMoving = false;
		if( m_fXspeed > 0 || m_fYspeed > 0 )
		{
			mIsMoving = true;
		}

		m_dEndHandler = endHandler;
		// Cleared first so PlayAction replays the action even if it is already current.
		m_sCurrAction = string.Empty;
		UpdateDepth();
		PlayAction(action, null, new AnimationTrigger(InitEndHandler));
		m_sCurrAction = action;
		m_iCurrStatus = STATE_SCENE_PLAY;
	}

    /// <summary>
    /// Enters scene play standing still with no end trigger. It stays in STATE_SCENE_PLAY until
    /// another call such as ForeceInitEnd changes the status.
    /// </summary>
    public void InitWaiting(string action, Vector3 vdir)
    {
        EndHandler();

        if (SpriteRender != null)
        {
            SpriteRender.visible = true;
        }
        m_bProcessing = true;

        m_fXspeed = 0;
        m_fYspeed = 0;

        float xdir = vdir.x;
        float ydir = vdir.y;

        m_pStopPoint = null;

        m_bProcessing = false;
        m_aCommands.Clear();

        SetDir(xdir, ydir);
        if (vdir.x >= 0)
        {
            m_iDir = 1;
        }
        else
        {
            m_iDir = -1;
        }

        mIsMoving = false;
        UpdateDepth();
        PlayAction(action, null, null, 0);
        m_sCurrAction = action;
        m_iCurrStatus = STATE_SCENE_PLAY;
    }

    /// <summary>
    /// Ignored while airborne. The stop point is clamped before the direction is computed, so the
    /// run aims at the reachable point.
    /// </summary>
    public void Move(string action, float xSpeed, float ySpeed, Vector3 dir, Point stopPoint, AnimationTrigger endHandler )
	{
        if (IsInAir)
            return;

		EndHandler();

		m_fXspeed = xSpeed;
		m_fYspeed = ySpeed;

		float xdir = dir.x;
		float ydir = dir.y;

		m_pStopPoint = stopPoint;
		
		m_bProcessing = false;
		m_aCommands.Clear ();

        if (stopPoint != null)
		{
			m_pStopPoint = stopPoint;
			SetStopRange( m_pStopPoint );

			float distx = m_pStopPoint.x - transform.position.x;
			float disty = m_pStopPoint.y - transform.position.y;
			float distm = Mathf.Sqrt(distx * distx + disty * disty);
			// Within 1 unit the direction becomes (0,0). SetDir ignores that, so the previous
			// m_fDirX/m_fDirY and facing stay in use.
			xdir =  Mathf.Abs(distm) <= 1 ? 0 : distx / distm;  //距离太小的时候不要这个方向了， 保留原来的方向比较好
			ydir =  Mathf.Abs(distm) <= 1 ? 0 : disty / distm;

			m_bProcessing = true;
		}
		
		SetDir (xdir, ydir);

		PlayAction (action, null, endHandler);
		m_sCurrAction = action;
		m_iCurrStatus = STATE_RUN;
		mIsMoving = true;
	}

	/// <summary>
	/// Retargets a move already in progress without touching action, status or facing. With both
	/// speeds zero, only the stop point changes.
	/// </summary>
	public void AddStopPointMove( float xSpeed, float ySpeed, Vector3 dir, Point stopPoint )
	{
		m_pStopPoint = stopPoint;

		if( xSpeed > 0 || ySpeed > 0 )
		{
			m_fXspeed = xSpeed;
			m_fYspeed = ySpeed;

			float xdir = dir.x;
			float ydir = dir.y;

			if( stopPoint != null )
			{
				float distx = m_pStopPoint.x - transform.position.x;
				float disty = m_pStopPoint.y - transform.position.y;
				float distm = Mathf.Sqrt(distx * distx + disty * disty);
				xdir =  distm == 0 ? 0 : distx / distm;
				ydir =  distm == 0 ? 0 : disty / distm;
				
				// Clamping mutates the point after the direction was computed.
				SetStopRange( m_pStopPoint );

				m_fDirX = xdir;
				m_fDirY = ydir;
			}
		}
	}

    /// <summary>
    /// Moves during a skill only when its move type allows it. Otherwise it runs the queued command
    /// or falls back to the battle default stand.
    /// </summary>
    public void SkillMove(float xSpeed, float ySpeed, Vector3 dir, Point stopPoint)
    {
        if (CurrStatus == STATE_SKILL && CanSkillMove)
        {
            if (SpriteRender != null)
            {
                SpriteRender.visible = true;
            }   

            m_fXspeed = xSpeed;
            m_fYspeed = ySpeed;

            float xdir = dir.x;
            float ydir = dir.y;

            m_pStopPoint = null;

            if (stopPoint != null)
            {
                m_pStopPoint = stopPoint;
                float distx = m_pStopPoint.x - transform.position.x;
                float disty = m_pStopPoint.y - transform.position.y;
                float distm = Mathf.Sqrt(distx * distx + disty * disty);
                xdir = distm == 0 ? 0 : distx / distm;
                ydir = distm == 0 ? 0 : disty / distm;

                SetStopRange(m_pStopPoint);

                m_bProcessing = true;
            }
            else if (m_aCommands.Count > 0)
            {
                m_bProcessing = false;
                CommandProcess();
            }

            SetDir(xdir, ydir, mCanTurnBackWhenSkillMove);

            mIsMoving = true;
        }
        else if (m_aCommands.Count > 0)
        {
            CommandProcess();
        }
        else
        {
            m_iCurrStatus = STATE_STAND;
            m_sCurrAction = string.Empty;
            mAnimationTree.ChangeState(BattleDefaultAction, null, null, 0);
            SetDir(CurrDir().x, CurrDir().y);
        }
    }

    /// <summary>
    /// Unlike Stand, it also makes the renderer visible. Both turn only when MoveControl data has
    /// Move above 0, so immobile actors keep their facing.
    /// </summary>
    public void ForceStand(string action, Vector3 vdir)
    {
        EndHandler();

        if (null != SpriteRender)
        {
            SpriteRender.visible = true;
        }

        mIsMoving = false;
        PlayAction(action, null, null, 0);
        m_sCurrAction = action;

        float xdir = vdir.x;
        float ydir = vdir.y;
        if (mMC.Data != null && mMC.Data.Move > 0)
        {
            SetDir(xdir, ydir);
        }
        m_iCurrStatus = STATE_STAND;

        m_bProcessing = false;
		m_aCommands.Clear ();
	}

	public void Stand( string action, Vector3 vdir )
	{
		EndHandler();

		m_bProcessing = true;
		m_aCommands.Clear ();

		mIsMoving = false;
		PlayAction (action, null, null);
		m_sCurrAction = action;

		float xdir = vdir.x;
		float ydir = vdir.y;
        if (mMC.Data != null && mMC.Data.Move > 0)
        {
            SetDir(xdir, ydir);
        }
		m_iCurrStatus = STATE_STAND;

		m_bProcessing = false;
	}

    public void Intermission(string action, Vector3 vdir)
    {
        EndHandler();

        if ( null != SpriteRender)
        {
            SpriteRender.visible = true;
        }

        m_bProcessing = true;
        m_aCommands.Clear();

        mIsMoving = false;
        PlayAction(action, null, null);
        m_sCurrAction = action;

        float xdir = vdir.x;
        float ydir = vdir.y;
        if (mMC.Data != null && mMC.Data.Move > 0)
        {
            SetDir(xdir, ydir);
        }
        m_iCurrStatus = STATE_INTERMISSION;

        m_bProcessing = false;
    }

    /// <summary>
    /// endHandler must be non-null, because its Invoke is bound here. It fires when the win
    /// animation ends, and m_bProcessing stays true so queued commands wait.
    /// </summary>
    public void Win(string action, Vector3 vdir, DHandler endHandler)
	{
		EndHandler();

		if ( SpriteRender != null )
		{
			SpriteRender.visible = true;
		}

		m_bProcessing = true;
		m_aCommands.Clear ();

		mIsMoving = false;
		PlayAction (action,null, new AnimationTrigger(endHandler.Invoke));
		m_sCurrAction = action;

        float xdir = vdir.x;
        float ydir = vdir.y;
        if (mMC.Data != null && mMC.Data.Move > 0)
        {
            SetDir(xdir, ydir);
        }
		

		m_dEndHandler = endHandler;
		m_iCurrStatus = STATE_WIN;
	}

    /// <summary>
    /// During a movable skill this only stops walking and turns. Otherwise it behaves like the end
    /// of a skill: it runs the queued command or returns to the default stand.
    /// </summary>
    public void SkillStand(Vector3 vdir)
    {
        if (SpriteRender != null)
        {
            SpriteRender.visible = true;
        }

        if (CurrStatus == STATE_SKILL && CanSkillMove)
        {
            mIsMoving = false;

            float xdir = vdir.x;
            float ydir = vdir.y;
            if (mMC.Data != null && mMC.Data.Move > 0)
            {
                SetDir(xdir, ydir, mCanTurnBackWhenSkillMove);
            }
        }
        else if (m_aCommands.Count > 0)
        {
            CommandProcess();
        }
        else
        {
            m_iCurrStatus = STATE_STAND;
            m_sCurrAction = string.Empty;
            mAnimationTree.ChangeState(BattleDefaultAction, null, null, 0);

            if (mMC.Data != null && mMC.Data.Move > 0)
            {
                SetDir(CurrDir().x, CurrDir().y);
            }
        }
    }

	/// <summary>
	/// Sets up the knockback slide toward vStopPoint. Facing follows attackDir while the status is
	/// STATE_ATTACK and its opposite otherwise. m_fDirX/m_fDirY are then overwritten without
	/// flipping the sprite. Vertical speed is 0, so only x moves.
	/// </summary>
	private void UnderAttackMove_Impl(bool rangeCheck, bool changeDir, float xSpeed, int attackDir, Vector3 vStopPoint)
	{
		if (SpriteRender != null)
		{
			SpriteRender.visible = true;
		}

		if ( m_pStopPoint == null )
		{ 
			// An existing stop point is reused and overwritten in place.
			m_pStopPoint = new Point();
		}
		if ( changeDir == true )
		{
			if ( m_iCurrStatus == STATE_ATTACK )
			{
				SetDir( attackDir, m_fDirY);
			}
			else
			{
				SetDir( attackDir * -1, m_fDirY);
			}
		}
		else
		{
			SetDir( CurrDir().x, m_fDirY);
		}

		m_pStopPoint.x = vStopPoint.x;
		m_pStopPoint.y = vStopPoint.y;

		float _dX = m_pStopPoint.x - transform.position.x;
		float _dY = m_pStopPoint.y - transform.position.y;
		float _lenS = Mathf.Sqrt(_dX * _dX + _dY * _dY);

		m_fDirX = _lenS == 0 ? 0 : _dX / _lenS;
		m_fDirY = _lenS == 0 ? 0 : _dY / _lenS;

        if ( rangeCheck )
        {
			SetStopRange (m_pStopPoint);
		}

		m_fXspeed = xSpeed;
    	m_fYspeed = 0;
	
		mIsMoving = true;
	}

	/// <summary>
	/// Attached as the scene-play animation's end trigger and called by HandleMoveEnd. Only the
	/// call that comes after movement has stopped does the work, so the end handler runs once,
	/// after both finish.
	/// </summary>
	private void InitEndHandler()
	{
		if (!mIsMoving)
		{
			CloseMoveHandler();
			m_iCurrStatus = STATE_STAND;
			m_sCurrAction = string.Empty;
			mAnimationTree.ChangeState("stand", null, null, 0);
			SetDir(CurrDir().x, CurrDir().y);
			if (m_dEndHandler != null)
			{
				m_dEndHandler();
			}
		}
	}

    /// <summary>
    /// Ends scene play at once, whether or not the move or animation has finished.
    /// </summary>
    public void ForeceInitEnd()
    {
        mIsMoving = false;
        CloseMoveHandler();
        m_iCurrStatus = STATE_STAND;
        m_sCurrAction = string.Empty;
        mAnimationTree.ChangeState("stand", null, null, 0);
        SetDir(CurrDir().x, CurrDir().y);
        if (m_dEndHandler != null)
        {
            m_dEndHandler();
        }
    }

	/// <summary>
	/// A grounded, non-flying death turns away from attackDir and plays the death action, with
	/// DeathEndHandler as its end trigger. An airborne death is marked as a flying death. A new
	/// zero-speed flight starts unless a knockback is already mid-air, in which case it continues.
	/// </summary>
	public void ChangeToDeath( string action, int attackDir, DHandler deathEndHandler )
    {
        EndHandler();

		if ( null != SpriteRender )
		{
			SpriteRender.visible = true;
		}

		m_dDeathEndHandler = deathEndHandler;
		if ( m_iCurrStatus != STATE_DROPMOVE && !IsInAir )
		{
            if (mMC.Data != null && mMC.Data.Move > 0)
            {
                SetDir(attackDir * -1, m_fDirY);
            }
            
            PlayAction(action, null, new AnimationTrigger(DeathEndHandler));
			m_sCurrAction = action;
		}
        else
        {
            mIsDeadInUnderAttackFly = true;
			if ( m_iCurrStatus != STATE_DROPMOVE || IsInDropBouncingAndLieLowState )
            	BeginUnderAttackFly(0 ,0, attackDir, true, 0);
        }

		// Flying deaths of ActorType 1, 2 and 3 stay out of STATE_DEAD until EndUnderAttackFly
		// lands them. All other deaths become STATE_DEAD now.
		if ( mIsDeadInUnderAttackFly == false || (mMC.ActorType != 1 && mMC.ActorType != 2 && mMC.ActorType != 3)) 
        {
			ChangeToDeath_Impl ();
        }
	}

	void ChangeToDeath_Impl()
	{
		StopMove ();
		m_iCurrStatus = STATE_DEAD;
	}

	public void DeathEndHandler()
	{
		EndHandler ();

		if ( m_dDeathEndHandler != null )
		{
			m_dDeathEndHandler();
		}
	}

    /// <summary>
    /// The status becomes attackType. m_sCurrAction is cleared so the same attack can replay. Root
    /// motion is requested for the next animation change. The fall velocity restarts from zero, so
    /// an airborne STATE_ATTACK falls fresh through UpdateDropDown.
    /// </summary>
    public void Attack(string action, int attackType, Vector3 dir, int moveType, bool canTurnBackWhenSkillMove, DHandler beginHandler, DHandlerAttack attackHandler, DHandler endHandler)
	{
        mIsMoving = false;

        if (SpriteRender != null)
		{
			SpriteRender.visible = true;
		}

		m_aCommands.Clear();
		m_dBeginStateHandler = beginHandler;
		m_dAttackHandler = attackHandler;
		m_dEndHandler = endHandler;

        mSkillMoveType = moveType;
        mCanTurnBackWhenSkillMove = canTurnBackWhenSkillMove;

        if (mMC.Data != null && mMC.Data.Move > 0)
        {
            SetDir(dir.x, dir.y);
        }
        m_sCurrAction = string.Empty;
		m_iCurrStatus = attackType;
		m_bProcessing = true;
        
		RegisterMoveHandler();
		PlayAction(action, new AnimationTrigger(BeginAttackHandler), new AnimationTrigger(AttackEndHandler));
	    RandomMusic();
		ResetYFlyVelocity();	
	}

	/// <summary>
	/// Start trigger of the attack animation: drops any walking target before the user callback
	/// runs.
	/// </summary>
	public void BeginAttackHandler()
	{
		m_pStopPoint = null;
		if ( m_dBeginStateHandler != null )
		{
			m_dBeginStateHandler();
		}
	}

    /// <summary>
    /// xSpeed is raised to at least 1, so the move time never divides by zero. The stop point is
    /// pushed by extraMoveTime × speed × attackDir. From x 100 to 160 at speed 200 with extra 0.1,
    /// the stop becomes 180 and the move time 0.4 s. This uses the point before range clamping.
    /// </summary>
    public void BeginUnderAttackMove(string action, float xSpeed, int attackDir, Vector3 vStopPoint, bool changeDir,
		float additonalBeforeTime, float extraMoveTime = 0.0f )
    {
        if (SpriteRender != null)
        {
            SpriteRender.visible = true;
        }

        mIsMoving = false;

        EndHandler();
        m_aCommands.Clear();

		// A skill interrupted by a hit is closed first, which resets skill move state and runs its
		// end callback.
		if ( m_iCurrStatus == STATE_SKILL )
		{
			AttackEndHandler();
		}
			
		xSpeed = Mathf.Max (xSpeed, 1f);
		vStopPoint.x += extraMoveTime * xSpeed * attackDir;	//擊退,Attack,Stun 
		mUnderAttackMoveTime = Mathf.Abs(vStopPoint.x - transform.position.x) / xSpeed;
  
		// ChangeState runs while the previous status is still set, so UnderAttackMove_Impl chooses
		// facing from it. STATE_UNDERATTACK is set afterwards.
		mAnimationTree.ChangeState(action, null, new AnimationTrigger(UnderAttackEndHandler), additonalBeforeTime, InBeforeWaitAnimTimeHandler);
		m_sCurrAction = string.Empty;

		UnderAttackMove_Impl(true, changeDir, xSpeed, attackDir, vStopPoint);

        m_iCurrStatus = STATE_UNDERATTACK;
        m_bProcessing = true;
    }

    /// <summary>
    /// idx selects 0 (hit curve) or 1 (drop curve). The renderer's x offset and the shake base are
    /// reset to 0 first.
    /// </summary>
    public void HitShakeBegin(int idx, float timeMultiple = 1.0f)
	{
        mbShakeHit = true;
        mShakeBeginTime = Time.time;
        mShakeX = SpriteRender.localPosition.x = 0f;
        mShakeIdx = idx;
        mShakeTimeMultiple = timeMultiple;
	}

    public void HitShakeEnd()
    {
        mbShakeHit = false;
        SpriteRender.localPosition.x = 0f;
    }

    /// <summary>
    /// Launches a knockback flight. Pending stand-up invokes and walking are cancelled, and the
    /// bounce count is reset, so a hit during a bounce starts over. extraPauseTime both delays
    /// gravity and pads the "fly" animation. A zero flyXSpeed keeps the previous horizontal flight
    /// speed.
    /// </summary>
    public void BeginUnderAttackFly(float flyXSpeed, float flyYSpeed, int attackDir, bool changeDir, float additonalBeforeTime,
		float extraPauseTime = 0.0f )
    {
        CancelFlyInvokes();
		StopMove();

        ClearFlyNotDropDownTime();
        EndHandler();

        mUnderAttackFlyAnimPauseTime = extraPauseTime;
		mFlyNotDropDownTime = extraPauseTime;
        mAnimationTree.ChangeState(DropReadyInput, null, new AnimationTrigger(EndHandlerDropReadyToDrop), additonalBeforeTime, InBeforeWaitAnimTimeHandler);
        m_sCurrAction = DropReadyInput;

        if (SpriteRender != null)
        {
            SpriteRender.visible = true;
        }

        if (!Mathf.Approximately(flyXSpeed, 0))
        {
            mXCurrentFlyVelocity = flyXSpeed;
        }
        mYCurrentFlyVelocity = flyYSpeed;
        m_fDirY = 0;

        if (changeDir == true)
        {
            SetDir(attackDir * -1, m_fDirY);
        }

        // The raw attackDir sign multiplies the flight speed in UpdateFlyMove_Impl, while facing
        // uses its opposite.
        m_fDirX = attackDir;

        m_iCurrStatus = STATE_DROPMOVE;
        m_bProcessing = true;
        RevertBouncingState();
    }

    /// <summary>
    /// First landing: the fall speed is reversed, scaled and capped. Landing at -600 with factor
    /// 0.3 and cap 150 gives min(150, 180) = 150. Second landing: horizontal motion stops and
    /// stand-up, or the death end, is scheduled. Later landings do nothing.
    /// </summary>
    void EndUnderAttackFly()
    {
        if (mUnderAttackFlyBouncingCounting == 0)
        {
            mUnderAttackFlyBouncingCounting++;
			mYCurrentFlyVelocity = Mathf.Min(Singleton<CPlayerConfig>.Instance.YFlyBouncingMaxSpeed,  mYCurrentFlyVelocity * -Singleton<CPlayerConfig>.Instance.YFlyBouncingSpeedFactor);
            PlayAction(DropDownInput, null, null, 0);
            m_sCurrAction = DropDownInput;
            IsInDropBouncingAndLieLowState = true;

            mUnderAttack.PlayDropDownEffect();

            if (mIsDeadInUnderAttackFly == true)
            {
                ChangeToDeath_Impl();
            }

            if(m_iCurrStatus == STATE_DEAD)
            {
                // Dead ActorType 1, 2 and 3 skip the second bounce: the count jumps to 2 and the
                // death end runs at once.
                if (mMC.ActorType == 1 || mMC.ActorType == 2 || mMC.ActorType == 3)
                {
                    mUnderAttackFlyBouncingCounting++;
					mXCurrentFlyVelocity = mYCurrentFlyVelocity = 0;
					EndHandlerDropDownToStand();
                }
            }
        }
        else if (mUnderAttackFlyBouncingCounting == 1)
        {
            mUnderAttackFlyBouncingCounting++;
            mXCurrentFlyVelocity = 0;

			if (mMC.ActorType == 0 || mMC.ActorType == 5)
            {
				mUnderAttack.UnderAttackFlyProtecting = true;
            }

			if (m_iCurrStatus != STATE_DEAD)
			{
				// Invoke looks the method up by name, so renaming it breaks the call and
				// CancelFlyInvokes.
				Invoke("EndHandlerDropDownToStand", Singleton<CPlayerConfig>.Instance.FlyToStandWaitTime);
			}
			else
			{
				EndHandlerDropDownToStand();
			}

            mUnderAttack.PlayDropDownEffect();
        }
    }

    void EndHandlerDropReadyToDrop()
    {
        PlayAction(DropLoopInput, null, null, 0);
        m_sCurrAction = DropLoopInput;
    }

    /// <summary>
    /// Dead bodies run the death callback. Living ones return to stand. ActorType 0 and 5 get a
    /// timed translucent protection, but only if FlyToStandProtectPeriod has passed since the last
    /// one: with a period of 5 and the last grant 3 s ago, protection ends at once.
    /// </summary>
    void EndHandlerDropDownToStand()
    {
        EndHandler();

        IsInDropBouncingAndLieLowState = false;
        mUnderAttackFlyBouncingCounting = 0;

		if (m_iCurrStatus == STATE_DEAD)
        {
            mIsDeadInUnderAttackFly = false;
			EndUnderAttackFlyProtecting();

            if (m_dDeathEndHandler != null)
            {
                m_dDeathEndHandler();
            }
        }
        else
		{
			UnderAttackEndHandler();

			if (mTimingFlyToStandProtectPeriod >= Singleton<CPlayerConfig>.Instance.FlyToStandProtectPeriod
				&& (mMC.ActorType == 0 || mMC.ActorType == 5))
			{
				mTimingFlyToStandProtectPeriod = 0f;
				Invoke ("EndUnderAttackFlyProtecting", Singleton<CPlayerConfig>.Instance.FlyToStandProtectTime);
				tree.KeepColorRealTimeComp.Begin (new Color (1, 1, 1, Singleton<CPlayerConfig>.Instance.FlyToStandProtectAlpha), Singleton<CPlayerConfig>.Instance.FlyToStandProtectTime, true);
			}
			else
			{
				EndUnderAttackFlyProtecting();
			}

            // Notifies other components on this GameObject that have the method; none is required.
            SendMessage("OnStandUpFromDropDown", SendMessageOptions.DontRequireReceiver);
        }        
    }	

	private void EndUnderAttackFlyProtecting()
	{
		mUnderAttack.UnderAttackFlyProtecting = false;
	}

    void RevertBouncingState()
    {
        IsInDropBouncingAndLieLowState = false;
        mUnderAttackFlyBouncingCounting = 0;
    }

	void ClearFlyNotDropDownTime()
	{
		mFlyNotDropDownTime = 0f;
		mTimingFlyNotDropDown = 0f;
	}

	void CancelFlyInvokes()
	{
		CancelInvoke("EndHandlerDropDownToStand");
		CancelInvoke("EndUnderAttackFlyProtecting");
	}

	/// <summary>
	/// Clamps the point in place. With m_bCheckRange false it is still clamped unless MoveRandom is
	/// set or the MoveControl data has Under_Move equal to 2.
	/// </summary>
	public void SetStopRange( Point stopPoint )
	{
		if( stopPoint != null )
		{
			if (m_bCheckRange)
			{
                ClampPosInCurOrder(ref stopPoint.x, ref stopPoint.y);
            }
            else if (!MoveRandom && mMC != null && mMC.Data.Under_Move != 2)
            {
                ClampPosInCurOrder(ref stopPoint.x, ref stopPoint.y);
            }
					
		}
	}

	/// <summary>
	/// Clamps a copy, since Vector3 is a value type, and returns it.
	/// </summary>
	public Vector3 SetStopRange( Vector3 stopPoint )
	{
        ClampPosInCurOrder(ref stopPoint.x, ref stopPoint.y);
		return stopPoint;
	}

	/// <summary>
	/// Runs the attack callback only while AttackControl has attack checking on. The emitter id
	/// comes from the event's int parameter, or 0 without an event. Needs SceneControl.mSelf for
	/// the session counter.
	/// </summary>
	void AttackHandler(EasyMotion2D.SpriteAnimationEvent evt)
	{
        if (m_dAttackHandler != null && mAC != null && mAC.IsAttackCheck )
        {
            int emitterId = 0;
            if (null != evt)
                emitterId = evt.intParameter;

            m_dAttackHandler(emitterId, ref SceneControl.mSelf.CurBulletSessionID);
        }
    }

	/// <summary>
	/// Like AttackEndHandler, but leaves the skill move type unchanged and does not switch to the
	/// default stand when a command is queued.
	/// </summary>
	void BufferSkillEndHandler()
    {
		CloseMoveHandler();
		m_bProcessing = false;

		if (m_aCommands.Count > 0)
		{
			CommandProcess();
		}
		else
		{
			m_iCurrStatus = STATE_STAND;
			m_sCurrAction = string.Empty;
			mAnimationTree.ChangeState(BattleDefaultAction, null, null, 0);
			SetDir(CurrDir().x, CurrDir().y);
		}

        if (m_dEndHandler != null)
        {
            m_dEndHandler();
            m_dEndHandler = null;
        }
    }

	/// <summary>
	/// The default stand is set before the queued command runs, so the command can override it. The
	/// end callback is cleared after it runs, so it fires once.
	/// </summary>
	void AttackEndHandler()
	{
		mSkillMoveType = 0;
		mCanTurnBackWhenSkillMove = true;

		mIsMoving = false;
		CloseMoveHandler();
		m_dBeginStateHandler = null;
		m_bProcessing = false;
		m_bAttacking = false;

		mAnimationTree.ChangeState(BattleDefaultAction, null, null, 0);
		SetDir(CurrDir().x, CurrDir().y);
		m_iCurrStatus = STATE_STAND;
		m_sCurrAction = string.Empty;

		if (m_aCommands.Count > 0)
		{
			CommandProcess();
		}
		
		if( m_dEndHandler != null )
		{
			m_dEndHandler();
			m_dEndHandler = null;
		}
    }  

	/// <summary>
	/// Common cleanup before a new action: it closes root motion and releases the command gate, but
	/// leaves status and animation alone.
	/// </summary>
	void EndHandler()
	{
		CloseMoveHandler();
		m_bProcessing = false;
		m_bAttacking = false;

		m_dAttackHandler = null;
	}

	/// <summary>
	/// Also stops any hit shake, so the sprite offset returns to 0 when the hit ends.
	/// </summary>
	void UnderAttackEndHandler()
	{
		CloseMoveHandler ();
		m_bProcessing = false;

		mIsMoving = false;
		mAnimationTree.ChangeState(BattleDefaultAction, null, null, 0);
		SetDir(CurrDir().x, CurrDir().y);
		m_iCurrStatus = STATE_STAND;
		m_sCurrAction = string.Empty;

		if (m_aCommands.Count > 0)
		{
			CommandProcess();
		}

		if (m_dEndHandler != null)
		{
			m_dEndHandler ();
			m_dEndHandler = null;
		}

		HitShakeEnd ();
	}

    public void SetDir(float fx, float fy, bool changeFaceDir = true)
	{
        // A zero vector is ignored, keeping the previous direction and facing.
        if (Mathf.Approximately(fx, 0) && Mathf.Approximately(fy, 0))
            return;

		m_fDirX = fx;
		m_fDirY = fy;

        // With changeFaceDir false, only the direction fields change; the sprite flip, m_iDir and
        // effect direction stay.
        if (changeFaceDir)
        {
            if (SpriteRender == null)
            {
                SpriteRender = gameObject.GetComponent<EasyMotion2D.SpriteRenderer>();
            }

            if (m_fDirX >= 0)
            {
                SpriteRender.localScale = m_v2Right;
                m_iDir = 1;
            }
            else if (m_fDirX < 0)
            {
                SpriteRender.localScale = m_v2Left;
                m_iDir = -1;
            }

            if (tree != null)
                tree.SetEffectDir(SpriteRender.localScale);
        }
	}

    /// <summary>
    /// A horizontal step that would pass the range edge, less the OrderCheckRangeShifting margin,
    /// is dropped whole rather than trimmed. With right 1000, margin 50, x 948 and step 5, the
    /// result 1003 exceeds 1000, so there is no x move. The vertical step is checked against top
    /// and bottom in every case.
    /// </summary>
    void WalkStep(float fx, float fy)
    { 
         //如果有剧情编辑器控制位置的影响，则不检查位置是否合法。
         //这个影响没有取消
		if (m_bCheckRange)
        {
			if ((fx > 0 && transform.position.x + fx + Singleton<CPlayerConfig>.Instance.OrderCheckRangeShifting > m_Range.right)
				|| (fx < 0 && transform.position.x + fx - Singleton<CPlayerConfig>.Instance.OrderCheckRangeShifting < m_Range.left))
			{
				fx = 0;
			}
        }
        else if( MoveRandom == false )
        {
			if ((fx > 0 && transform.position.x + fx + Singleton<CPlayerConfig>.Instance.OrderCheckRangeShifting > m_Range.right)
				|| (fx < 0 && transform.position.x + fx - Singleton<CPlayerConfig>.Instance.OrderCheckRangeShifting < m_Range.left))
			{
				fx = 0;
			}
        }

		if ((fy >= 0 && transform.position.y + fy > m_Range.top)
			|| (fy <= 0 && transform.position.y + fy < m_Range.bottom))
		{
			fy = 0;
        }

        // A NaN step skips the whole move.
        if (float.IsNaN(fx) || float.IsNaN(fy))
        {
            return;
        }

        //开始移动
        transform.Translate(fx, fy, 0);

        if( fy != 0 )
        {
            UpdateDepth();
        }
    }

    /// <summary>
    /// Distance from the root bone's current x to its x at the last keyframe. mAnimRootTrans is set
    /// only by MoveHandler, so this returns 0 unless root motion is active.
    /// </summary>
    public float GetAttackDis()
	{
        if (null != mAnimRootTrans)
        {
			EasyMotion2D.SpriteAnimationComponent compX = mAnimRootTrans.component;
            if(null != compX)
            {
                //最后关键帧结束的时候的mAnimRootTrans的位置(相对于原点)
                float dist = compX.keyFrames[compX.keyFrames.Length - 1].position.x;

                //这时候的位置减去默认位置
                return dist - mAnimRootTrans.position.x;
            }           
        }
		return 0;
    }

	void AudioHandler(EasyMotion2D.SpriteAnimationEvent evt)
	{
        // A sound name in the event takes priority over an attached clip.
        if (!string.IsNullOrEmpty(evt.stringParameter))
        {
            BackMusic.Instance.PlayShortSound(evt.stringParameter);
        }
		else if (evt.objectReferenceParameter != null)
		{
			BackMusic.Instance.PlayShortSound(evt.objectReferenceParameter as AudioClip);
		}
	}

	void ScreenShakeHandler(EasyMotion2D.SpriteAnimationEvent evt)
	{
		// Event shakes name a file inside CommonData/ScreenShake/, with the event's float as the
		// scale. ShakeScreen takes a full path instead.
		ScreenShake_Impl ( "CommonData/ScreenShake/" + evt.stringParameter ,  evt.floatParameter );
	}

	//对外接口（支持动画里没有抖动的场景抖动）
	public void ShakeScreen(string name, float shakeScale = 1f)
	{
		ScreenShake_Impl(name, shakeScale);
	}

	void ScreenShake_Impl(string name, float shakeScale)
	{
		if ( mScreenShake != null )
		{
			mScreenShake.Load(name);
			mScreenShake.Apply( name , shakeScale);
			
			// The hit feedback call is tied to the shake, so nothing happens when no ScreenShake
			// camera was found.
			Singleton<PluginTool>.Instance.HitHard();
		}
	}

    public void RandomMusic()
    {
        // The integer Random.Range excludes its maximum, so values run from 1 to 9999 and below
        // 3000 is 2999 in 9999, about 30%. The slot is 0 to 3, and an empty slot plays nothing.
        int _randNum = UnityEngine.Random.Range(1, 10000);
        if (_randNum < 3000)
        {
            int _roarIndex = UnityEngine.Random.Range(0, 4);
            if (null != m_RoarClip[_roarIndex])
            {
                BackMusic.Instance.PlayShortSound(m_RoarClip[_roarIndex]);
            }
        }
    }

	public float Speed_Xdir
	{
		get {return m_fXspeed;}
		set { m_fXspeed = value;}
	}

	public float Speed_Ydir
	{
		get {return m_fYspeed;}
		set { m_fYspeed = value;}
	}

	public Point StopPoint
	{
		get {return m_pStopPoint;}
		set {m_pStopPoint = value;}
	}

	/// <summary>
	/// The bone's local offset is mirrored by the facing scale, then added to the object position.
	/// Bone (20,50), facing left and object at (300,100) give (280,150). An unknown or empty bone
	/// name yields the object position.
	/// </summary>
	public Vector2 GetSpriteBonePos(string boneName)
    {
        Vector2 _bonePos = Vector2.zero;

        if (!string.IsNullOrEmpty(boneName))
        {
            EasyMotion2D.SpriteTransform _spTrans = 
                SpriteRender.GetSpriteTransform(boneName);
            if(null!=_spTrans)
            {
                _bonePos.x += _spTrans.position.x;
                _bonePos.y += _spTrans.position.y;
            }
        }

        _bonePos.Scale(SpriteRender.localScale);

        _bonePos += new Vector2(transform.position.x, transform.position.y);

        return _bonePos;
    }

    public void Stun()
    {
		// Hits and knockback flights take priority. If stun is already the current action,
		// PlayAction returns false and the status is left as it was.
		if(CurrStatus == STATE_UNDERATTACK || CurrStatus == STATE_DROPMOVE)
			return;
		
        EndHandler();
        if (PlayAction(StunInput, null, null, 0))
        {
            m_sCurrAction = StunInput;
            m_iCurrStatus = STATE_DIZZY;
        }
    }

    public void StunEnd()
    {
        // A dead or flying character keeps its state when the stun ends.
        if (CurrStatus == STATE_DEAD || CurrStatus == STATE_DROPMOVE)
            return;

        m_bProcessing = false;
        mIsMoving = false;
        mAnimationTree.ChangeState(BattleDefaultAction, null, null, 0);
        SetDir(CurrDir().x, CurrDir().y);
        m_iCurrStatus = STATE_STAND;
        m_sCurrAction = string.Empty;

        if (m_aCommands.Count > 0)
            CommandProcess();

    }

    /// <summary>
    /// Root-motion lifecycle: Register asks for it, ChangeAnimHandler opens it on the next
    /// animation change, MoveHandler looks the bones up, and Close drops them.
    /// </summary>
    void RegisterMoveHandler()
    {
        mNeedRegMoveHandler = true;
        mNeedRefreshAnimTrans = false;
    }

    void OpenMoveHandler()
    {
        mNeedRegMoveHandler = false;
        mNeedRefreshAnimTrans = true;
    }

    void CloseMoveHandler()
    {
        mNeedRegMoveHandler = false;
        mNeedRefreshAnimTrans = false;
        mLastRootXPos = 0;
        mAnimRootTrans = null;
        mAnimYingziTrans = null;
		mAnimCanYingTrans = null;
    }

    /// <summary>
    /// Runs before each animation calculation. It turns the root bone's animated x change into a
    /// world step along m_iDir: frame values 10 then 25 move 15 units. It then zeroes the root bone
    /// and shifts the yingzi and canying bones by the same amount, so the sprite stays on the
    /// object origin.
    /// </summary>
    void MoveHandler(EasyMotion2D.SpriteAnimation ani)
    {
        if (mNeedRefreshAnimTrans)
        {
            mAnimRootTrans = SpriteRender.GetSpriteTransform(AnimRootCompName);
            mAnimYingziTrans = SpriteRender.GetSpriteTransform("yingzi");
			mAnimCanYingTrans = SpriteRender.GetSpriteTransform("canying");
            mLastRootXPos = 0;
            mNeedRefreshAnimTrans = false;
        }

        if (mAnimRootTrans != null )
        {
            float changeOffset = mAnimRootTrans.position.x - mLastRootXPos;

            if (!Mathf.Approximately(changeOffset, 0))
            {
				bool isOverlap = false;

				//他物体碰撞范围内不可走动
				if (mMC.ActorType == 0 || mMC.ActorType == 5)
				{
					ModelGameObject bossGo = SceneControl.mSelf.GetModelGo(SceneControl.mSelf.CurrentSceneBossSessionId);
					if (bossGo != null && bossGo.Valid && bossGo.SceneOrderId == SceneControl.mSelf.CurrAttackOrder)
					{
						Vector3 posSelf = transform.position;
						Vector3 posBoss = bossGo.GObject.transform.position;

						//碰撞検査とX座標検査,SceneControlのCheckOtherAttackedを参照
						bool boxCollider = SceneControl.mSelf.AreaMathControl.JudgeRectangleIntersect(posSelf,
							(int)mMC.Data.Collider_Width, (int)mMC.Data.Collider_Deep, posBoss, 
							(int)bossGo.CMove.Data.Collider_Width, (int)bossGo.CMove.Data.Collider_Deep);

						bool heightCollider = boxCollider && SceneControl.mSelf.AreaMathControl.IsInHeightArea(ObjectHeight,
							bossGo.CAction.ObjectHeight, bossGo.CAction.ObjectHeight + (int)bossGo.CMove.Data.Collider_Height);

						if (boxCollider && heightCollider)
						{
							if ((posSelf.x > posBoss.x && changeOffset * m_iDir < 0) || (posSelf.x < posBoss.x && changeOffset * m_iDir > 0))
							{
								isOverlap = true;
							}
						}
					}
				}

				if (!isOverlap)
					WalkStep(changeOffset * m_iDir, 0);

                // Stores the animated value before it is zeroed below, so the next delta is
                // measured between animation frames.
                mLastRootXPos = mAnimRootTrans.position.x;
            }

            if (mAnimYingziTrans != null)
            {
                mAnimYingziTrans.position.x -= mAnimRootTrans.position.x;
            }
			if (mAnimCanYingTrans != null)
			{
				mAnimCanYingTrans.position.x -= mAnimRootTrans.position.x;
			}

            mAnimRootTrans.position.x = 0;
        }
    }

    /// <summary>
    /// Adds the height bone's animated y change to ObjectHeight, with 0 as the floor, then writes
    /// the total back to the bone so the sprite draws at that height. From height 40, with the bone
    /// moving from 10 to 25, the height becomes 55.
    /// </summary>
    void HeightControlHandler(EasyMotion2D.SpriteAnimation animation)
    {
        if (mAnimHeightTrans == null)
        {
            mAnimHeightTrans = SpriteRender.GetSpriteTransform(AnimRootHeightCompName);
        }

        if (mAnimHeightTrans != null)
        {
            mAnimationTree.ObjectHeight = Mathf.Max(0, mAnimationTree.ObjectHeight + (mAnimHeightTrans.position.y - mLastHeightInAnim));
            mLastHeightInAnim = mAnimHeightTrans.position.y;

            mAnimHeightTrans.position.y = mAnimationTree.ObjectHeight;
        }
    }

    /// <summary>
    /// Called by the tree on every animation change. The new clip's bones start from their own
    /// origins, so the height and root baselines and cached bones are reset. A pending root-motion
    /// request opens here.
    /// </summary>
    void ChangeAnimHandler()
    {
		mLastHeightInAnim = 0;

        mAnimHeightTrans = null;
        
        mAnimRootTrans = null;
        mAnimYingziTrans = null;
		mAnimCanYingTrans = null;
        if (mNeedRegMoveHandler)
            OpenMoveHandler();
    }

    /// <summary>
    /// Falls while airborne. A standing character switches to airDown first. Once the height
    /// reaches 0, the fall speed is reset, airDown returns to the default stand, and any queued
    /// command runs.
    /// </summary>
    void UpdateDropDown()
    {
        if(m_iCurrStatus == STATE_STAND)
        {
            PlayAction(AirDownInput, null, null, 0);
            m_sCurrAction = AirDownInput;
        }
        //先走来，再执行表现动作
        UpdateDropDown_Impl();

        if (Mathf.Approximately(mAnimationTree.ObjectHeight, 0f))
        {
            ResetYFlyVelocity();

            if(m_sCurrAction == AirDownInput)
            {
                PlayAction(BattleDefaultAction, null, null, 0);
                m_sCurrAction = string.Empty;
            }

            if (m_aCommands.Count > 0)
                CommandProcess();
        }
    }

    /// <summary>
    /// Height change is (v₂² − v₁²) / (−2a), which equals the average velocity times dt. With a
    /// 1000, v₁ 500 and dt 0.1, v₂ is 400 and the rise is (160000 − 250000) × 0.5 / −1000 = 45.
    /// </summary>
    void UpdateDropDown_Impl()
    {
        mYLastVelocity = mYCurrentFlyVelocity;
		mYCurrentFlyVelocity -= Singleton<CPlayerConfig>.Instance.DropDownAccelerate * Time.deltaTime;
		float _deltaHeight = (Mathf.Pow(mYCurrentFlyVelocity, 2) - Mathf.Pow(mYLastVelocity, 2)) * 0.5f / -Singleton<CPlayerConfig>.Instance.DropDownAccelerate;
        mAnimationTree.ObjectHeight = Mathf.Max(0, mAnimationTree.ObjectHeight + _deltaHeight);
    }

    /// <summary>
    /// Moves along x at the flight speed in the attackDir sign, then clamps x with the margin and y
    /// to the range.
    /// </summary>
    void UpdateFlyMove_Impl()
    {
        float _offset = mXCurrentFlyVelocity * Time.deltaTime * m_fDirX;

        Vector3 _pos = transform.position;
        _pos.x += _offset;

       
        ClampPosInCurOrder(ref _pos.x, ref _pos.y);
        
        transform.position = _pos;
    }

    void ResetYFlyVelocity()
    {
        mYCurrentFlyVelocity = 0;
        mYLastVelocity = 0;
    }

    public bool IsInAir
    {
        get { return mAnimationTree.ObjectHeight > 0; }
    }

    /// <summary>
    /// Lead-in callback for hit and flight animations. When the animation is shorter than the slide
    /// or pause, it is paused for the difference: a 0.4 s slide with a 0.25 s clip pauses 0.15 s.
    /// The time is zeroed so the pause happens once.
    /// </summary>
    void InBeforeWaitAnimTimeHandler()
    {
        if (m_iCurrStatus == STATE_UNDERATTACK)
        {
            float _waitTime = mUnderAttackMoveTime - mAnimationTree.Length;
            if (_waitTime > 0)
            {
                mAnimationTree.Pause(_waitTime);
                mUnderAttackMoveTime = 0;
            }
        }
        else if (m_iCurrStatus == STATE_DROPMOVE)
        {
            float _waitTime = mUnderAttackFlyAnimPauseTime - mAnimationTree.Length;
            if (_waitTime > 0)
            {
                mAnimationTree.Pause(_waitTime);
                mUnderAttackFlyAnimPauseTime = 0;
            }
        }
    }

    /// <summary>
    /// Stops walking and forgets the target without changing the animation or status.
    /// </summary>
    void StopMove()
    {
        mIsMoving = false;
        m_fXspeed = 0;
        m_fYspeed = 0;
        m_pStopPoint = null;
    }

    public void CorrectLocation(Vector3 vLocation)
    {
        mIsMoving = false;
        transform.position = vLocation;
        UpdateDepth();
    }

    /// <summary>
    /// A character still playing airDown but set to ground height returns to the default stand
    /// before the height is overwritten.
    /// </summary>
    public void CorrectHeight(float selfHeight)
    {
        //有下降动作状态，但是实际上已经可以落地
        if (IsInAir && selfHeight <= 0 && m_sCurrAction == AirDownInput)
        {
            PlayAction(BattleDefaultAction, null, null, 0);
            m_sCurrAction = string.Empty;
        }
        mAnimationTree.ObjectHeight = selfHeight;
    }

    public void DestoryAll()
    {
        ClearAll();
        GameObject.Destroy(gameObject);
    }

    /// <summary>
    /// Releases effects, the command queue and the animation tree. After this, any method that
    /// reads the tree will fail until LoadTree runs again.
    /// </summary>
    public void ClearAll()
    {
		ClearEquipGroupEffect();
		
        for (int i = 0; i < m_aCommands.Count; ++i)
        {
            m_aCommands[i] = 0;
        }
        m_aCommands.Clear();
        if (mAnimationTree != null)
        {
            mAnimationTree.DestoryAll();
            mAnimationTree = null;
        }
    }

    /// <summary>
    /// When the character can act, the "win" action plays and the handler runs when it ends. A
    /// dead, flying or hit character calls the handler at once.
    /// </summary>
    public void DeferWinCall(DHandler handler)
    {
        if (CurrStatus != STATE_DEAD && CurrStatus != STATE_DROPMOVE && CurrStatus != STATE_UNDERATTACK)
        {
            Win("win", CurrDir(), handler);
        }
        else
        {
            handler();
        }
    }

    /// <summary>
    /// With left 0, right 1000 and margin 50, x stays within 50–950. y uses the full bottom–top
    /// range.
    /// </summary>
    public void ClampPosInCurOrder(ref float xPos, ref float yPos)
    {
		xPos = Mathf.Clamp(xPos, m_Range.left +  Singleton<CPlayerConfig>.Instance.OrderCheckRangeShifting, m_Range.right - Singleton<CPlayerConfig>.Instance.OrderCheckRangeShifting);
        yPos = Mathf.Clamp(yPos, m_Range.bottom, m_Range.top);
    }

    /// <summary>
    /// Non-positive start speeds are returned unchanged. If the peak rise v²/2a exceeds the height
    /// difference, the result is √(v² − 2aΔh): with a 1000, v 600 and Δh 100, the rise is 180 and
    /// the result is 400. Otherwise it is 0.5v + a·bulletAttackHeight/v: v 200, bullet 50 and
    /// target 100 give 100 + 250 = 350.
    /// </summary>
    public static float CalcFlyYSpeedByUnderAttackFly(float bulletAttackHeight, float underAttackHeight, float yStartSpeed)
    {
        float _initYSpeed = yStartSpeed;

        if (_initYSpeed > 0)
        {
            // 对方目标高度
            float _deltaHeight = underAttackHeight - bulletAttackHeight;

            //上升高度
            float _upHeight = yStartSpeed * yStartSpeed * 0.5f / Singleton<CPlayerConfig>.Instance.DropDownAccelerate;
            
            if (_upHeight > _deltaHeight)
            {
                _initYSpeed = Mathf.Sqrt(2.0f * (-Singleton<CPlayerConfig>.Instance.DropDownAccelerate) * _deltaHeight + yStartSpeed * yStartSpeed);
            }
            else
            {
                _initYSpeed = 0.5f * yStartSpeed - ((-Singleton<CPlayerConfig>.Instance.DropDownAccelerate) * (underAttackHeight - _deltaHeight) / yStartSpeed);
            }
        }

        return _initYSpeed;
    }
}
