/*
 * Drives one projectile of a 2D battle from setup to end. CreateBullet loads timing, hit-check
 * limits, area, motion and buffs from a ModelBullet template and ModelBulletCreate data. Each
 * Update then checks lifetime, then the start delay, then homing and target search, movement with
 * acceleration, pulling of enemies, and throttled hit checks inside a time window. A hit check
 * picks candidates by TargetClass, filters each in CheckAttack_Impl and applies buffs and damage
 * through Attack and ProcessDamage, queuing hit effects in two parallel lists that are flushed
 * once per round. Stop, Clear and StopMsg end the bullet; only Stop notifies the network and can
 * spawn a follow-up bullet.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EasyMotion2D;

/// <summary>
/// 子弹控制器。
/// </summary>    
public class BulletControl : ControlActionBase
{
	/// <summary>
	/// Skill level; damage and element formulas scale by (mLevel - 1), so level 1 gets only the
	/// base template values.
	/// </summary>
	private int mLevel;

    /// <summary>
    /// Cached effect definition; GetMEffect returns it again while the requested id matches.
    /// </summary>
    private ModelEffect m_MEffect = null;
    /// <summary>
    /// Measured from m_fStartTime and set in CreateBullet as Period plus the start delay, plus
    /// ExtraTimeForServer when this client does not check hits.
    /// </summary>
    private float m_fPeriod = 0.0f;             // 子弹存活时间
    /// <summary>
    /// Like mEndCheckTime, an offset from m_fStartTime that already includes the start delay.
    /// </summary>
    private float mBeginCheckTime = 0.0f;            // 开始检测时间
    private float mEndCheckTime = 0.0f;				// 监测终止时间
    /// <summary>
    /// Remaining hit rounds; CheckAttack lowers it only after a round that hit something, and
    /// Update stops checking once it reaches 0.
    /// </summary>
    private int m_iCheckCount = 0;              // 监测次数
    private float m_fInterval = 0.0f;           // 监测间隔时间
    /// <summary>
    /// Area id handed to AreaMathControl for target, intersection and cross-object tests.
    /// </summary>
    private int m_iAreaId = 0;                  // 监测区域
    /// <summary>
    /// End effect played by PlayEndEffect when positive; the animation-event overload sets it to 0
    /// after playing so it is not played twice.
    /// </summary>
    private int m_iEndEffectId = 0;             // 消失动画
    /// <summary>
    /// Bounds for the random horizontal scatter applied when several hit effects play in the same
    /// round; the inner bound used with them is 18.
    /// </summary>
    private const int MULT_EFFECT_STEP_RANGE_X = 60;
    private const int MULT_EFFECT_STEP_RANGE_Y = 70;

    /// <summary>
    /// 攻击时的特效ID，比如火焰，雷电音效等
    /// </summary>
    public int m_iUAEffectId = 0;
    public float m_fUAMoveDis = 0.0f;
    /// <summary>
    /// Copied from bullet.Next; when positive and hits are checked here, Stop spawns an emitter
    /// with this id, and it is sent in the clear message.
    /// </summary>
    private int m_iNext = 0;                    // 是否为被衍生子弹
    private float m_fStartTime = 0.0f;          // 开始时间
    /// <summary>
    /// Time of the previous check round; set at the end of every CheckAttack call, even when the
    /// template is missing, so m_fInterval still throttles.
    /// </summary>
    private float mLastCheckTime = 0.0f;           // 上次检测时间

    /// <summary>
    /// Compared with EAttackType.E_PHYSICS; any other value uses the magic multipliers and the Int
    /// damage floor.
    /// </summary>
    private int m_iAttackType = 0;

    /// <summary>
    /// Velocity per second; x and y move the transform and z changes BulletHeight.
    /// </summary>
    private Vector3 mMoveSpeed = Vector3.zero;
    /// <summary>
    /// Unit launch direction, used as the acceleration direction while mMoveSpeed is zero so a
    /// bullet can start from rest.
    /// </summary>
    private Vector3 mMoveDir = Vector3.zero;
    /// <summary>
    /// Gates UpdateDeltaMove; homing clears it while the bullet sits inside its target and sets it
    /// again when steering.
    /// </summary>
    private bool mCanMove = true;
    
    /// <summary>
    /// True when this client resolves hits; false means the bullet is visual only: no CheckAttack,
    /// no target search, no follow-up spawn.
    /// </summary>
    private bool m_bIsCheck = false;
    /// <summary>
    /// When true the bullet stops as soon as m_iCheckCount runs out; a template Check_Clear of 0 or
    /// less lets it live until m_fPeriod.
    /// </summary>
    private bool m_bCheckClear = false;
	
    /// <summary>
    /// 范围定义
    /// </summary>
    public MoveRange m_Range;
	
    /// <summary>
    /// 影响范围Buffer
    /// </summary>
    public ModelBuffer[] m_lBuffers;
	
	
	/// <summary>
	/// Clip names added through AddEffectClip; read by ExistEffectCount and IsExistEffect and
	/// emptied by DestoryAll.
	/// </summary>
	private List<string> m_sClipNames;

    /// <summary>
    /// Index i of this list and of m_lTempEffectTypeList form one queued effect; PlayAttackEffect
    /// fills both and PlayAttackEffectImp drains both, so they must stay equal in length.
    /// </summary>
    private List<ModelGameObject> m_lTempEffectTargetList = new List<ModelGameObject>();
    private List<int> m_lTempEffectTypeList = new List<int>();

    //微端存在帧率问题，增加这个时间用于延时，以免过快清除bullet，导致战斗效果表现不出来。
    private readonly float ExtraTimeForServer = 1.0f;

    /// <summary>
    /// Owning attack controller; its SessionId together with mBulletId keys every template lookup
    /// in BattleCacheContainer.
    /// </summary>
    private AttackControl m_CAttack = null;
    /// <summary>
    /// Attacker whose stats drive damage; Attack does nothing further when it or its CAttack is
    /// null.
    /// </summary>
    private ModelGameObject mAttackGamObj = null;

    /// <summary>
    /// 子弹启动后等待移动的时间
    /// </summary>
    private float m_fWaitMoveTime = 0.0f;
	
    /// <summary>
    /// Positive faces right, otherwise left; write it through FaceDir so the renderer is mirrored
    /// too.
    /// </summary>
    private int mFaceDir = 1;
	
    /// <summary>
    /// 动作打断   1为打断动作功能 2为不打断动作功能
    /// </summary>
    private int m_iBullets_clear = 0;
	
	/// <summary>
	/// Template id from CreateBullet, used with m_CAttack.SessionId to fetch the ModelBullet.
	/// </summary>
	private int mBulletId;
	
	/// <summary>
	/// Taken in Awake from the scene object named "Camera2D"; used by ScreenShake_Impl.
	/// </summary>
	private ScreenShake mScreenShake = null;
	
	/// <summary>
	/// Creation data: Speed, Add_Speed, the search area for homing and the adsorb area and speed.
	/// </summary>
	private ModelBulletCreate mModelBulletCreate;
	
	/// <summary>
	/// Homing target; null means none, and it is cleared on create, Stop and StopMsg.
	/// </summary>
	private ModelGameObject mFollowedGo;
	
	private UnityEngine.Transform mCachedTrans;
	
	/// <summary>
	/// Root-height sprite transform, looked up lazily by UpdateEffectHeightHandler and reset for
	/// each newly played effect.
	/// </summary>
	private SpriteTransform mEffectRootHeightTrans;
	
	/// <summary>
	/// Largest life gain computed for the attacker during one check round; CheckAttack applies it
	/// once and resets it. Example: targets giving 30 and 45 heal the attacker 45, not 75.
	/// </summary>
	private int mOnceMaxAttackHPBack;

    /// <summary>
    /// Damage breakdown for the current target, recreated at the start of every ProcessDamage and
    /// added into by ProcessElementDamageRecord.
    /// </summary>
    private DamageRecord mCacheDamageRecord;

    public ModelGameObject MAttackGamObj
    {
        get
        {
            return mAttackGamObj;
        }

        set
        {
            mAttackGamObj = value;
        }
    }

    public int BulletId
    {
        get
        {
            return mBulletId;
        }
    }

    /// <summary>
    /// Height above the ground plane, separate from the 2D position; the z part of movement changes
    /// it and area tests, end effects and the height handler read it.
    /// </summary>
    public float BulletHeight{get;set;}

    /// <summary>
    /// The setter needs m_sRender, which Awake fetches.
    /// </summary>
    public int FaceDir
    {
        get
        {
            return mFaceDir;
        }

        set
        {
            mFaceDir = value;

            // Zero counts as left.
            if (value > 0)
            {
                m_sRender.localScale = ActionControl.m_v2Right;
            }
            else
            {
                m_sRender.localScale = ActionControl.m_v2Left;
            }
        }
    }

    /// <summary>
    /// 返回已播放的特效总数
    /// </summary>
    public int ExistEffectCount
    {
        // Counts the recorded clip names, and only while an animation component is attached;
        // otherwise 0.
        get
        {
            int count = 0;
            if (m_sAnimation != null && m_sClipNames != null)
            {
                count = m_sClipNames.Count;
            }

            return count;
        }
    }

    /// <summary>
    /// Fetches components and the camera shake, then registers UpdateEffectHeightHandler so every
    /// pose update writes BulletHeight into the animation's root-height transform. A scene without
    /// an object named "Camera2D" makes the Find result null and the GetComponent call throw.
    /// </summary>
    void Awake()
    {
        Start();

        m_sAnimation = GetComponent<SpriteAnimation>();
        m_sRender = GetComponent<SpriteRenderer>();
        mScreenShake = GameObject.Find("Camera2D").GetComponent<ScreenShake>();

        InitRange();

        m_sAnimation.AddComponentUpdateHandler( SpriteAnimationComponentUpdateType.PoseToAnimation,UpdateEffectHeightHandler);

        mCachedTrans = transform;
    }

    /// <summary>
    /// UpdateDepth reloads the same global range on each call.
    /// </summary>
    public void InitRange()
    {
        m_Range = LevelMgr.gMoveRange;
    }

    // Update is called once per frame
    void Update()
    {
        // Working is set by CreateBullet and cleared by Stop, Clear and StopMsg.
        if (!Working)
        {
            return;
        }

        // Lifetime is checked first, so a bullet still in its start delay can expire. Example:
        // Period 2 and Stop_Time 0.5 give 2.5 seconds in total.
        if (Time.time - m_fStartTime > m_fPeriod)
        {
            Stop();
            return;
        }

        // During the start delay the bullet neither moves nor checks, yet lifetime keeps running.
        if (Time.time - m_fStartTime < m_fWaitMoveTime)
        {
            return;
        }

        // Target search runs before movement so this frame's step already steers toward a newly
        // picked target; hit checks come last and see the moved position.
        UpdateMoveAndSearchTarget();

        UpdateDeltaMove();

        UpdateAdsorbEnemies();

        // Example: Check_Time 0.2, End_Time 1.0 and Stop_Time 0.5 allow checks from 0.7 to 1.5
        // seconds after start, at most once per Interval and only while rounds remain.
        if (m_bIsCheck && Time.time - m_fStartTime >= mBeginCheckTime && Time.time - m_fStartTime <= mEndCheckTime &&
            (Time.time - mLastCheckTime) >= m_fInterval && m_iCheckCount > 0)
        {
            CheckAttack();
        }
    }



    /// <summary>
    /// 子弹移动
    /// </summary>
    /// <param name="deltaMove"></param>
	private void MoveBulletDeltaPos(Vector3 deltaMove)
	{
        // Only x and y go to the transform; z is kept in BulletHeight, and the depth is refreshed
        // because it depends on position.
        mCachedTrans.Translate(deltaMove.x, deltaMove.y, 0);
		
		BulletHeight +=deltaMove.z;
		
	    UpdateDepth();
	}
	
	
    /// <summary>
    /// 检测是否碰撞到目标
    /// </summary>
    private void CheckAttack()
    {
		// Sign of the facing, handed to every area test.
		int dir = 1;
        if (FaceDir < 0){dir = -1;}
		
        // Cross objects are tested before the template lookup, so they are checked even if the
        // template is missing.
        CheckCross(dir);


        // A null template skips the round apart from the mLastCheckTime update at the end.
        ModelBullet modelBullet = SceneControl.mSelf.BattleCacheContainer.GetModelBullet(mBulletId, m_CAttack.SessionId);
	
        if (modelBullet != null)
        {
			bool stop = false;
			bool hasAttacked = false; 
			
			// TargetClass 0 tests every hostile object, 2 every non-hostile one and 1 only the
			// attacker itself; other values test nothing.
			if(modelBullet.TargetClass == 0 || modelBullet.TargetClass == 2)
			{
				// Walks all scene objects; CheckAttack_Impl does the per-target filtering.
				var it = SceneControl.mSelf.ModelGoDicEnumerator;

	            while (it.MoveNext())
	            {
	            	ModelGameObject UnderAttackModelGo =it.Current.Value;
					
					bool shouldBeChecked = false;
					// Hostility is judged between this bullet's GroupType and the candidate's.
					if(modelBullet.TargetClass == 0 && SceneControl.IsHostility(GroupType, UnderAttackModelGo.GroupType) )
				    {
						shouldBeChecked = true;
					}
					else if(modelBullet.TargetClass == 2 && !SceneControl.IsHostility(GroupType, UnderAttackModelGo.GroupType) )
				    {
	                    shouldBeChecked = true;
					}
					
					if(shouldBeChecked)
					{
						CheckAttack_Impl(UnderAttackModelGo,dir, ref hasAttacked, ref stop);
					}
	            }
			}
			else if(modelBullet.TargetClass == 1)
			{
				// A null attacker is rejected inside CheckAttack_Impl.
				CheckAttack_Impl(mAttackGamObj,dir, ref hasAttacked, ref stop);
			}

            // The stolen life is applied once per round after all targets are processed; the
            // queued hit effects are flushed right after, whether or not anything was hit.
            if (hasAttacked && mOnceMaxAttackHPBack > 0)
            {
                mAttackGamObj.CUnderAttack.AddLife(mOnceMaxAttackHPBack, 0, true, 2, DamageEffectType.Undefined, 0L);
                mOnceMaxAttackHPBack = 0;
            }
            //攻击特效
            PlayAttackEffectImp();
			
			// One round uses one count however many targets it hit. Example: Check_Count 3 and a
			// round hitting four enemies leaves 2.
			if(hasAttacked)
			{
				m_iCheckCount--;
			}
			
            // stop is set when any hit target was struck by a bullet whose Bullets_clear is 1.
            if ((m_iCheckCount <= 0 && m_bCheckClear) || stop)
            {
                Stop();
            }

        }
        // Updated even for a round that hit nothing, so the next round waits a full interval.
        mLastCheckTime = Time.time;
	}
	
	
	/// <summary>
	/// A target is hit only if valid, in the current scene order, not in the scene-play state, not
	/// protected and inside the area; the intersection rectangle then uses its collider width and
	/// depth. The last ref parameter is the caller's stop flag.
	/// </summary>
	private void CheckAttack_Impl(ModelGameObject modelGo,int dir, ref bool hasAttacked, ref bool isClearWhenHit)
    {
        //只检查同一关卡内的怪物被击
        if (modelGo != null && modelGo.Valid &&
            m_sSceneControl.IsBelongToCurrentOrder(modelGo) && modelGo.CAction.CurrStatus != ActionControl.STATE_SCENE_PLAY
            && !modelGo.CUnderAttack.IsAnyProtecting && m_sSceneControl.AreaMathControl.IsTargetInArea(m_iAreaId,
            dir, mCachedTrans.position, BulletHeight,modelGo))
        {
            // 目标都是有AABB碰撞盒子的
            Rect rectAttack = m_sSceneControl.AreaMathControl.CalRectangleIntersectRect(m_iAreaId, dir,
                                                                                        this.transform.position, modelGo.GObject.transform.position,
                                                                                        (int)modelGo.CUnderAttack.Data.Collider_Width, (int)modelGo.CUnderAttack.Data.Collider_Deep);

            // Applies buffs and/or damage according to the template's AttackType.
            Attack(modelGo, rectAttack);

            // 攻击怪物以后，子弹自动暂停效果。
            m_CAttack.AttackPause(mBulletId);

            // Pause and shake run for each target hit, so one round can trigger them several
            // times.
            m_CAttack.CheckAndPlayScreenShake(mBulletId);
			
			hasAttacked = true;
			
            // Value 1 ends the bullet after this round; other values let it keep going.
            if (m_iBullets_clear == 1)
            {
                isClearWhenHit = true;
            }
        }
    }
	
	
    /// <summary>
    /// 检测是否碰撞到铜甲铜柱物件
    /// </summary>
    private void CheckCross(int attackDir)
    {
        // Only bullets of the invader group trigger cross objects.
        if (GroupType == (int)GroupTypeEnum.GT_Invader)
        {
            int length = m_sSceneControl.CrossControlList.Count;

            for (int i = 0; i < length; i++)
            {
                CrossControl underAttackControl = m_sSceneControl.CrossControlList[i];

                // Objects belonging to another scene order are skipped.
                if (underAttackControl.SceneOrderId != m_sSceneControl.CurrAttackOrder)
                {
                    continue;
                }
				
                // Only visible, not yet triggered objects of the TYPE_JI_GUAN_AN_OBJECT kind are
                // tested.
                if (underAttackControl != null &&
                    underAttackControl.Checked != true &&
                    underAttackControl.Visible == true &&
                    underAttackControl.Data != null &&
                    underAttackControl.Data.CrossType == (int)(ObjectCrossType.TYPE_JI_GUAN_AN_OBJECT))
                {
                    // 检测碰撞
                    if (m_sSceneControl.AreaMathControl.JudgeArea(m_iAreaId,
                                                                  attackDir,
                                                                  transform.position,
                                                                  underAttackControl.transform.position, 0, 0))
                    {
                        // Marked first so EndOperate runs once per object even if several bullets
                        // overlap it.
                        underAttackControl.Checked = true;
                        underAttackControl.EndOperate();
                    }
                }
            }
        }
    }
	
	
    /// <summary>
    /// With more than one queued effect, even toggles before each one, so they alternate left and
    /// right. Example: two effects give the first an x offset in [-60, -18) and the second one in
    /// [18, 60), each raised by [0, 70); Random.Range with ints excludes the upper bound. A single
    /// effect plays without offset.
    /// </summary>
    private void PlayAttackEffectImp()
    {
        bool even = true;

        for (int i = 0; i < m_lTempEffectTargetList.Count; i++)
        {
            ModelGameObject target = m_lTempEffectTargetList[i];
            int type = m_lTempEffectTypeList[i];

            // When the scene returns no effect object the entry is dropped; the lists are cleared
            // regardless.
            AttackEffect efGo = m_sSceneControl.GetAttackEffect();

            if (efGo != null)
            {
                // The Vector3 position is reduced to x and y here.
                Vector2 pos = GetAttackEffectPos(target);

                if (m_lTempEffectTargetList.Count > 1)
                {
                    even = !even;

                    if (even)
                    {
                        pos.x += UnityEngine.Random.Range(18, MULT_EFFECT_STEP_RANGE_X);
                    }
                    else
                    {
                        pos.x += UnityEngine.Random.Range(-MULT_EFFECT_STEP_RANGE_X, -18);
                    }

                    pos.y += UnityEngine.Random.Range(0, MULT_EFFECT_STEP_RANGE_Y);
                }

                efGo.PlayEffect(pos.x, pos.y, type);

                // In PvP, or PvE where the scene asks for messages, each played effect is also
                // sent to the other clients.
                if (m_sSceneControl.SceneType == (int)SceneTypeEnum.EST_PVP ||
                     (m_sSceneControl.SceneType == (int) SceneTypeEnum.EST_PVE && m_sSceneControl.NeedSendMessageInPveMore))
                {
                    CClientSendMessage.SendPlayEffect(type, pos.x, pos.y);
                }
            }
        }

        // Emptying both lists keeps them aligned for the next round.
        m_lTempEffectTargetList.Clear();
        m_lTempEffectTypeList.Clear();
    }

    // 攻击特效播放相关函数
    private void PlayAttackEffect(ModelGameObject target, int type)
    {
        // Traps never get hit effects.
        if (target.IsTrap)
        {
            return;
        }

        // One effect per target and type per round; a repeat request is ignored.
        if (isHaveEffect(target, type) == false)
        {
            m_lTempEffectTargetList.Add(target);
            m_lTempEffectTypeList.Add(type);
        }
    }

    /// <summary>
    /// Linear scan over the pairs queued this round; true when the same target already has this
    /// type.
    /// </summary>
    protected bool isHaveEffect(ModelGameObject target, int type)
    {
        for (int i = 0; i < m_lTempEffectTypeList.Count; i++)
        {
            if (m_lTempEffectTypeList[i] == type &&
                m_lTempEffectTargetList[i] == target)
            {
                return true;
            }
        }

        return false;
    }

    #region 包装被子弹攻击后的设置

    /// <summary>
    /// 被攻击后的处理
    /// </summary>
    /// <param name="underGamObj">被击目标GO</param>
    /// <param name="attackArea">攻击区域</param>
    private void Attack(ModelGameObject underGamObj, Rect attackArea)
    {
        // Cleared first, so a target hit while the attacker lacks CAttack is left with no
        // attacking bullet recorded.
        underGamObj.CUnderAttack.CurrentAttackBulletId = 0;
        underGamObj.CUnderAttack.AttackGamObj = null;
		
		if(mAttackGamObj != null && mAttackGamObj.CAttack != null)
		{
			underGamObj.CUnderAttack.CurrentAttackBulletId = mBulletId;
			underGamObj.CUnderAttack.AttackGamObj = mAttackGamObj;
			
	        // Fetched again with the same key CheckAttack used.
	        ModelBullet modelBullet = m_sSceneControl.BattleCacheContainer.GetModelBullet(mBulletId, m_CAttack.SessionId);
			
	        // Common applies buffs before damage; other AttackType values apply nothing.
	        if (modelBullet.AttackType == BulletAttackType.Common)
	        {
	            ProcessBuffers(underGamObj);
	            ProcessDamage(underGamObj, modelBullet, attackArea);
	        }
	        else if (modelBullet.AttackType == BulletAttackType.OnlyBuffers)
	        {
	            ProcessBuffers(underGamObj);
	        }
	        else if (modelBullet.AttackType == BulletAttackType.OnlyDamage)
	        {
	            ProcessDamage(underGamObj, modelBullet, attackArea);
	        }
		}
    }

    /// <summary>
    /// 处理并设置被击增益
    /// </summary>
    /// <param name="underAttackModelGo"></param>
    private void ProcessBuffers(ModelGameObject underAttackModelGo)
    {
        // The target reads this bullet's m_lBuffers through the passed reference.
        underAttackModelGo.CUnderAttack.ProcessBuffer(this);
    }
    

    /// <summary>
    /// For Sprites attackers only, copies into the attacker the attack data of every scene entry
    /// whose player id equals the attacker's, and only when that id leaves remainder 21 when
    /// divided by 100000. Example: id 300021 copies, id 300022 skips. The matching entry can be the
    /// attacker itself.
    /// </summary>
    private void SetAttackModelGoData()
    {
        if(mAttackGamObj.ModelPlayer.Type == (int)RoleType.Sprites)
        {
            Dictionary<long, ModelGameObject> list = m_sSceneControl.ModelGoDic;
			
			if (list != null)
			{
	            foreach (var item in list)
	            {
	                if (item.Value.ModelPlayer.Id == mAttackGamObj.ModelPlayer.Id)
	                {
	                    if(mAttackGamObj.ModelPlayer.Id %100000 != 21)
						{ 
							continue;
						}
						
						mAttackGamObj.CAttack.Data = item.Value.CAttack.Data;
	                }
	            }
			}
        }
    }

    /// <summary>
    /// 处理伤害
    /// </summary>
    /// <param name="underAttackModelGo"></param>
    /// <param name="modelBullet"></param>
    /// <param name="attackArea"></param>
    private void ProcessDamage(ModelGameObject underAttackModelGo, ModelBullet modelBullet, Rect attackArea)
    {
        // Main attack Process
        DamageEffectType damageEffectType = DamageEffectType.Undefined;//覆盖效果相关


        // Fresh per target, so nothing from a previous target leaks into this record.
        this.mCacheDamageRecord = new DamageRecord();

        // Must run before GetBaseDmg so the base damage reads any copied data.
        SetAttackModelGoData();

        int attack = mAttackGamObj.CAttack.GetBaseDmg();

        // Defence is chosen by attack type.
        int denence = (int)underAttackModelGo.CUnderAttack.GetDefence(this.m_iAttackType);

        // The undiminished defence, kept to compute what the hit would have done without armour
        // break.
        int denenceOfBreak = denence;

        bool broken = false;

        float denom = 1;

        // Actor types 1, 2 and 3 divide the trigger chance by a configured factor; all others use
        // 1.
        if(underAttackModelGo.ActorType == 1
            || underAttackModelGo.ActorType == 2
            || underAttackModelGo.ActorType == 3)
        {
            denom = CPlayerConfig.Instance.MonsterPoJiaProbabilityReduceTimes;
        }

        // Chance in ten-thousandths: (attacker BrokenArmour minus target Ward) divided by the
        // factor; a zero or negative result never triggers. Example: 3000 - 1000 = 2000 with
        // factor 2 gives 1000, and Random.Range(1, 10000) yields 1 to 9999, so about a 10% chance.
        int denomProbabilityReduce = (int)(((int)mAttackGamObj.CUnderAttack.Data.BrokenArmour - (int)underAttackModelGo.CUnderAttack.Data.Ward) / denom);

        if (UnityEngine.Random.Range(1, (int)G_VALUE.VALUE10000) < denomProbabilityReduce)//判断是否触发破甲
        {
            // Armour break lowers defence by BrokenDam, clamped so defence never goes below 0.
            denence -= (int)(mAttackGamObj.CUnderAttack.Data.BrokenDam);

            denence = Mathf.Max(denence, 0);

            // Queues effect type 3 on the attacker.
            PlayAttackEffect(mAttackGamObj, 3);//如果攻击者存在
			
			broken = true;

            damageEffectType = DamageEffectType.MyPoJia;
        }

        int damage = 0;

        // Damage is attack times attack multiplier minus defence times defence multiplier.
        // Example: 500 × 1.2 − 200 × 1 = 400.
        if (m_iAttackType == EAttackType.E_PHYSICS)
        {
            damage = (int)(attack * mAttackGamObj.CAttack.Data.PhysicalAttackMultiple - denence * underAttackModelGo.CAttack.Data.PhysicalDefMultiple);
        }
        else
        {
            damage = (int)(attack * mAttackGamObj.CAttack.Data.MagicAttackMultiple - denence * underAttackModelGo.CAttack.Data.MagicDefMultiple);
        }

        // damageOfBroken is the same formula with the original defence, i.e. the damage without
        // armour break.
        int damageOfBroken = 0;

        if (broken)
        {
            if (m_iAttackType == EAttackType.E_PHYSICS)
            {
                damageOfBroken = (int)(attack * mAttackGamObj.CAttack.Data.PhysicalAttackMultiple - denenceOfBreak * underAttackModelGo.CAttack.Data.PhysicalDefMultiple);
            }
            else
            {
                damageOfBroken = (int)(attack * mAttackGamObj.CAttack.Data.MagicAttackMultiple - denenceOfBreak * underAttackModelGo.CAttack.Data.MagicDefMultiple);
            }
        }


        // Both values are floored at the attacker's Str for physical attacks or Int otherwise, so
        // high defence cannot push them below that.
        if (m_iAttackType == EAttackType.E_PHYSICS)
        {
            if (damage < (int)mAttackGamObj.CAttack.Data.Str)
            {
                damage = (int)mAttackGamObj.CAttack.Data.Str;
            }

            if (damageOfBroken < (int)mAttackGamObj.CAttack.Data.Str)
            {
                damageOfBroken = (int)mAttackGamObj.CAttack.Data.Str;
            }
        }
        else
        {
            if (damage < (int)mAttackGamObj.CAttack.Data.Int)
            {
                damage = (int)mAttackGamObj.CAttack.Data.Int;
            }
            if (damageOfBroken < (int)mAttackGamObj.CAttack.Data.Int)
            {
                damageOfBroken = (int)mAttackGamObj.CAttack.Data.Int;
            }
        }

        ////人物攻击系数
        damage = (int)(damage * ((modelBullet.NormalDam + ((mLevel - 1) * modelBullet.LvNormalDam)) / (float)G_VALUE.VALUE10000) + modelBullet.NormalDamNum + ((mLevel - 1) * modelBullet.LvNormalDamNum));

        // By now damage is scaled by the template: percent (NormalDam +
        // (level−1)·LvNormalDam)/10000 plus flat NormalDamNum + (level−1)·LvNormalDamNum. Example:
        // 400 at level 3 with 12000, 500, 20 and 5 gives 400 × 1.3 + 20 + 10 = 550.
        if (broken)
        {
            damageOfBroken = (int)(damageOfBroken * ((modelBullet.NormalDam + ((mLevel - 1) * modelBullet.LvNormalDam)) / (float)G_VALUE.VALUE10000) + modelBullet.NormalDamNum + ((mLevel - 1) * modelBullet.LvNormalDamNum));

            // Records the extra damage armour break produced; BaseDamage later subtracts it.
            mCacheDamageRecord.PoFangDamgage = damage - damageOfBroken;
        }

        //怪物的攻击系数
        if (!broken)
        {
            // Block is only rolled when armour break did not trigger; its chance is target Ward
            // divided by the same kind of configured factor.
            float denomForGeDang = 1;

            if (underAttackModelGo.ActorType == 1
            || underAttackModelGo.ActorType == 2
            || underAttackModelGo.ActorType == 3)
            {
                denomForGeDang = CPlayerConfig.Instance.MonsterGeDangProbabilityReduceTimes;
            }

            int denomProbabilityReduceForGeDang = (int)((int)underAttackModelGo.CUnderAttack.Data.Ward / denomForGeDang);

            if (UnityEngine.Random.Range(1, (int)G_VALUE.VALUE10000) < denomProbabilityReduceForGeDang)//判断是否触发格挡
            {
                // A block subtracts WardDam and adds it to the target's own blocked total.
                damage -= (int)(underAttackModelGo.CUnderAttack.Data.WardDam);

                underAttackModelGo.CDamageRecord.GeDangDefend += (int)underAttackModelGo.CUnderAttack.Data.WardDam;

                // Queues effect type 1 on the target.
                PlayAttackEffect(underAttackModelGo, 1);//如果攻击者存在
            }
        }

        // The floor is applied again because blocking may have dropped damage below it.
        if (m_iAttackType == EAttackType.E_PHYSICS)
        {
            if (damage < (int)mAttackGamObj.CAttack.Data.Str)
            {
                damage = (int)mAttackGamObj.CAttack.Data.Str;
            }
        }
        else
        {
            if (damage < (int)mAttackGamObj.CAttack.Data.Int)
            {
                damage = (int)mAttackGamObj.CAttack.Data.Int;
            }
        }
        // BaseDamage leaves out the armour-break bonus.
        mCacheDamageRecord.BaseDamage = damage - mCacheDamageRecord.PoFangDamgage;


        // Element damage is skipped in Escort mode; otherwise it is added here and may set an
        // element effect type.
        if (Client.CurrentScene.PveMoreType != (int)PveMoreEnum.Escort)
            damage += HandleElementsDamage(mAttackGamObj, underAttackModelGo, modelBullet, ref damageEffectType);

        //暴击
        float denomCrt = 1;

        // Crit chance is (attacker Crt minus target Tenacity) divided by the configured factor for
        // actor types 1 to 3.
        if (underAttackModelGo.ActorType == 1
            || underAttackModelGo.ActorType == 2
            || underAttackModelGo.ActorType == 3)
        {
            denomCrt = CPlayerConfig.Instance.MonsterBaoJiProbabilityReduceTimes;
        }

        int denomProbabilityReduceForCrt = (int)(((int)mAttackGamObj.CAttack.Data.Crt - (int)underAttackModelGo.CAttack.Data.Tenacity) / denomCrt);


        if (UnityEngine.Random.Range(1, (int)G_VALUE.VALUE10000) < denomProbabilityReduceForCrt)//判断是否触发暴击
        {
            //减去基础伤害
            int baseDamage = damage;

            // Crit deals 1.5× plus CrtDam, and the record keeps only the added part. Example: 600
            // with CrtDam 100 becomes 1000, recorded as 400.
            damage = (int)(damage * 1.5f + (int)mAttackGamObj.CAttack.Data.CrtDam);

            mCacheDamageRecord.BaoJiDamage = (int)(baseDamage * 0.5f + (int)mAttackGamObj.CAttack.Data.CrtDam);


            PlayAttackEffect(mAttackGamObj, 2);//如果攻击者存在

            damageEffectType = DamageEffectType.MyBaoJi;
        }

        // update luck value
        float rndLuckValue = UnityEngine.Random.Range(0.9f, 1.1f);
        // A random factor between 0.9 and 1.1 applies to every hit.
        damage = (int)(damage * rndLuckValue);


        // update increase damage percent
        float incDamagePercentCof = 1 + ((int)mAttackGamObj.CAttack.Data.IncDamagePer / (float)G_VALUE.VALUE10000);
        // IncDamagePer and DecDamagePer are in ten-thousandths; reduction is clamped so at least
        // 10% remains. Example: DecDamagePer 9500 gives 0.05, raised to 0.1.
        float decDamagePercentCof = 1 - ((int)underAttackModelGo.CUnderAttack.Data.DecDamagePer / (float)G_VALUE.VALUE10000);

        if (decDamagePercentCof <= 0.1f)
        {
            decDamagePercentCof = 0.1f;
        }

        // Example: 1000 × 1.2 × 0.8 = 960 with IncDamagePer 2000 and DecDamagePer 2000.
        damage = (int)(damage * incDamagePercentCof * decDamagePercentCof);


        // For Sprites attackers of either mercenary type the final damage is stored as mercenary
        // damage.
        if (mAttackGamObj.ModelPlayer.Type == (int)RoleType.Sprites)
        {
            if (mAttackGamObj.ModelPlayer.MercenaryType == PlayersType.MyMercenary)
            {
                mCacheDamageRecord.MercenaryDamage = damage;
            }
            else if (mAttackGamObj.ModelPlayer.MercenaryType == PlayersType.EnemyMercenary)
            {
                mCacheDamageRecord.MercenaryDamage = damage;
            }
        }

        // The record is scaled by the same random and percent factors so its parts match the final
        // damage, then added to the attacker's record; for Sprites attackers this happens only in
        // Boss mode.
        if (mAttackGamObj.ModelPlayer.Type != (int)RoleType.Sprites)
        {
            mCacheDamageRecord.MultiplyRate(rndLuckValue * incDamagePercentCof * decDamagePercentCof);

            mAttackGamObj.CDamageRecord += mCacheDamageRecord;
        }
        else if (Client.CurrentScene.PveOne_Type == (int) Pve1Type.Boss)
        {
            mCacheDamageRecord.MultiplyRate(rndLuckValue * incDamagePercentCof * decDamagePercentCof);

            mAttackGamObj.CDamageRecord += mCacheDamageRecord;
        }

        // Any zero or negative result is logged and raised to 1.
        if (damage <= 0)
        {
            LKDebug.LogError("The damage is negative or zero which is wrong! check it!");
            damage = Mathf.Max(damage, 1);
        }

        // 攻击者吸收生命
        int kickLife = 0;

		// Attacker life steal is a flat KickHp times its multiple plus SuckHp ten-thousandths of
		// the damage. Example: 1000 damage with SuckHp 500 and KickHp 10 × 2 gives 50 + 20 = 70.
		if ((int)mAttackGamObj.CAttack.Data.KickHp > 0)
        {
        	kickLife = (int)((int)mAttackGamObj.CAttack.Data.KickHp * mAttackGamObj.CAttack.Data.KickHpMultiple);
        }
        		
        if (damage > 0 && (int)mAttackGamObj.CAttack.Data.SuckHp > 0)
        {
        	kickLife += (int)(damage * ((int)mAttackGamObj.CAttack.Data.SuckHp / (float)G_VALUE.VALUE10000));
        }
			
        // Only the largest value across targets in this round is kept, applied later by
        // CheckAttack.
        if (kickLife > 0)
        {
            mOnceMaxAttackHPBack = Mathf.Max(mOnceMaxAttackHPBack, kickLife);
        }

        // 被攻击者可能的吸生命
        kickLife = 0;

        // The target heals itself a flat DefHp times its multiple on every hit it takes.
        if ((int)underAttackModelGo.CAttack.Data.DefHp > 0)
        {
            kickLife = (int)((int)underAttackModelGo.CAttack.Data.DefHp * underAttackModelGo.CAttack.Data.DefHpMultiple);
        }


        if (kickLife > 0)
        {
            underAttackModelGo.CUnderAttack.AddLife(kickLife, 0, true, 1, DamageEffectType.Undefined, 0L);
        }

		// Reflected damage is applied to the attacker immediately as a negative life change tagged
		// with the target's session id.
		if ((int)underAttackModelGo.CAttack.Data.DefDam > 0)
        {
        	int hpBack = (int)((int)underAttackModelGo.CAttack.Data.DefDam * underAttackModelGo.CAttack.Data.DefDamMultiple);
			
        	mAttackGamObj.CUnderAttack.AddLife(-hpBack, 0, true, 0, DamageEffectType.Undefined, underAttackModelGo.SessionId);
		}
			

        // 被击飞
        if (underAttackModelGo.CAction.CurrStatus == ActionControl.STATE_DROPMOVE)
        {
            // A target in the drop-move state is knocked up in the bullet's facing at BulletHeight
            // unless one of the bullet's buffs has id 12000 or 13000.
            bool hasBuff = false;
            for (int i = 0; i < m_lBuffers.Length; i++)
            {
                if (m_lBuffers[i] != null && (m_lBuffers[i].Id == 12000 || m_lBuffers[i].Id == 13000))
                {
                    hasBuff = true;
                    break;
                }
            }

            if (!hasBuff)
            {
                underAttackModelGo.CUnderAttack.UnderAttackFly(0, 0, FaceDir, BulletHeight);
            }
        }

        // Hands the final damage, effect type, intersection rectangle and level to the target.
        underAttackModelGo.CUnderAttack.UnderAttack(damage,
                                                    this, modelBullet,
                                                    damageEffectType, attackArea, mLevel);
    }


    /// <summary>
    /// 得到攻击源的攻击特效位置
    /// </summary>
    /// <param name="gamObj">攻击源</param>
    /// <returns></returns>
    private Vector3 GetAttackEffectPos(ModelGameObject gamObj)
    {
        // Effects sit at the target's feet raised by its AABB height; a null target gives the
        // origin.
        if (gamObj != null)
        {
            Vector3 pos = gamObj.GObject.transform.position;

            pos.y += gamObj.CAction.GetAABBHeight();

            return pos;
        }

        return Vector2.zero;
    }
	

	/// <summary>
	/// Depth first follows the movable-object rule for the current range, then a template with an
	/// effect id may override it.
	/// </summary>
	private void UpdateDepth()
	{
		if(m_sRender != null)
		{
            m_Range = LevelMgr.gMoveRange;

            DepthRangeDefine.UpdateMovableObjectDepth(m_sRender, m_Range);

            ModelBullet modelBullet = m_sSceneControl.BattleCacheContainer.GetModelBullet(mBulletId, m_CAttack.SessionId);

			if(modelBullet != null && modelBullet.Effect_Id > 0)
			{
	            m_sRender.depth = EffectDepthTypeDefine.GetDepthWithEffectId(modelBullet.Effect_Id, m_sRender.depth); 
			}
		}
	}
	
	
	/// <summary>
	/// Configures the bullet from the template and creation data and starts it. mModelBulletCreate
	/// must be set before SetBeginMoveSpeed and JudgeIsMove read it, and timing fields before
	/// PlayBulletEffect restarts the clock.
	/// </summary>
	public void CreateBullet(ModelBullet bullet,ModelGameObject AttackObj, int TargetType,int attackType, int level,
        int dir, float x, float y, bool isCheck, ModelBulletCreate modelBulletCreate,float angle, ModelBuffer[] buffers, AttackControl cattack)
	{
        // Bullets checked locally in PvP, or PvE with messaging, report stops and target changes
        // to other clients.
        if (SceneControl.mSelf.SceneType == (int) SceneTypeEnum.EST_PVP ||
            (SceneControl.mSelf.SceneType == (int) SceneTypeEnum.EST_PVE &&
             SceneControl.mSelf.NeedSendMessageInPveMore))
        {
            if (isCheck)
            {
                NeedSendMsg = true;
            }
        }
		
		mFollowedGo = null;
		mBulletId = bullet.Id;
		mModelBulletCreate = modelBulletCreate;
		m_CAttack = cattack;
		Working = true;		
		mAttackGamObj = AttackObj;
		GroupType = TargetType;
		
        // Only x and y are replaced; z keeps the object's current value.
        Vector3 pos = transform.position;
        pos.x = x;
        pos.y = y;
        
		transform.position = pos;
		
		UpdateDepth();

        m_iUAEffectId = bullet.UA_Effect_Id;

		FaceDir = dir;
		
		mLevel = level;
		
		m_iAttackType = attackType;
		
        m_bCheckClear = true;
        FaceDir = dir;
        // Uses mModelBulletCreate, assigned a few lines above.
        SetBeginMoveSpeed(angle, FaceDir);
        if (bullet.Check_Clear <= 0)
        {
            m_bCheckClear = false;
        }
		
        m_lBuffers = buffers;

        m_bIsCheck = isCheck;

        // Example: Stop_Time 0.3 and Period 2 give 2.3 seconds, or 3.3 when this client does not
        // check hits.
        m_fWaitMoveTime = bullet.Stop_Time;
        m_fPeriod = bullet.Period + m_fWaitMoveTime;
        if (!m_bIsCheck)// 客户端不计算子弹命中时，设置子弹的消逝时间比服务器时间长一点，避免忘记删除这个bullet.
        {
            m_fPeriod += ExtraTimeForServer;
        }
        // Hit checks begin Check_Time after the delay ends.
        mBeginCheckTime = bullet.Check_Time + m_fWaitMoveTime;

        // 在end_time驻留结束后，结束检测碰撞，播放消失特效，然后在period结束的时候才消失
        mEndCheckTime = bullet.End_Time < 0 ? m_fPeriod : bullet.End_Time + m_fWaitMoveTime;

        // A negative End_Time on the line above keeps checks running until the end of life.
        m_iCheckCount = bullet.Check_Count;
        m_fInterval = bullet.Interval;
        m_iAreaId = bullet.Area_Id;
        m_iEndEffectId = bullet.End_Effect_Id;
        m_iNext = bullet.Next;

        // PlayBulletEffect sets this again, so an effect that takes time to start does not shorten
        // the life.
        m_fStartTime = Time.time;
        // Equivalent to: checked locally, or the template asks for the effect to show anyway.
        if ((m_bIsCheck == false && bullet.Effect_Show == 1) || m_bIsCheck == true)
        {
            // 客户端 bullet界面播放效果
            PlayBulletEffect(bullet.Effect_Id);
        }

        // A bullet with zero speed and zero acceleration never moves unless homing sets mCanMove.
        JudgeIsMove(mModelBulletCreate.Speed, mModelBulletCreate.Add_Speed);

        m_iBullets_clear = bullet.Bullets_clear;
        
		// Activates and shows the object last, after all state is in place.
		VisibleWithActiveSet = true;
	}


    /// <summary>
    /// 判断该子弹是否可以移动
    /// </summary>
    /// <param name="speed">子弹移动速度</param>
    private void JudgeIsMove(float speed,int addSpeed)
    {
        // True when either the start speed or the acceleration is non-zero.
        mCanMove = false;
        if (speed != 0 || addSpeed != 0)
        {
            mCanMove = true;
        }
    }


    
	/// <summary>
	/// 计算本人使用子弹的初始移动速度
	/// </summary>
	/// <param name="angle"></param>
	/// <param name="dir"></param>
	private void  SetBeginMoveSpeed(float angle, int dir)
    {
		// Angle is in degrees and dir mirrors the x part. Example: angle 30, dir −1, Speed 100
		// give velocity (−86.6, 50).
		mMoveSpeed = UnityEngine.Vector3.zero;
		mMoveDir = new Vector3(dir * Mathf.Cos((float) (Mathf.PI / 180.0f) * angle), Mathf.Sin((float) (Mathf.PI / 180.0f) * angle), 0);
		// With zero speed but non-zero acceleration the velocity stays zero and UpdateDeltaMove
		// accelerates along mMoveDir.
		if(!Mathf.Approximately(mModelBulletCreate.Speed, 0) || mModelBulletCreate.Add_Speed != 0)
		{	
            mMoveSpeed.x = dir * Mathf.Cos((float) (Mathf.PI / 180.0f) * angle) * mModelBulletCreate.Speed;
            mMoveSpeed.y =  Mathf.Sin((float) (Mathf.PI / 180.0f) * angle) * mModelBulletCreate.Speed;
		}
    }
    #endregion

    /// <summary>
    /// 根据index获取字典中的游戏对象
    /// </summary>
    /// <param name="index"></param>
    /// <param name="list"></param>
    /// <returns></returns>
    public ModelGameObject GetGameObjs(int index, Dictionary<long, ModelGameObject> list)
    {
        // Returns the index-th value in the dictionary's enumeration order, or null when the index
        // is out of range or the dictionary is null.
        if (list != null && index >= 0 && index < list.Count)
        {
            int i = 0;

            foreach (var mb in list.Values)
            {
                if (i == index)
                {
                    return mb;
                }
                i++;
            }
        }
        return null;
    }


    // 播放动作
    private void PlayBulletEffect(int effectId)
    {
        // 当缓存动画被清除后，重新加载动画数据
        if (m_sAnimation == null)
        {
            // Reloaded because DestoryAll may have released the animation reference.
            m_sAnimation = GetComponent<SpriteAnimation>();
        }

        // An unknown effect hides the bullet instead of playing.
        ModelEffect model = GetMEffect(effectId);
        if (model != null)
        {
            if (m_sRender == null)
            {
                m_sRender = GetComponent<SpriteRenderer>();
            }

            // Only additive and alpha-blend modes are mapped; any other mode leaves the renderer's
            // mode unchanged.
            switch (model.RenderMode)
            {
                case (int)EasyMotion2D.SpriteRenderMode.Additive:
                    m_sRender.renderMode = RRenderModelAsset.RenderMode.m_Additive;
                    break;

                case (int)EasyMotion2D.SpriteRenderMode.AlphaBlend:
                    m_sRender.renderMode = RRenderModelAsset.RenderMode.m_AlphaBlend;
                    break;
            }


            m_sAnimation.StopAll();
			
			// Resets the cached root-height transform so the next pose update looks it up in the
			// new animation.
			RegEffectHeightHandler();
			
            // 特殊处理，比例尺现在的动画参数
            m_sRender.scaleFactor = model.Zoom;

            m_sAnimation.Play(model.Name);
            // One immediate update positions the first frame before it is drawn.
            m_sAnimation.Update(); //解决第一帧位置不对问题

            // 显示当前动画
            this.Visible = true;
        }
        else
        {
            this.Visible = false;
        }
        // Depth is refreshed whether or not an effect was found.
        this.UpdateDepth();
        // 开始生存时间
        m_fStartTime = Time.time;
    }


	
	
	/// <summary>
	/// Ends the bullet without a network message and without spawning a follow-up, but still plays
	/// the end effect.
	/// </summary>
	public void Clear()
	{
        mCanMove = false;
        if(m_sAnimation != null && m_sAnimation.isPlaying)
		{ 
			m_sAnimation.StopAll();
		}
		
		PlayEndEffect();
        
        Working = false;
		
		VisibleWithActiveSet = false;
	}
	
	/// <summary>
	/// Order matters: the clear message goes out first, then the end effect and the follow-up spawn
	/// use the current position and height before the bullet is deactivated.
	/// </summary>
	public void Stop()
	{
		if (NeedSendMsg)
		{
			CClientSendMessage.SendBulletClear(SessionId, SceneControl.mSelf.CurBulletSessionID, m_iNext);
		}
		
		mCanMove = false;
		if(m_sAnimation != null && m_sAnimation.isPlaying)
		{ 
			m_sAnimation.StopAll();
		}
		
		PlayEndEffect();
		// Follow-ups spawn only where hits are checked, so a visual-only copy never duplicates
		// them; the scene's bullet session id is passed by reference.
		if (m_iNext > 0 && m_bIsCheck == true)
		{
			m_CAttack.CreatEmitter(m_iAttackType,FaceDir,m_iNext, transform.position.x, transform.position.y, BulletHeight, ref SceneControl.mSelf.CurBulletSessionID);
		}
		
		Working = false;
		
        VisibleWithActiveSet = false;
		
		mFollowedGo = null;
	}

    /// <summary>
    /// Stop driven by a message: the next id is stored but nothing is sent and no follow-up is
    /// spawned here.
    /// </summary>
    public void StopMsg(long startBulletSessionID,int iNext)
    {
        m_iNext = iNext;

        mCanMove = false;
        if (m_sAnimation != null)
        {
            m_sAnimation.StopAll();
        }

        PlayEndEffect();
        
        Working = false;

        VisibleWithActiveSet = false;

        mFollowedGo = null;
    }
	
    /// <summary>
    /// Animation-event form of the end effect; zeroing the id keeps a later Stop or Clear from
    /// playing it a second time.
    /// </summary>
    private void PlayEndEffect(SpriteAnimationEvent evt)
    {
        PlayEndEffect();
		m_iEndEffectId = 0;
    }

    /// <summary>
    /// Reuses the cached definition when the id matches; otherwise fetches it and replaces the
    /// cache.
    /// </summary>
    private ModelEffect GetMEffect(int effectId)
    {
        if (m_MEffect != null && m_MEffect.Id == effectId)
        {
            return m_MEffect;
        }

        m_sSceneControl = SceneControl.mSelf;
		
        m_MEffect = m_sSceneControl.BattleCacheContainer.GetModelEffect(effectId);
		
		return m_MEffect;
    }

   
    /// <summary>
    /// 播放消失特效
    /// </summary>
    private void PlayEndEffect()
    {
        // Played at the bullet's position, facing, height and current render depth.
        if (m_iEndEffectId > 0)
        {
            m_sSceneControl = SceneControl.mSelf;
            EffectControl cEffect = m_sSceneControl.GetCEffect(m_iEndEffectId,true);
            if (cEffect != null)
            {
                cEffect.EffectHeight = BulletHeight;
                cEffect.PlayEffect(m_iEndEffectId, FaceDir, transform.position.x, transform.position.y, m_sRender.depth, null,false);
            }
        }
    }

    public bool IsExistEffect(string effectName)
    {
        // A null or empty name counts as present.
        if (string.IsNullOrEmpty(effectName))
        {
            return true;
        }
        if (m_sAnimation != null && m_sClipNames != null)
        {
            return m_sClipNames.Contains(effectName);
        }

		return false;
    }
	
	public void AddEffectClip(string actionName)
    {
        if (m_sAnimation == null)
        {
            m_sAnimation = GetComponent<SpriteAnimation>();
        }

        // The clip is added and its name recorded only when loading from the bundle returns a
        // SpriteAnimationClip.
        string assetPath = BundleManager.GetDownLoadAssetPath(actionName);
        SpriteAnimationClip clip = Singleton<Client>.Instance.BundleManager.LoadBundleResource(assetPath, string.Empty, true, typeof(UnityEngine.Object)) as SpriteAnimationClip;
        if (clip != null)
        {
            m_sAnimation.AddClip(clip, actionName);

            if (m_sClipNames == null)
            {
                m_sClipNames = new List<string>();
            }

            m_sClipNames.Add(actionName);
        }
    }
	


    // 服务器强制给子弹换目标，注意同时可能会改变子弹速度
    public void ChangeTargetFromServer(long targetSessionId, Vector3 moveSpeed)
    {
        // Replaces the speed first; MoveToTarget then keeps its magnitude and turns it toward the
        // new target, or leaves it as sent when there is no target.
        ModelGameObject targetBeAttacked = SceneControl.mSelf.GetModelGo(targetSessionId);
        mFollowedGo = targetBeAttacked;
        mMoveSpeed = moveSpeed;
        MoveToTarget();
    }

    private void ScreenShakeHandler(SpriteAnimationEvent evt)
    {
        // The event's string names a shake asset under CommonData/ScreenShake/ and its float
        // scales it.
        ScreenShake_Impl("CommonData/ScreenShake/" + evt.stringParameter, evt.floatParameter);
    }


    private void ScreenShake_Impl(string name, float shakeScale)
    {
        if (mScreenShake != null)
        {
            mScreenShake.Load(name);
            mScreenShake.Apply(name, shakeScale);
			
			// Also triggers the plugin's hit feedback whenever a shake plays.
			PluginTool.Instance.HitHard();
        }
    }

    /// <summary>
    /// Removes the pose handler, releases animation and clip names, then destroys the GameObject.
    /// </summary>
    public void DestoryAll()
    {
        if (m_sAnimation != null)
        {
            m_sAnimation.ClearComponentUpdateHandler(SpriteAnimationComponentUpdateType.PoseToAnimation);
            m_sAnimation.Clear();
            m_sAnimation = null;
        }
		

        if (m_sClipNames != null)
        {
            for (int i = 0; i < m_sClipNames.Count; i++)
            {
                m_sClipNames[i] = null;
            }
            m_sClipNames.Clear();
            m_sClipNames = null;
        }


        if (mScreenShake != null)
        {
            mScreenShake = null;
        }
		
        Destroy(gameObject);
    }

    private void AudioHandler(EasyMotion2D.SpriteAnimationEvent evt)
    {
        // A sound name takes priority over an attached audio clip.
        if (!string.IsNullOrEmpty(evt.stringParameter))
        {
            BackMusic.Instance.PlayShortSound(evt.stringParameter);
        }
        else if (evt.objectReferenceParameter != null)
        {
            BackMusic.Instance.PlayShortSound(evt.objectReferenceParameter as AudioClip);
        }
    }
   
    /// <summary>
    /// Clearing here forces a fresh lookup on the next pose update.
    /// </summary>
    private void RegEffectHeightHandler()
    {
        mEffectRootHeightTrans = null;
    }

    private void UpdateEffectHeightHandler(SpriteAnimation anim)
    {
        if (mEffectRootHeightTrans == null)
        {
            mEffectRootHeightTrans = SpriteRender.GetSpriteTransform(ActionControl.AnimRootHeightCompName);
        }


        // Writes the bullet's height into the root-height transform every pose update so the
        // effect is drawn at that height.
        mEffectRootHeightTrans.position.y = BulletHeight;
    }

    private void UpdateMoveAndSearchTarget()
    {
        // Homing and target search run only when the creation data defines a search area.
        if (mModelBulletCreate.RandomSearchTargetAreaType > 0)
        {
            if (mFollowedGo != null)// 追踪目标
            {
                // The target is dropped when it is dead or, where hits are checked here, when it
                // has left the search area.
                if ((m_bIsCheck && !SceneControl.mSelf.AreaMathControl.IsTargetInArea(
                        mModelBulletCreate.RandomSearchTargetAreaType, mFaceDir, mCachedTrans.position, BulletHeight,
                       mFollowedGo)) ||
                    mFollowedGo.IsDead)
                {
                    // Magnitude is read before y and z are zeroed, so the bullet keeps its speed
                    // but flies straight horizontally. Example: (3, 4, 0) facing left becomes (−5,
                    // 0, 0).
                    mMoveSpeed.x = mMoveSpeed.magnitude * FaceDir;
                    mMoveSpeed.y = mMoveSpeed.z = 0;
                    mCanMove = true;
                    mFollowedGo = null;

                    if(NeedSendMsg)
                    {
                        CClientSendMessage.SendBulletChangeTarget(SessionId, 0, mMoveSpeed);
                    }
                }
                else if (!SceneControl.mSelf.AreaMathControl.IsInCubeArea(mCachedTrans.position, BulletHeight,
                                                                    mFollowedGo.GObject.transform.position,
                                                                     mFollowedGo.CAction.ObjectHeight,
                                                                     (int)mFollowedGo.CMove.Data.Collider_Width,
                                                                     (int)mFollowedGo.CMove.Data.Collider_Deep,
                                                                     (int)mFollowedGo.CMove.Data.Collider_Height, 0))
                {
                    // Outside the target's collider cube the bullet steers toward it.
                    MoveToTarget();
                }
                else
                {
                    // Inside the cube the bullet stops moving and stays with the target.
                    mCanMove = false;
                }
            }

            // 子弹如果是穿透类型，重新寻找目标
            if (m_bIsCheck && mFollowedGo == null)
            {
                // Only locally checked bullets without a target search again.
                ModelBullet modelBullet = SceneControl.mSelf.BattleCacheContainer.GetModelBullet(mBulletId, m_CAttack.SessionId);
                // 只有怪物子弹可以找怪物
                if (modelBullet.TargetClass == 0)
                {
                    // Keeps the nearest hostile in the search area, measuring distance including
                    // height.
                    float fMinDistance = float.MaxValue;
                    // 在对面怪物中找距离最近的怪物
                    var it = SceneControl.mSelf.ModelGoDicEnumerator;
                    while (it.MoveNext())
                    {
                    	ModelGameObject ugo =it.Current.Value;
                        if (ugo.Valid 
                            && ugo.CAction.CurrStatus != ActionControl.STATE_SCENE_PLAY
                            && SceneControl.mSelf.IsBelongToCurrentOrder(ugo)
                            && SceneControl.IsHostility(GroupType, ugo.GroupType) &&
                                SceneControl.mSelf.AreaMathControl.IsTargetInArea(
                                mModelBulletCreate.RandomSearchTargetAreaType, mFaceDir, mCachedTrans.position, BulletHeight,
                                ugo))
                        {
                            float fDist = AreaMath.GetDistanceWithHeight(mCachedTrans.position, BulletHeight,
                                                                                                   ugo.GObject.transform.position, ugo.CAction.ObjectHeight);
                            if (fDist < fMinDistance)
                            {
                                fMinDistance = fDist;
                                mFollowedGo = ugo;
                            }
                        }
                    }

                    // Other clients are told about the new target and current velocity.
                    if (mFollowedGo != null && NeedSendMsg)
                    {
                        CClientSendMessage.SendBulletChangeTarget(SessionId, mFollowedGo.SessionId, mMoveSpeed);
                    }
                }
            }
        }
    }


    // 子弹朝着人物移动
    private void MoveToTarget()
    {
        // Without a target the velocity is left as it is.
        if(mFollowedGo == null)
        {
            return;
        }

		Vector3 myPos = mCachedTrans.position;
		
		Vector3 targetPos = mFollowedGo.GObject.transform.position;

        // The direction includes the height difference, so the bullet climbs or descends toward
        // the target's height.
        Vector3 v3 = new Vector3(targetPos.x - myPos.x, targetPos.y - myPos.y, mFollowedGo.CAction.ObjectHeight - BulletHeight);
        v3.Normalize();

        // Speed magnitude is kept; a zero speed stays zero, and a target at the exact same point
        // normalises to a zero vector.
        mMoveSpeed = v3 * mMoveSpeed.magnitude;
        // Facing follows the sign of x, which also mirrors the renderer.
        FaceDir = mMoveSpeed.x >= 0 ? 1 : -1;
        mCanMove = true;

    }


    /// <summary>
    /// 子弹变化移动
    /// </summary>
    private void UpdateDeltaMove()
    {
        if (mCanMove)
        {
            // Acceleration acts along the current velocity, or along the launch direction while at
            // rest.
            Vector3 accelDir = mMoveSpeed == Vector3.zero ? mMoveDir : mMoveSpeed.normalized;
            // Example: speed 100, Add_Speed 50 and a 0.02 s frame give speed 101 and a 2.02 step.
            mMoveSpeed += accelDir * Time.deltaTime * mModelBulletCreate.Add_Speed;
            Vector3 delta = mMoveSpeed * Time.deltaTime;
            MoveBulletDeltaPos(delta);
        }
    }


    private void UpdateAdsorbEnemies()
    {
        // Pulling runs every frame after the start delay, outside the hit-check window too, and
        // only for TargetClass 0.
        if (mModelBulletCreate.AdsorbAreaType > 0)
        {
            ModelBullet modelBullet = SceneControl.mSelf.BattleCacheContainer.GetModelBullet(mBulletId, m_CAttack.SessionId);
            if (modelBullet.TargetClass == 0)
            {
                var it = SceneControl.mSelf.ModelGoDicEnumerator;
                while(it.MoveNext())
                {
                	ModelGameObject ugo =it.Current.Value;

                    if (ugo.Valid 
                        && ugo.CAction.CurrStatus != ActionControl.STATE_SCENE_PLAY
                        && SceneControl.mSelf.IsBelongToCurrentOrder(ugo)
                        && !ugo.CUnderAttack.IsAnyProtecting
                        && SceneControl.IsHostility(GroupType, ugo.GroupType)
                        && m_sSceneControl.AreaMathControl.IsTargetInArea(mModelBulletCreate.AdsorbAreaType, mFaceDir
                                , mCachedTrans.position, BulletHeight,ugo))
                    {
                        float adsorbSpeed = mModelBulletCreate.AdsorbSpeed;

                        // Each target lowers the pull by DrawSubPer ten-thousandths. Example:
                        // AdsorbSpeed 200 with DrawSubPer 2500 gives 150; 10000 or more yields no
                        // pull.
                        adsorbSpeed = mModelBulletCreate.AdsorbSpeed - (int)ugo.ModelPlayer.DrawSubPer / (float)G_VALUE.VALUE10000 * mModelBulletCreate.AdsorbSpeed;

                        if (adsorbSpeed > 0)
                        {
                            ugo.CMove.AdsorbMove(adsorbSpeed, mCachedTrans.position,m_bIsCheck);
                        }
                    }
                }
            }
        }
    }




    /// <summary>
    /// Rolls fire, ice, light and dark in the same way and returns their sum scaled by the bullet's
    /// element coefficients. It may set an element effect type; at the call in ProcessDamage only
    /// armour break can already be set, and a later crit replaces the type.
    /// </summary>
    private int HandleElementsDamage(ModelGameObject attackerModelGo, ModelGameObject underAttackModelGo, ModelBullet bullet, ref DamageEffectType damageEffectType)
    {
        // 攻击人数据
        ModelPlayer attacker = attackerModelGo.CAttack.Data;

        // 被攻击人数据
        ModelPlayer underAttacker = underAttackModelGo.CUnderAttack.Data;

        // 记录buffer
        List<ModelBuffer> needBroadcastEffectBufferList = null;

        // Buffs to broadcast are collected only when this bullet sends network messages.
        if (NeedSendMsg)
        {
            needBroadcastEffectBufferList = new List<ModelBuffer>();
        }


        // 火属性
        int fireDamage = 0;

        // 冰属性
        int iceDamage = 0;

        // 光属性
        int lightDamage = 0;

        // 暗属性
        int darkDmage = 0;

		
        float denom = 1;

        // Actor types 1 to 3 divide every element chance by a configured factor.
        if (underAttackModelGo.ActorType == 1
            || underAttackModelGo.ActorType == 2
            || underAttackModelGo.ActorType == 3)
        {
            denom = CPlayerConfig.Instance.MonsterElementProbabilityReduceTimes;//怪物的初始概率减半
        }
        //====================================================================
        // 火
        //====================================================================
        if ((int)attacker.FireMaster > 0)
        {
            // Element effect ids are 1 fire, 2 ice, 3 light and 4 dark.
            ModelElementEffect modelFire = SceneControl.mSelf.BattleCacheContainer.GetModelElementEffect(1);

            if (modelFire != null)
            {
                float fireAttackerDam = (int)attacker.FireDam * attacker.FireDamMultiple;
                float fireUnderAttackerDef = (int)underAttacker.FireDef * underAttacker.FireDefMultiple;

                // 概觉计算方式：
                // (1 * 攻击者火属性) / （攻击者火属性 + 被攻击者火抗性*2 + 1000）
                float fireProbability = (1 * (float)(int)attacker.FireMaster)/ ((int)attacker.FireMaster + (int) underAttacker.FireImmune * 2 + 1000)/denom;
                // Chance is Master / (Master + 2·Immune + 1000) / factor. Example: Master 1000 and
                // Immune 500 give 1000 / 3000 ≈ 0.33, halved with factor 2.
                if (fireProbability <= 0)
                {
                    fireProbability = 0;
                }
                // 概率计算成功，并且伤害大于0
                if (fireAttackerDam > 0 && UnityEngine.Random.Range(0f, 1f) <= fireProbability)
                {
                    // Element damage is attack minus resistance, floored at 10% of the attack
                    // rounded up. Example: 200 against 250 gives −50, raised to 20.
                    fireDamage = (int)(fireAttackerDam - fireUnderAttackerDef);
                    fireDamage = Mathf.Max(fireDamage, Mathf.CeilToInt(fireAttackerDam * 0.1f));

                    // Buff chance is ElementBuffFactor times the element effect value over the
                    // factor, out of 10000; Random.Range(1, 10001) yields 1 to 10000.
                    int fireBufferProbablity = (int)(attackerModelGo.CAttack.Data.ElementBuffFactor *(int)attacker.FireEffect / denom);
                    if (UnityEngine.Random.Range(1, (int)G_VALUE.VALUE10000 + 1) <= fireBufferProbablity)
                    {
                        // 如果真的有猛火油，还需要点燃几秒，扣除被攻击者的血几秒
                        ProcessElementBuffer(underAttackModelGo.CBuffer, modelFire,
                            fireDamage, attackerModelGo.SessionId, ref needBroadcastEffectBufferList);
                    }
                }
            }
        }

        //====================================================================
        // 冰属性同火属性，上面已经有注释
        //====================================================================
        if ((int)attacker.IceMaster > 0)
        {
            // Same steps as fire with the ice fields.
            ModelElementEffect modelIce = SceneControl.mSelf.BattleCacheContainer.GetModelElementEffect(2);
            if (modelIce != null)
            {
                float iceAttackerDam = (int)attacker.IceDam * attacker.IceDamMultiple;

                float iceUnderAttackerDef = (int)underAttacker.IceDef * underAttacker.IceDefMultiple;

                float iceProbability = (1 * (float)(int)attacker.IceMaster) / ((int)attacker.IceMaster + (int)underAttacker.IceImmune * 2 + 1000)/denom;
                if (iceProbability <= 0)
                {
                    iceProbability = 0;
                }
                if (iceAttackerDam > 0 && UnityEngine.Random.Range(0f, 1f) <= iceProbability)
                {
                    iceDamage = (int)(iceAttackerDam - iceUnderAttackerDef);
                    iceDamage = Mathf.Max(iceDamage, Mathf.CeilToInt(iceAttackerDam * 0.1f));

                    int iceBufferProbablity = (int)(attackerModelGo.CAttack.Data.ElementBuffFactor *(int)attacker.IceEffect / denom);
                    if (UnityEngine.Random.Range(1, (int)G_VALUE.VALUE10000 + 1) <= iceBufferProbablity)
                    {
                        ProcessElementBuffer(underAttackModelGo.CBuffer, modelIce,
                            iceDamage, attackerModelGo.SessionId, ref needBroadcastEffectBufferList);
                    }
                }
            }
        }


        //====================================================================
        // 光属性同火属性，上面已经有注释
        //====================================================================
        if ((int)attacker.LightMaster > 0)
        {
            // Same steps as fire with the light fields.
            ModelElementEffect modelLight = SceneControl.mSelf.BattleCacheContainer.GetModelElementEffect(3);
            if (modelLight != null)
            {
                float lightAttackerDam = (int)attacker.LightDam * attacker.LightDamMultiple;

                float lightUnderAttackerDef = (int)underAttacker.LightDef * underAttacker.LightDefMultiple;

                float lightProbability = (1 * (float)(int)attacker.LightMaster) / ((int)attacker.LightMaster + (int)underAttacker.LightImmune * 2 + 1000)/denom;
                if (lightProbability <= 0)
                {
                    lightProbability = 0;
                }

                if (lightAttackerDam > 0 && UnityEngine.Random.Range(0f, 1f) <= lightProbability)
                {
                    lightDamage = (int)(lightAttackerDam - lightUnderAttackerDef);
                    lightDamage = Mathf.Max(lightDamage, Mathf.CeilToInt(lightAttackerDam * 0.1f));

                    int lightBufferProbablity = (int)(attackerModelGo.CAttack.Data.ElementBuffFactor *(int)attacker.LightEffect / denom);
                    if (UnityEngine.Random.Range(1, (int)G_VALUE.VALUE10000 + 1) <= lightBufferProbablity)
                    {
                        ProcessElementBuffer(underAttackModelGo.CBuffer, modelLight,
                            lightDamage, attackerModelGo.SessionId, ref needBroadcastEffectBufferList);
                    }
                }
            }
        }


        //====================================================================
        // 暗属性
        //====================================================================
        if ((int)attacker.DarkMaster > 0)
        {
            // Same steps as fire with the dark fields.
            ModelElementEffect modelDark = SceneControl.mSelf.BattleCacheContainer.GetModelElementEffect(4);
            if (modelDark != null)
            {
                float darkAttackerDam = (int)attacker.DarkDam * attacker.DarkDamMultiple;

                float darkUnderAttackerDef = (int)underAttacker.DarkDef * underAttacker.DarkDefMultiple;

                float darkProbability = (1 * (float)(int)attacker.DarkMaster) / ((int)attacker.DarkMaster + (int)underAttacker.DarkImmune * 2 + 1000)/denom;
                if (darkProbability <= 0)
                {
                    darkProbability = 0;
                }

                if (darkAttackerDam > 0 && UnityEngine.Random.Range(0f, 1f) <= darkProbability)
                {
                    darkDmage = (int)(darkAttackerDam - darkUnderAttackerDef);
                    darkDmage = Mathf.Max(darkDmage, Mathf.CeilToInt(darkAttackerDam * 0.1f));

                    int darkBufferProbablity = (int)(attackerModelGo.CAttack.Data.ElementBuffFactor *(int)attacker.DarkEffect / denom);
                    if (UnityEngine.Random.Range(1, (int)G_VALUE.VALUE10000 + 1) <= darkBufferProbablity)
                    {
                        ProcessElementBuffer(underAttackModelGo.CBuffer, modelDark,
                            darkDmage, attackerModelGo.SessionId, ref needBroadcastEffectBufferList);
                    }
                }
            }
        }

        //====================================================================
        // 将特殊buffer广播出去
        //====================================================================
        if (needBroadcastEffectBufferList != null)
        {
            // Sent once per hit with every element buff collected above.
            CClientSendMessage.SendBuffers(underAttackModelGo.SessionId, needBroadcastEffectBufferList.ToArray());
        }

        //这里是为了在播暴击或破甲效果的时候，优先播暴击
        if (damageEffectType != DamageEffectType.MyBaoJi && damageEffectType != DamageEffectType.MyPoJia)
        {
            //从这四个属性里面筛选出来最大的，如果不为0，则播几个特效中的一个
            //（如果火属性最大，则展示火属性对应的特效，依此类推）
            int maxDamage = Mathf.Max(fireDamage, iceDamage, lightDamage, darkDmage);
            if (maxDamage > 0)
            {
                // Ties go to fire, then ice, then light, then dark.
                if (maxDamage == fireDamage)
                {
                    damageEffectType = DamageEffectType.FireElement;
                }
                else if (maxDamage == iceDamage)
                {
                    damageEffectType = DamageEffectType.IceElement;
                }
                else if (maxDamage == lightDamage)
                {
                    damageEffectType = DamageEffectType.LightElement;
                }
                else if (maxDamage == darkDmage)
                {
                    damageEffectType = DamageEffectType.DarkElement;
                }
            }
        }


        // The record adds the flat bonus once per non-zero element while the returned total adds
        // it once. Example: 100 fire and 100 ice with flat 50 record 300 but return 250.
        ProcessElementDamageRecord(attackerModelGo, bullet, fireDamage, iceDamage, lightDamage, darkDmage);

        int elementDamage = fireDamage + iceDamage + lightDamage + darkDmage;// 属性攻击的总伤害

        //最后乘于子弹伤害系数

        float buffElePre = (bullet.ElePre + ((mLevel - 1) * bullet.LvElePre)) / (float)G_VALUE.VALUE10000;

        float buffEleDam = bullet.EleDam + ((mLevel - 1) * bullet.LvEleDam);

        // Example: a sum of 300 at level 1 with ElePre 10000 and EleDam 50 returns 350; a zero sum
        // returns 0.
        return elementDamage <= 0 ? 0 : (int)(elementDamage * buffElePre + buffEleDam);
    }

    /// <summary>
    /// Scales each element separately with the same coefficients and adds the results to
    /// mCacheDamageRecord.
    /// </summary>
    private void ProcessElementDamageRecord(ModelGameObject attackerModelGo, ModelBullet bullet, int fireDamage, int iceDamage, int lightDamage, int darkDamage)
    {
        float buffElePre = (bullet.ElePre + ((mLevel - 1) * bullet.LvElePre)) / (float)G_VALUE.VALUE10000;

        float buffEleDam = bullet.EleDam + ((mLevel - 1) * bullet.LvEleDam);

        int fire = fireDamage <= 0 ? 0 : (int)(fireDamage * buffElePre + buffEleDam);

        int ice = iceDamage <= 0 ? 0 : (int)(iceDamage * buffElePre + buffEleDam);

        int light = lightDamage <= 0 ? 0 : (int)(lightDamage * buffElePre + buffEleDam);

        int dark = darkDamage <= 0 ? 0 : (int)(darkDamage * buffElePre + buffEleDam);

        this.mCacheDamageRecord.IceDamage += ice;

        this.mCacheDamageRecord.FireDamage += fire;

        this.mCacheDamageRecord.LightDamage += light;

        this.mCacheDamageRecord.DarkDamage += dark;

    }


    private void ProcessElementBuffer(BufferControl underAttackerBufferControl, ModelElementEffect model,
        int damage, long attackerSessionId, ref List<ModelBuffer> sendBufferList)
    {
        // Fields are set on the returned buffer before it is applied.
        ModelBuffer modelBuffer = SceneControl.mSelf.BattleCacheContainer.GetModelBuffer(model.BuffID);
		
		// Buffs treated as from the server are applied here but never added to the broadcast list.
		bool isFromServer = false;
        if (mAttackGamObj != null && mAttackGamObj.CSkill != null)
        {
            isFromServer = mAttackGamObj.CSkill.NeedHandleBuffersAsFromServer();
        }

        modelBuffer.IsFromServer = isFromServer;

        // The rolled element damage rides along in Param_4.
        modelBuffer.Param_4 = damage;

        // 攻击者先给自己赋上属性效果
        underAttackerBufferControl.ProcessBuffer(modelBuffer, attackerSessionId);

        // 广播出去的buffer需要带属性攻击产生的伤害参数
        if (sendBufferList != null && !isFromServer)
        {
            sendBufferList.Add(modelBuffer);
        }
    }
}
