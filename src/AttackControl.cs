/*
 * Drives one combat unit's attacks, from the attack command through the bullets it spawns to the
 * effect shown when it ends. Attack stores its arguments in one reused command object and hands
 * three callbacks to the action control. ActionBeginHandler copies that command into the
 * current-attack fields and applies its buffers. CreateAllAtackBullets spawns bullets from emitter
 * configuration with increasing session ids. ActionEndHandler plays the end effect, parks it in a
 * three-slot array that Update repositions and expires, then fires the caller's end handler once.
 * The m_bAttacking flag gates new commands until one of these handlers releases it.
 */
using UnityEngine;
public class AttackControl : ControlActionBase
{
	/// <summary>
	/// PushCEffect finds no free slot when all three slots still hold a running effect, and that
	/// effect then plays but is not tracked.
	/// </summary>
	private const int MAX_ENDEFFECTS = 3;
	//公共类 
	public int Level; //攻击等级
	public ModelGameObject mGameObject; //攻击者
	//受保护类
	private int m_iCurrEmitterId;//当前发射器Id
	private int mEndEffectId;//攻击结束时的特效
	/// <summary>
	/// The value is copied from the command in ActionBeginHandler. Bullets created afterwards carry
	/// it, and it also decides whether a create-bullet message is sent.
	/// </summary>
	public bool IsAttackCheck
	{
		get
		{
			return m_bAttackCheck;
		}
	}
	/// <summary>
	/// Set in ActionBeginHandler; GetBaseDmg and CreateAllAtackBullets read it.
	/// </summary>
	private int m_iCurrAttackType;
	private bool m_bAttackCheck;
	/// <summary>
	/// Attack and AddAttackCommand do nothing while this is set. ActionBeginHandler,
	/// ActionEndHandler, StopAttackCmd and ClearAttack clear it.
	/// </summary>
	private bool m_bAttacking;
	/// <summary>
	/// Captured from the command at action begin, then invoked and nulled at action end, so each
	/// attack's end handler runs at most once.
	/// </summary>
	private ModelAttackCommand.DHandlerVoid m_dAttackEndHandler;
	/// <summary>
	/// One instance is overwritten by every Attack call. The m_bAttacking gate keeps a second
	/// Attack from replacing it before ActionBeginHandler has read it.
	/// </summary>
	private ModelAttackCommand mAttackCommand = new ModelAttackCommand();
	private ModelEffect m_mCurrEffect;
	/// <summary>
	/// Slots start null and get an EndEffectModel in PushCEffect. A slot counts as free when its
	/// CEffect is null.
	/// </summary>
	private EndEffectModel[] m_cEffects = new EndEffectModel[MAX_ENDEFFECTS];
	private BufferControl m_cBuffer;//当前战斗对象身上的buffer组件
	/// <summary>
	/// Depends only on profession: 2 for Archer, 1 for anything else. It is independent of
	/// m_iCurrAttackType and is what CreateBulletMsg passes on.
	/// </summary>
	public int AttackType
	{
		get
		{
			int profession = 1;
			if (Data.Profession == (int)Config_Data.ProfessionType.Archer)
			{
				profession = 2;
			}
			return profession;
		}
	}

	void Awake()
	{
		// Start is called directly here. m_cBuffer may come back null when the object has no
		// BufferControl, and ActionBeginHandler checks for that.
		Start();
		m_cBuffer = gameObject.GetComponent<BufferControl>();
	}

	void Update()
	{
		// Each frame, active end effects either expire or follow the unit's bone and depth.
		UpdateEndEffects();
	}

	public void StopAttackCmd()
	{
		m_bAttacking = false;
	}
	/// <summary>
	/// Every field of the shared command is overwritten. A non-null buffers array must have at
	/// least three entries. A null array clears the buffers so the previous attack's buffers are
	/// not applied again.
	/// </summary>
	private void CreateAttackCmd(int attackType, bool attackCheck, int attackStatus, string action, Vector3 dir,
		int endEffectId, int emitterId, int level, ModelBuffer[] buffers, ModelAttackCommand.DHandler attackStartHandler, ModelAttackCommand.DHandlerVoid attackEndHandler)
	{
		mAttackCommand.Action = action;
		mAttackCommand.AttackCheck = attackCheck;
		mAttackCommand.AttackType = attackType;
		mAttackCommand.AttackStatus = attackStatus;
		mAttackCommand.EndEffectId = endEffectId;
		mAttackCommand.EmitterId = emitterId;
		mAttackCommand.Level = level;
		mAttackCommand.Dir = dir;
		mAttackCommand.AttackStartHandler = attackStartHandler;
		mAttackCommand.AttackEndHandler = attackEndHandler;
		if (buffers != null)
		{
			mAttackCommand.Buffer1 = buffers[0];
			mAttackCommand.Buffer2 = buffers[1];
			mAttackCommand.Buffer3 = buffers[2];
		}
		else
		{
			mAttackCommand.ClearBuffers();
		}
	}
	public void Attack(int attackType, bool attackCheck, int attackStatus, string action, Vector3 dir,
		int endEffectId, int emitterId, int level,int moveType,bool canTurnBackWhenSkillMove, ModelBuffer[] buffers, ModelAttackCommand.DHandler attackStartHandler, ModelAttackCommand.DHandlerVoid attackEndHandler)
	{
		if (!m_bAttacking)
		{
			m_bAttacking = true;
			CreateAttackCmd(attackType, attackCheck, attackStatus, action, dir, endEffectId, emitterId, level, buffers, attackStartHandler, attackEndHandler);//创建攻击指令
			// The action control calls these back in order: ActionBeginHandler when the action
			// starts, CreateAllAtackBullets for each emitter event, and ActionEndHandler when the
			// action finishes.
			m_aActionControl.Attack(action, attackStatus, dir,moveType,canTurnBackWhenSkillMove, ActionBeginHandler, CreateAllAtackBullets, ActionEndHandler);
		}
	}

	/// <summary>
	/// Sets the gate and forwards the action without filling mAttackCommand or passing callbacks.
	/// The gate stays set until StopAttackCmd, ClearAttack or one of the handlers clears it.
	/// </summary>
	public void AddAttackCommand(int attackStatus, string action, Vector3 dir, int skillMoveType, bool canTurnBackWhenSkillMove=true)
	{
		if (!m_bAttacking)
		{
			m_bAttacking = true;
			m_aActionControl.AddAttackCommand(action, attackStatus, dir, skillMoveType, canTurnBackWhenSkillMove);
		}
	}

	public void ClearAttack()
	{
		m_bAttacking = false;
	}

	public void AttackPause(int bulletId)
	{
		ModelBullet model = m_sSceneControl.BattleCacheContainer.GetModelBullet(bulletId, SessionId);
		// The pause applies only when the bullet config is found and its PauseTime is positive.
		if (model != null && model.PauseTime > 0)
		{
			base.m_aActionControl.tree.Pause(model.PauseTime);
		}
	}
	public void ActionBeginHandler()
	{
		if (m_aActionControl != null)
		{
			// Only SHOOT or ATTACK statuses take over the command; any other status leaves the
			// current-attack fields unchanged.
			if (m_aActionControl.CurrStatus == ActionControl.ActionStatus.SHOOT || m_aActionControl.CurrStatus == ActionControl.ActionStatus.ATTACK)
			{
				m_iCurrEmitterId = mAttackCommand.EmitterId;
				mEndEffectId = mAttackCommand.EndEffectId;
				m_bAttackCheck = mAttackCommand.AttackCheck;
				m_iCurrAttackType = mAttackCommand.AttackType;
				Level = mAttackCommand.Level;
				if (m_cBuffer != null)
				{
					m_cBuffer.ProcessBuffer(mAttackCommand.Buffer1, 0);
					m_cBuffer.ProcessBuffer(mAttackCommand.Buffer2, 0);
					m_cBuffer.ProcessBuffer(mAttackCommand.Buffer3, 0);
					// Clearing after processing means each command's buffers are applied once,
					// even if this handler fires again for the same command.
					mAttackCommand.ClearBuffers();
				}
				m_dAttackEndHandler = mAttackCommand.AttackEndHandler;
				if (mAttackCommand.AttackStartHandler != null)
				{
					string _action = m_aActionControl.AnimationTreeState;
					float attackDis = m_aActionControl.GetAttackDis();
					mAttackCommand.AttackStartHandler(attackDis, _action, mAttackCommand.Dir);
				}
				// The gate is released once the action starts, so a new Attack can be accepted
				// while the current animation is still playing.
				m_bAttacking = false;
				
			}
		}
	}
	

	private void UpdateEndEffects()
	{
		for (int i = 0; i < m_cEffects.Length; i ++)
		{
			EndEffectModel model = m_cEffects[i];
			if (model != null && model.CEffect != null)
			{
				// Example: BeginTime 10.0 and RunTime 1.5 give an effect that keeps following the
				// unit until Time.time reaches 11.5 and is then stopped.
				if (Time.time - model.BeginTime >= model.RunTime)
				{
					model.CEffect.Stop(true);
					// Nulling CEffect frees the slot for the next PushCEffect.
					model.CEffect = null;
				}
				else
				{
					SetEffectPosition(model.CEffect, model.Data, model.Dir);
					// Keeps the effect's draw depth in step with the unit's sprite each frame.
					model.CEffect.UpdateDepthWithCurrent(SpriteRender.depth);
				}
			}
		}
	}

	public void  setEndEffectsVisibale(bool Visible)
    {
		EndEffectModel model;
        for (int i = 0; i < m_cEffects.Length; i++)
        {
            model = m_cEffects[i];
            if (model != null && model.CEffect != null&&model.CEffect.SpriteRender!=null)
            {
                model.CEffect.SpriteRender.visible = Visible;
            }
        }
    }

	private void SetEffectPosition(EffectControl cEffect, ModelEffect model, int dir)
	{
		if (cEffect != null)
		{
			// z stays the unit's own. With a model, x and y are replaced by the bone position of
			// its Colligation plus the model's X_Dis and Y_Dis offsets.
			Vector3 _position = this.transform.position;
			if (model != null)
			{
				Vector2 bonePos = m_aActionControl.GetSpriteBonePos(model.Colligation);
				_position.x = bonePos.x + model.X_Dis;
				_position.y = bonePos.y + model.Y_Dis;
			}
			cEffect.gameObject.transform.position = _position;
		}
	}
	private void PushCEffect(EffectControl cEffect, ModelEffect data, float time, int dir)
	{
		if (cEffect != null && data !=null)
		{
			int _index = 0;
			EndEffectModel model = null;
			// Stops at the first slot that is null or has a null CEffect. When all slots are busy
			// the loop runs to _index == Length, and the guard below then skips storing.
			for (_index = 0; _index < m_cEffects.Length; _index++)
			{
				model = m_cEffects[_index];
				if (model == null)
				{
					model = new EndEffectModel();
				}
				if (model.CEffect == null)
				{
					break;
				}
			}
			if (model == null)
			{
				model = new EndEffectModel();
			}

			if (_index < m_cEffects.Length)
			{
				model.CEffect = cEffect;
				model.BeginTime = Time.time;
				model.RunTime = time;
				model.Data = data;
				model.Dir = dir;
				// A freshly created model only becomes part of the array here, so a full array
				// keeps its existing entries.
				m_cEffects[_index] = model;
			}
		}
	}

	public void AddStopPointMove(Vector3 vdir, float xSpeed, float ySpeed, Vector3 stopPoint)
	{
		// Only x and y of the stop point are kept; z is dropped.
		Point pos = new Point();
		pos.x = stopPoint.x;
		pos.y = stopPoint.y;
		m_aActionControl.AddStopPointMove(xSpeed,ySpeed, vdir, pos);
	}

	/// <summary>
	/// 得到当前动作方式
	/// </summary>
	public string GetCurrState()
	{
		return m_aActionControl.AnimationTreeState;
	}


	public int GetBaseDmg()
	{
		int dmg = 0;
		// Physics attack is used for E_PHYSICS, magic attack for every other type. The result is
		// cut to an int.
		if (m_iCurrAttackType == EAttackType.E_PHYSICS)
		{
			dmg = (int)m_mData.PhysicsAttack;
		}
		else
		{
			dmg = (int)m_mData.MagicAttack;
		}
		return dmg;
	}


    //最终发射器id等于发射器id加上额外的发射器id 
    /// <param name="addedEmitterId">技能动画事件里附带的子发射器ID -- ModelObjectAttack.mEmitterId</param>
    /// <param name="startSessionID">传入开始的唯一递增的sessionID【有几个子弹，会递增几次】</param>
    public void CreateAllAtackBullets( int addedEmitterId, ref long startSessionID)
	{
		// The final emitter id is the command's base id plus the event's offset. For example, base
		// 1000 plus added 2 gives emitter 1002. A sum of zero or less creates nothing.
		int _realEmitterId = m_iCurrEmitterId + addedEmitterId;
		if (_realEmitterId > 0)
		{
			int _dir = 1;
			// Facing is reduced to a sign: -1 when the action direction's x is negative, 1
			// otherwise, including 0.
			if (m_aActionControl.CurrDir().x < 0)
			{
				_dir = -1;
			}
			 CreatEmitter(m_iCurrAttackType, _dir, _realEmitterId, base.transform.position.x, base.transform.position.y, m_aActionControl.ObjectHeight,ref startSessionID);
		}
	}
	/// <summary>
	/// 特效播完时
	/// </summary>
	public void ActionEndHandler()
	{
		// The gate is cleared before the effect work, so it is released even when no end effect is
		// configured.
		m_bAttacking = false;
		if (mEndEffectId > 0)
		{
			m_mCurrEffect = GetEffectModel(mEndEffectId);
			if (m_mCurrEffect != null)
			{
				EffectControl cEffect = m_sSceneControl.GetCEffect(mEndEffectId, true);
				if (cEffect != null)
				{
					int _dir = 1;
					if (m_aActionControl.CurrDir().x < 0)
					{
						_dir = -1;
					}

					float _endEffectRunningTime = m_mCurrEffect.Time;
					// Without a bone name, the effect is lifted by the unit's height. With a bone,
					// SetEffectPosition already places it on the bone, so the height is 0.
					if (string.IsNullOrEmpty(m_mCurrEffect.Colligation))
					{
						cEffect.EffectHeight = m_aActionControl.ObjectHeight; 
					}
					else
					{
						cEffect.EffectHeight = 0;
					}
					cEffect.PlayEffect(m_mCurrEffect.Id, _dir, base.transform.position.x, base.transform.position.y, m_sRender.depth, _endEffectRunningTime, null,false);

					SetEffectPosition(cEffect, m_mCurrEffect, _dir);

					// Registering the effect lets UpdateEndEffects keep it on the bone and stop it
					// after the effect's configured Time.
					PushCEffect(cEffect, m_mCurrEffect, _endEffectRunningTime, _dir);
				}
			}
		}
		if (m_dAttackEndHandler != null)
		{
			m_dAttackEndHandler();
			m_dAttackEndHandler = null;
		}
	}
	private ModelEffect GetEffectModel(int effectId)
	{
		// Reuses the last end-effect config when the id matches, which avoids a cache lookup on
		// repeated attacks with the same effect.
		if (m_mCurrEffect != null && effectId == m_mCurrEffect.Id)
		{
			return m_mCurrEffect;
		}
		return m_sSceneControl.BattleCacheContainer.GetModelEffect(mEndEffectId);
	}
	public void InitEmitter(int emitterId)
	{
		if (emitterId > 0)
		{
			// Walks the id range emitterId through emitterId + MaxEmitterCountInRange - 1. Missing
			// ids are skipped.
			for (int index = 0; index < ModelEmitter.MaxEmitterCountInRange; index++)
			{
				ModelEmitter modelEmitter = m_sSceneControl.BattleCacheContainer.GetModelEmitter(emitterId + index, SessionId);
				if (modelEmitter != null)
				{
					ModelBulletCreate bulletCreateModel = m_sSceneControl.BattleCacheContainer.GetModelBulletCreate(modelEmitter .BulletCreate1,SessionId);
					if (bulletCreateModel != null)
					{
						// The returned model is discarded, so the call is made only for what
						// GetModel does inside AreaMathControl.
						m_sSceneControl.AreaMathControl.GetModel(bulletCreateModel.RandomSearchTargetAreaType);
					}
					bulletCreateModel = m_sSceneControl.BattleCacheContainer.GetModelBulletCreate(modelEmitter.BulletCreate2,SessionId);
					if (bulletCreateModel != null)
					{
						m_sSceneControl.AreaMathControl.GetModel(bulletCreateModel.RandomSearchTargetAreaType);
					}
					ModelBullet modelBullet = m_sSceneControl.BattleCacheContainer.GetModelBullet(modelEmitter.Bullet_Id_1,SessionId);
					if (modelBullet != null)
					{
						InitBullet(modelBullet);
					}
					modelBullet = m_sSceneControl.BattleCacheContainer.GetModelBullet(modelEmitter.Bullet_Id_2,SessionId);
					if (modelBullet != null)
					{
						InitBullet(modelBullet);
					}
				}
			}
		}
	}
	public void InitBullet(ModelBullet model)
	{
		// A missing effect name is resolved once from the effect config and written back onto the
		// bullet model, so later lookups see the name directly.
		if (string.IsNullOrEmpty(model.Effect_Name))
		{
			ModelEffect modelEffect = m_sSceneControl.BattleCacheContainer.GetModelEffect(model.Effect_Id);
			if (modelEffect != null)
			{
				model.Effect_Name = modelEffect.Name;
			}
		}
		m_sSceneControl.GetBulletControl(model.Effect_Name);
		m_sSceneControl.AreaMathControl.GetModel(model.Area_Id);
	}

	public bool IsOnceLocation(Vector3 vLocation)
	{
		float dis = AreaMath.GetDis(vLocation, this.gameObject.transform.position);
		// Example: with speeds 2 and 0 and a deltaTime of 0.02, the threshold is 0.12. The unit
		// counts as arriving at the location when it is closer than about three frames of
		// movement.
		float speedX = m_aActionControl.Speed_Xdir * Time.deltaTime * 3f;
		float spedY = m_aActionControl.Speed_Ydir * Time.deltaTime * 3f;
		if (dis < Mathf.Sqrt(speedX * speedX + spedY * spedY))
		{
			return true;
		}
		return false;
	}

	public int GetCurrDir()
	{
		// A zero x direction counts as facing right and returns 1.
		if (m_aActionControl.CurrDir().x < 0)
		{
			return -1;
		}
		else
		{
			return 1;
		}
	}

    /// <param name="dir">方向</param>
    /// <param name="x">位置</param>
    /// <param name="y">位置</param>
    /// <param name="height">子弹从某个高度发出</param>
    /// <param name="startBulletSessionID">传入开始的唯一递增的sessionID【有几个子弹，会递增几次】</param>
    public void CreatEmitter(int attackType, int dir, int emitterId, float x, float y, float height, ref long startBulletSessionID )
	{
		if (emitterId > 0)
		{
			// Both bullet groups share the same session-id counter, so the second group's ids
			// continue where the first group's ended.
			ModelEmitter model = m_sSceneControl.BattleCacheContainer.GetModelEmitter(emitterId,SessionId);
			if (model != null)
			{

				CreateBullet_Impl(model.Bullet_Id_1, model.BulletCreate1, attackType, dir, x, y, height, ref startBulletSessionID);
				CreateBullet_Impl(model.Bullet_Id_2, model.BulletCreate2, attackType, dir, x, y, height, ref startBulletSessionID);
			}
		}
	}
	/// <summary>
	/// Builds one bullet with a session id and position supplied by the caller. It uses the
	/// profession-based AttackType, not a passed type, and sends no message.
	/// </summary>
	public void CreateBulletMsg(long bulletSessionId,int bulletId, int bulletCreateId, float xPos, float yPos, float selfHeight, int dir, float angle)
	{
		ModelBullet modelBullet = m_sSceneControl.BattleCacheContainer.GetModelBullet(bulletId,SessionId);

		ModelBulletCreate modelCreate = m_sSceneControl.BattleCacheContainer.GetModelBulletCreate(bulletCreateId,SessionId);
		if (modelBullet == null || modelCreate == null)
		{
			return;
		}
		// Buffer levels are set to this unit's current Level before they are handed to the bullet.
		ModelBuffer[] modelBuffers = ModelOperator.ExtractModel(modelBullet);
		for (int i = 0; i < modelBuffers.Length; i ++)
		{
			if (modelBuffers[i] != null)
			{
				modelBuffers[i].Level = Level;
			}
		}
		if (string.IsNullOrEmpty(modelBullet.Effect_Name) && modelBullet.Effect_Id > 0)
		{
			ModelEffect modelEffect  = m_sSceneControl.BattleCacheContainer.GetModelEffect(modelBullet.Effect_Id);
			if (modelEffect != null)
			{
				modelBullet.Effect_Name = modelEffect.Name;
			}
		}

		BulletControl bulletControl = m_sSceneControl.GetBulletControl(modelBullet.Effect_Name);
		bulletControl.SessionId = bulletSessionId;
		bulletControl.BulletHeight = selfHeight;
		bulletControl.CreateBullet(modelBullet, mGameObject, GroupType, 
			AttackType, Level, dir, xPos, yPos, m_bAttackCheck, modelCreate, angle, modelBuffers, this);
	}

    private void CreateBullet_Impl(int bulletId, int bulletCreateId, int attackType, int dir, float xPos, float yPos, float height, ref long startBulletSessionID)
	{
		ModelBullet modelBullet = m_sSceneControl.BattleCacheContainer.GetModelBullet(bulletId, SessionId);
		ModelBulletCreate modelCreate = m_sSceneControl.BattleCacheContainer.GetModelBulletCreate(bulletCreateId, SessionId);
		if (modelBullet == null || modelCreate == null)
		{
			return;
		}
		
		ModelBuffer[] modelBuffers = ModelOperator.ExtractModel(modelBullet);
		for (int i = 0; i < modelBuffers.Length; i++)
		{
			if (modelBuffers[i] != null)
			{
				modelBuffers[i].Level = Level;
			}
		}
		if (string.IsNullOrEmpty(modelBullet.Effect_Name) && modelBullet.Effect_Id > 0)
		{
			ModelEffect modelEffect = m_sSceneControl.BattleCacheContainer.GetModelEffect(modelBullet.Effect_Id);
			if (modelEffect != null)
			{
				modelBullet.Effect_Name = modelEffect.Name;
			}
		}
        float angle = modelCreate.Angle;//子弹激活时，初始的子弹与其速度方向所成的夹角【朝哪个方向打出去的】
        // The x offset is mirrored by facing and the y offset is not. For example, X_Dis 1.5 with
        // dir -1 moves the origin 1.5 to the left.
        xPos += dir * modelCreate.X_Dis;
        yPos += modelCreate.Y_Dis;
        float bulletXPos = 0;//考虑到会有多个子弹创建点，所以新建一个临时变量值,该临时变量的意义是，每多一个子弹创建点，则对应一个该参数
	    float bulletYPos = 0;
		// A Count of 0 or less creates no bullets.
		for (int i = 0; i < modelCreate.Count; i ++)
		{
            GenerateBulletPos(ref bulletXPos, ref bulletYPos, modelCreate, xPos, yPos, i);//配置文件信息：生成类型 为不是根据角色为中心位置生成   

            var _bullet = m_sSceneControl.GetBulletControl(modelBullet.Effect_Name);
			// Post-increment gives each bullet the current value and advances the caller's
			// counter. Starting at 500 with Count 3 yields 500, 501 and 502 and leaves the counter
			// at 503.
			_bullet.SessionId = startBulletSessionID++;
            _bullet.BulletHeight = height + modelCreate.Z_Dis;//param height就是 工具-配置表格-战斗相关配置-技能【人物动作事件 EmitterId（创建发射器）row】创建时候的z高度

            _bullet.CreateBullet(modelBullet, mGameObject, GroupType, attackType, Level, dir, bulletXPos, bulletYPos, m_bAttackCheck, modelCreate, angle, modelBuffers, this);


            // Outside practice mode, a message is sent in PvP, or in PvE only when
            // NeedSendMessageInPveMore is set. In practice mode only PvP sends. Either way
            // m_bAttackCheck must be true.
            if (Client.CurrentScene.PvpType != EPvpType.E_PVP_PRACTICE)
            {
                if ((m_sSceneControl.SceneType == SceneType.PVE && m_sSceneControl.NeedSendMessageInPveMore) || 
                    m_sSceneControl.SceneType == SceneType.PVP)
                {
                    if (m_bAttackCheck)
                    {
                        CClientSendMessage.SendCreateBullet(SessionId, _bullet.SessionId, modelBullet.Id, bulletCreateId, bulletXPos, bulletYPos, _bullet.BulletHeight, dir, angle);
                    }
                }
            }
            else if (m_sSceneControl.SceneType == SceneType.PVP && m_bAttackCheck)
            {
                CClientSendMessage.SendCreateBullet(SessionId, _bullet.SessionId, modelBullet.Id, bulletCreateId, bulletXPos, bulletYPos, _bullet.BulletHeight, dir, angle);
            }
			// The angle steps down per bullet. Angle 30 with Angle_Reduce 15 gives 30, 15 and 0.
			angle -= modelCreate.Angle_Reduce;
		}
	}

	/// <param name="xPos">该xPos参数可能是主角身上的位置，也可能是攻击目标身上的位置</param>
	/// <param name="yPos">该xPos参数可能是主角身上的位置，也可能是攻击目标身上的位置</param>
	private void GenerateBulletPos(ref float bulletXPos, ref float bulletYPos, ModelBulletCreate modelBulletCreate, float xPos, float yPos, int index)
	{
        //配置文件信息：为生成类型 0--	以攻击对象为中心,根据范围类型指定一个区域,在此区域中创建攻击对象
        //配置文件信息：为生成类型 1--	以攻击对象为中心, 均匀创建多个

        if (modelBulletCreate.GenerateType == (int)Config_Data.GenerateType.SearchTargetGenerateTarget)
		{
            //适合群攻怪，范围怪
            float left = Mathf.Max(xPos - modelBulletCreate.GenerateAreaHalfWidth, (float)SceneControl.mSelf.CurrentOrderMoveRange.left);
			float right = Mathf.Min(xPos + modelBulletCreate.GenerateAreaHalfWidth, (float)SceneControl.mSelf.CurrentOrderMoveRange.right);
			float bottom = Mathf.Max(yPos - modelBulletCreate.GenerateAreaHalfHeight, (float)SceneControl.mSelf.CurrentOrderMoveRange.bottom);
			float top = Mathf.Min(yPos + modelBulletCreate.GenerateAreaHalfHeight, (float)SceneControl.mSelf.CurrentOrderMoveRange.top);
			bool isSuccess = false;
			// An empty or inverted box after clipping falls back to the unclipped origin.
			if (left < right && bottom < top)
			{
				isSuccess = true;
			}

			//创建在配置目标范围位置【根据子弹队列，范围，位置偏移来配置】内某个随机位置【根据子弹队列，范围，位置偏移来配置，这也是一切的重点所在】
			bulletXPos = (isSuccess) ? UnityEngine.Random.Range(left, right) : xPos;
			bulletYPos = (isSuccess) ? UnityEngine.Random.Range(bottom, top) : yPos;
		}
        else if (modelBulletCreate.GenerateType == (int)Config_Data.GenerateType.SearchTargetUniform)//均匀创建多个
		{
            const float ALMOST_ZERO = 0.0f;
            const float HALF_PI = (float)(System.Math.PI * 0.5);

			float _searchRadius = 0.0f;
            // The bullets are spaced evenly on a circle; Count 4 gives 0, π/2, π and 3π/2.
            float radians = 2 * Mathf.PI / modelBulletCreate.Count * index;//常量 * index；你应该看出来了为什么会均匀的前进了吧...   							
            // The axis directions are handled separately, so no division by a cosine or sine close
            // to zero happens below.
            if (UnityEngine.Mathf.Approximately(radians, ALMOST_ZERO) || UnityEngine.Mathf.Approximately(radians, (float)System.Math.PI))
			{
				// 右，左
				_searchRadius = modelBulletCreate.GenerateAreaHalfWidth * 2;
			}
			else if (UnityEngine.Mathf.Approximately(radians, HALF_PI) || UnityEngine.Mathf.Approximately(radians, (float)System.Math.PI * 1.5f))
			{
				// 上，下
				_searchRadius = modelBulletCreate.GenerateAreaHalfHeight * 2;
			}
			else
			{
				// 用 r * r / (x * x) + r * r / (y * y) = 1求出交点来计算半径
				float _searchWidth = Mathf.Abs(modelBulletCreate.GenerateAreaHalfWidth * 2 / Mathf.Cos(radians));
				float _searchHeight = Mathf.Abs(modelBulletCreate.GenerateAreaHalfHeight * 2 / Mathf.Sin(radians));
				_searchRadius = Mathf.Min(_searchWidth, _searchHeight);
			}
			bulletXPos = xPos + _searchRadius * 0.5f * Mathf.Cos(radians);
			bulletYPos = yPos + _searchRadius * 0.5f * Mathf.Sin(radians);
		}
        else
        {
            // For an unknown type the ref outputs are left unchanged, so the bullet reuses the
            // previous position, or 0,0 for the first bullet.
            UnityEngine.LKDebug.LogError("Error format for bullet GenerateType.");
        }
	}

	/// <summary>动画如果配置了屏幕震动效果，则震动</summary>
	public void CheckAndPlayScreenShake(int bulletId)
	{
		ModelBullet m = m_sSceneControl.BattleCacheContainer.GetModelBullet(bulletId,SessionId);
		// A shake runs only when the bullet config exists and names a non-empty ScreenShake.
		if (m != null && !string.IsNullOrEmpty(m.ScreenShake))
		{
			this.ActionControl.ShakeScreen(m.ScreenShake, m.ScreeShakeFscale);
		}
	}

	public void DestoryAll()
	{
        // Only references are dropped; effects still in the slots are not stopped here.
        m_cBuffer = null;
        m_mCurrEffect = null;
        for (int i = 0; i < m_cEffects.Length; i ++)
        {
            m_cEffects[i] = null;
        }
        m_dAttackEndHandler = null;
   
	}
}
