/*
 * Keeps an actor's skill models in three places, an array of ordinary skills, a three-slot array
 * of fairy skills and one unique skill, and starts casts from them. SetSkills loads models from
 * the battle cache by id; SetSkillArray then levels, validates and reorders those same models by
 * slot, so it must run after SetSkills, while SetFairySkillArray fills fairy slots on its own.
 * Casts start by slot index, by a given model and direction, or by skill id with a position
 * correction, and each is gated by IsSkillValid. Cooldown is always Time.time minus BeginTime
 * exceeding ActualCD.
 */
using UnityEngine;
using System.Collections;

public class SkillControl : ControlActionBase
{

    /// <summary>
    /// After SetSkills this holds one model per configured id in config order; after SetSkillArray
    /// for a normal actor it is replaced by a four-slot array indexed by skillPos.
    /// </summary>
    private ModelSkill[] mModelSkillArray    = null;
    /// <summary>
    /// Indexed by skillPos with MaxFairySkillCount slots; a fairy skill turns invalid after one
    /// slot-index or AI cast.
    /// </summary>
    private ModelSkill[] mFairySkillArray = null; 
    /// <summary>
    /// Used as a slot index, not a skill id: GetModelSkillByIndex maps index 4 to the unique skill
    /// before it touches the ordinary array.
    /// </summary>
    public static readonly int UniqueSkillId = 4; // 2015.8.11 大招（终极必杀技）ID
    public static readonly int MaxFairySkillCount = 3; // 最大精灵技能数量
    private readonly int MaxNormalSkillCount = 4;  // NML的技能数量
    private AttackControl                    m_CAttack          = null;
    /// <summary>
    /// Set on each slot-index or AI cast, to AttackStartHandler only when messages are sent,
    /// otherwise to null.
    /// </summary>
    private ModelAttackCommand.DHandler      m_dAttackStartHandler = null;
    private ComAttackControl                 m_cComAttack = null;
    private MoveControl                      m_CMove = null;
    /// <summary>
    /// The last started skill; IsPlayingUniqueSkill compares it by reference with the unique model.
    /// </summary>
    public ModelSkill CurSkill; 

    public ModelSkill UniqueSkillModel
    {
        get 
        {
            return mUniqueSkillModel;
        }
    }
    private ModelSkill mUniqueSkillModel;

    private void Awake()
    {
        // Caches sibling components; m_aActionControl is a base-class field that every cast path
        // reads.
        m_CAttack = GetComponent<AttackControl>();
        m_cComAttack = GetComponent<ComAttackControl>();
        m_aActionControl = GetComponent<ActionControl>();
        m_CMove          = GetComponent<MoveControl>();
    }

	void OnEnable ()
    {
        // Subscribed only while enabled and removed in OnDisable, so a disabled actor receives no
        // level updates.
        Client.Instance.SkillDataUpdate += OnSkillDataUpdate;
	}
    void OnDisable()
    {
        Client.Instance.SkillDataUpdate -= OnSkillDataUpdate;
    }

    /// <summary>
    /// Ignores nidx and copies the level of each matching ordinary skill, or of the unique skill
    /// while it is valid, from the client's role and fairy list; Valid is not changed and fairy
    /// slots are not searched.
    /// </summary>
    void OnSkillDataUpdate(int nidx)
    {
        ArrayList skills = Client.RoleSkills.GetRoleAndFairySkillsToGame();

        for (int i = 0; i < skills.Count; ++i)
        {
            GameUseableSkill skillItem = skills[i] as GameUseableSkill;
            if (skillItem != null && skillItem.skill != null)
            {
                ModelSkill model = this.GetModelBySkillId(skillItem.skill.GetID());
                if (model != null)
                {
                    model.Level = (int)skillItem.skill.skill_level;
                }
            }
        }
    }

    // 道具技能的ID
    public void SetSkills(string ids)
    {
        // The old arrays are dropped first, so LoadSkillConfig always builds a fresh one sized to
        // the ids; the unique skill loads last, which keeps it out of the initial cooldown
        // adjustment LoadSkillConfig runs.
        ClearSkillList();
        LoadSkillConfig(ids);
        InitUniqueSKill();
    }

    public void SetSkillArray(ArrayList skills)
    {
        // Uses this actor's own type; SetCloneManSkillArray passes the caller's type instead.
        SetSkillArray_Impl(skills, ActorType);
    }


    public void SetFairySkillArray(ArrayList skills)
    {
        if (skills != null)
        {
            // A new array on each call, so fairy skills absent from the list are dropped rather
            // than carried over.
            ModelSkill[] skillList = new ModelSkill[MaxFairySkillCount];
            for (int i = 0; i < skills.Count; ++i)
            { 
                GameUseableSkill skillItem = skills[i] as GameUseableSkill;

                if (skillItem != null && skillItem.skill != null)
                {
                    ModelSkill model = SceneControl.mSelf.BattleCacheContainer.GetModelSkill(skillItem.skill.GetID(), SessionId);

                    if (model != null)
                    {
                        // 创建子弹池
                        CAttack.InitEmitter(model.Emitter_Id);

                        model.Level = (int)skillItem.skill.skill_level;
                        model.Icon = skillItem.skill.GetIcon();

                        // Only a positive level sets Valid; a level of 0 never turns it on here.
                        if (model.Level > 0)
                        {
                            model.Valid = true;
                        }

                        // skillPos, not list order, picks the slot; two items with the same
                        // skillPos leave the later one in place.
                        skillList[skillItem.skill.skillPos] = model;
                    }
                }
            }
            mFairySkillArray = skillList;
        }
    }

    /// <summary>
    /// Lets a clone take the normal or mercenary path according to the caller's actor type.
    /// </summary>
    public void SetCloneManSkillArray(ArrayList skills, int callerActorType)
    {
        SetSkillArray_Impl(skills, callerActorType);
    }

    // Utility.ActorType actorType
    private void SetSkillArray_Impl(ArrayList skills, int actorType)
    {
        if (skills == null)
        {
            return;
        }

        // Every current model is marked invalid first, so a skill missing from the new list cannot
        // be cast; only models rebuilt below with a positive level turn valid again, and any other
        // actor type leaves all ordinary skills invalid.
        if (mModelSkillArray != null)
        {
            for (int index = 0; index < mModelSkillArray.Length; ++index)
            {
                if (mModelSkillArray[index] != null)
                {
                    mModelSkillArray[index].Valid = false;
                }
            }
        }

        if (actorType == Utility.ActorType.Nml)
        {
            //普通角色
            SetPlayerSkillArray(skills);
        }

        else if (actorType == Utility.ActorType.Dummy)
        {
            // 佣兵
            SetMercenarySkillArray(skills);
        }
    }

    // 设置普通角色的技能列表
    private void SetPlayerSkillArray(ArrayList skills)
    {
        if (skills != null)
        {
            // Models are looked up in the current array, so SetSkills must already have loaded
            // them; a loaded skill missing from the list drops out of the new array.
            ModelSkill[] skillList = new ModelSkill[MaxNormalSkillCount];

            for (int i = 0; i < skills.Count; ++i)
            {
                GameUseableSkill skillItem = skills[i] as GameUseableSkill;

                if (skillItem != null && skillItem.skill != null)
                {
                    ModelSkill model = this.GetModelBySkillId(skillItem.skill.GetID());
                    if (model != null)
                    {
                        model.Level = (int)skillItem.skill.skill_level;
                        model.Icon = skillItem.skill.GetIcon();

                        if (model.Level > 0)
                        {
                            model.Valid = true;
                        }

                        skillList[skillItem.skill.skillPos] = model;
                    }
                }
            }
            mModelSkillArray = skillList;
        }
    }

    // 设置佣兵的技能列表
    private void SetMercenarySkillArray(ArrayList skills)
    {
        if (skills != null)
        {
            // Mercenaries keep their loaded array and order; each model takes level, icon and
            // validity from the first list item with the same id.
            for (int modelIndex = 0; modelIndex < mModelSkillArray.Length; ++modelIndex)
            {
                ModelSkill model = mModelSkillArray[modelIndex];

                for (int skillIndex = 0; skillIndex < skills.Count; ++skillIndex)
                {
                    GameUseableSkill skillItem = skills[skillIndex] as GameUseableSkill;

                    if (model.Id == skillItem.skill.GetID())
                    {
                        model.Level = (int)skillItem.skill.skill_level;
                        model.Icon = skillItem.skill.GetIcon();

                        if (model.Level > 0)
                        {
                            model.Valid = true;
                        }

                        break;
                    }
                }

            }
        }
    }

    private void LoadSkillConfig(string idStr)
    {
        if (string.IsNullOrEmpty(idStr))
        {
            return;
        }

        int[] ids = null;
        // Data.UsableSkills, when present, replaces the id string entirely; otherwise the string
        // is parsed by StrInts.
        if (Data.UsableSkills == null)
        {
            ids = StrInts(idStr);
        }
        else
        {
            ids = new int[Data.UsableSkills.Count];

            for (int i = 0; i < Data.UsableSkills.Count; ++i)
            {
                ids[i] = (Data.UsableSkills[i] as GameUseableSkill).skill.GetID();
            }
        }

        if (ids == null)
        {
            return;
        }

        if (mModelSkillArray == null)
        {
            // Through SetSkills the array is always null here, so it is sized to the id count and
            // slot i holds the model for ids[i].
            mModelSkillArray = new ModelSkill[ids.Length];
        }

        for (int i = 0; i < ids.Length; ++i)
        {
            int skillId = ids[i];
            ModelSkill model = SceneControl.mSelf.BattleCacheContainer.GetModelSkill(skillId, this.SessionId);

            if (model != null)
            {
                mModelSkillArray[i] = model;

                // 创建子弹池
                CAttack.InitEmitter(model.Emitter_Id);
            }
            else
            {
                // A missing model leaves its slot null; later lookups skip null slots.
                LKDebug.LogError("Can not find the skill which id is " + skillId + " !");
            }
        }
        // Runs before InitUniqueSKill, so only the ordinary skills get the initial cooldown.
        AdjustInitSkillsCD();
    }


    public ModelSkill GetModelBySkillId(int id)
    {
        // Ordinary slots are searched first, then the unique skill, which matches only while
        // Valid; an id of 0 or less skips the array but can still match the unique skill.
        if (mModelSkillArray!= null && id > 0)
        {
            for (int i = 0; i < mModelSkillArray.Length; ++i)
            {
                if (mModelSkillArray[i] != null && mModelSkillArray[i].Id == id)
                {
                    return mModelSkillArray[i];
                }
            }
        }

        if (mUniqueSkillModel != null && mUniqueSkillModel.Valid == true && mUniqueSkillModel.Id == id)
        {
            return mUniqueSkillModel;
        }

        return null;
    }

    // 在mModelSkillArray和mFairySkillArray两个列表中寻找
    public ModelSkill GetModelBySkillIdFromAllSkill(int id)
    {
        // Order is ordinary slots, then the valid unique skill, then fairy slots, so an id present
        // in two places resolves to the first.
        ModelSkill model = this.GetModelBySkillId(id);
        if (model == null)
        {
            if (mFairySkillArray != null && id > 0)
            {
                for (int i = 0; i < mFairySkillArray.Length; ++i)
                {
                    if (mFairySkillArray[i] != null && mFairySkillArray[i].Id == id)
                    {
                        return mFairySkillArray[i];
                    }
                }
            }

            return null;
        }
        return model;
    }

    public ModelSkill GetModelBySkillClassId(int classId)
    {
        // Only ordinary slots are searched; the first whose SkillClass matches wins.
        if (mModelSkillArray != null && classId > 0)
        {
            for (int i = 0; i < mModelSkillArray.Length; ++i)
            {
                if (mModelSkillArray[i] != null && mModelSkillArray[i].SkillClass == classId)
                {
                    return mModelSkillArray[i];
                }
            }
        }

        return null;
    }

    public ModelSkill GetFairySkillModelBySkillId(int id)
    {
        if (mFairySkillArray!= null && id > 0)
        {
            for (int i = 0; i < mFairySkillArray.Length; ++i)
            {
                if (mFairySkillArray[i] != null && mFairySkillArray[i].Id == id)
                {
                    return mFairySkillArray[i];
                }
            }

            return null;
        }
        return null;
    }

    public AttackControl CAttack
    {
        get
        {
            // Fetches the component again whenever the cache is null, as after DestoryAll clears
            // it.
            if (m_CAttack == null)
            {
                m_CAttack = GetComponent<AttackControl>();
            }

            return m_CAttack;
        }
    }

    /// <summary>
    /// Start callback for slot-index and AI casts: the stop point lies dis units along x from the
    /// current position, to the right unless vdir.x is negative. Example: x 3, dis 2, vdir.x -0.5
    /// gives target x 1, with y and z unchanged.
    /// </summary>
    void AttackStartHandler(float dis, string state, Vector3 vdir)
    {
        Vector3 vTarget = transform.position;
        int nDir  = 1;

        if (vdir.x < 0)
        {
            nDir = -1;
        }

        vTarget.x += nDir * dis;

        if (NeedSendMsg)
        {
            CClientSendMessage.SendAttackStopPoint(m_lSessionId, state, transform.position, vTarget);
        }

    }


    /// <summary>
    /// Returns ActualCD when the cast starts and 0 when IsSkillValid refuses it; index 4 means the
    /// unique skill unless a fairy slot is asked for.
    /// </summary>
    public float BeginSkillInSkillList(int index, bool isFairySkill = false)
    {
        // Gives AttackControl this actor's session id if it has none yet.
        if (m_CAttack.SessionId <= 0)
        {
            m_CAttack.SessionId = SessionId;
        }

        ModelSkill model = null;
        if (isFairySkill)
        {
            model = this.GetFairyModelSkillByIndex(index);
        }
        else
        {
            model = GetModelSkillByIndex(index);
        }
        if (IsSkillValid(model))
        {
            int nDir = 1;

            if (m_aActionControl.CurrDir().x < 0)
            {
                nDir = -1; 
            }

            // For the local player's own role a held joystick overrides the facing: x of 0 or more
            // means right.
            if (SessionId == Client.ClientRole.role_id && m_sSceneControl.RoleModelGo != null)
            {
                if (m_sSceneControl.RoleModelGo.PlayerControl.IsPressingJoyStick)
                {
                    nDir = m_sSceneControl.RoleModelGo.PlayerControl.JoyStickDir.x >= 0f ? 1 : -1;
                }
            }

            // Facing is changed only for actors whose move data allows movement, though the server
            // is still sent nDir.
            if (m_CMove.Data != null && m_CMove.Data.Move > 0)
            {
                m_aActionControl.SetDir(nDir, 0f, true);
            }

            if (NeedSendMsg)
            {
                CClientSendMessage.SendSkillStart(SessionId, model.Id, transform.position, nDir, m_aActionControl.ObjectHeight);
                m_dAttackStartHandler = AttackStartHandler;
            }
            else
            {
                m_dAttackStartHandler = null;
            }

            CurSkill = model;
           
            // Buffs take the skill's level; whether they count as server-applied depends on
            // NeedHandleBuffersAsFromServer.
            ModelBuffer[] buffs = ModelOperator.ExtractModel(model);
            for (int i = 0; i < buffs.Length; i++)
            {
                if (buffs[i] != null)
                {
                    buffs[i].Level = model.Level;
                    //这里要判断，如果不是主角而是其他玩家，则认为是来自服务端加给他的技能。
                    buffs[i].IsFromServer = NeedHandleBuffersAsFromServer();
                }
            }

            bool isBack = model.Is_Turnback == 0 ? false : true;
            // Any running attack is cleared before the new one starts.
            m_CAttack.ClearAttack();
            m_CMove.Display();
            CheckAndPlayUniqueSkillEffect(model.BS_Effect, false);
            m_CAttack.Attack(m_CAttack.AttackType, true, ActionCommandType.SKILLSKIP, model.Action_Name, m_aActionControl.CurrDir(), model.EndEffect_Id, model.Emitter_Id, model.Level, model.MoveType, isBack, buffs, m_dAttackStartHandler, AttackEndHandler);
            // Stamped after the attack starts; every cooldown check measures from here.
            model.BeginTime = Time.time;
           
            //如果是精灵技能，使用一次就无效了
            if (isFairySkill)
            {
                model.Valid = false;
            }
            return model.ActualCD;
        }
        return 0.0f;
    }

    //  当前是来自网络
    public void BeginSkillFromServer(int skillId, Vector3 position, int dir, float selfHeight)
    {
        if (m_CAttack.SessionId <= 0)
        {
            m_CAttack.SessionId = SessionId;
        }

        // Fairy skills are searched too, so a remote actor's fairy cast is found.
        ModelSkill model = GetModelBySkillIdFromAllSkill(skillId);
        // isFromServer skips the cooldown, Valid and state checks, but a dead actor or one playing
        // the unique skill still refuses.
        if (IsSkillValid(model, isFromServer:true))
        {
            // Snaps position and height to the sender's values before casting.
            m_aActionControl.CorrectLocation(position);
            m_aActionControl.CorrectHeight(selfHeight);
            CurSkill = model;
            ModelBuffer[] buffs = ModelOperator.ExtractModel(model);
            for (int i = 0; i < buffs.Length; i++)
            {
                if (buffs[i] != null)
                {
                    buffs[i].Level = model.Level;
                    buffs[i].IsFromServer = true;
                }
            }

            bool isBack = model.Is_Turnback == 0 ? false : true;
            m_CAttack.ClearAttack();

            if (null != m_cComAttack)
            {
                m_cComAttack.ClearVectors();
            }

            // Direction comes only from the message: negative dir is left, anything else right.
            Vector3 vdir = m_aActionControl.RightDir;
            if (dir < 0)
            {
                vdir = m_aActionControl.LeftDir;
            }

            m_aActionControl.ClearCommands();
            m_CMove.Display();
            CheckAndPlayUniqueSkillEffect(model.BS_Effect, true);

            // A skill with a non-empty BS_Effect always takes the interrupting branch, whatever
            // the current status.
            if (m_aActionControl.CurrStatus == ACTIONSTATUS.ACTION_STATUS_ATTACK && model.CanBreakLastSkill == false && string.IsNullOrEmpty(model.BS_Effect))
            {
                // 如果之前正在放技能而本技能无法打断之前并且非技大，则强制设置方向(服务器由于某种原因会穿刺假方向)，省略start事件
                m_CAttack.AddAttackCommand(ActionCommandType.SKILLSKIP, model.Action_Name, vdir, model.MoveType, isBack);
            }
            else
            {

                // 放技能打断
                m_CAttack.Attack(m_CAttack.AttackType, false, ActionCommandType.SKILLSKIP, model.Action_Name, 
                    vdir, model.EndEffect_Id, model.Emitter_Id, model.Level, model.MoveType, isBack, buffs, null, null);
            }
        }
    }

    /// <summary>
    /// Faces the target by x alone; a target at the same x counts as right.
    /// </summary>
    public float BeginSkillForAI(ModelSkill model, Vector3 targetPostion, bool isFairy = false)
    {
        int dir = 1;
        if (targetPostion.x < this.transform.position.x)
        {
            dir = -1;
        }

        return BeginSkillForAI(model, dir, isFairy);
    }

    /// <summary>
    /// Follows the same steps as BeginSkillInSkillList with a given model and direction, but plays
    /// the unique effect flagged as from server.
    /// </summary>
    public float BeginSkillForAI(ModelSkill model, int dir, bool isFairy = false)
    {
        if (m_CAttack.SessionId <= 0)
        {
            m_CAttack.SessionId = this.SessionId;
        }

        if (IsSkillValid(model))
        {
            if (m_CMove.Data != null && m_CMove.Data.Move > 0)
            {
                m_aActionControl.SetDir(dir, 1f, true);
            }

            if (NeedSendMsg)
            {
                CClientSendMessage.SendSkillStart(this.SessionId, model.Id, transform.position, dir, this.m_aActionControl.ObjectHeight);
                m_dAttackStartHandler = AttackStartHandler;
            }
            else
            {
                m_dAttackStartHandler = null;
            }

            CurSkill = model;
       
            ModelBuffer[] buffs = ModelOperator.ExtractModel(model);
            for (int i = 0; i < buffs.Length; i++)
            {
                if (buffs[i] != null)
                {
                    buffs[i].Level = model.Level;
                    buffs[i].IsFromServer = NeedHandleBuffersAsFromServer();
                }
            }

            bool isBack = model.Is_Turnback == 0 ? false : true;
            m_CAttack.ClearAttack();
            m_CMove.Display();
            CheckAndPlayUniqueSkillEffect(model.BS_Effect, true);
            m_CAttack.Attack(m_CAttack.AttackType, true, ActionCommandType.SKILLSKIP, model.Action_Name, m_aActionControl.CurrDir(), model.EndEffect_Id, model.Emitter_Id, model.Level, model.MoveType, isBack, buffs, m_dAttackStartHandler, AttackEndHandler);
            model.BeginTime = Time.time;

            //如果是精灵技能，使用一次就无效了
            if (isFairy)
            {
                model.Valid = false;
            }

            return model.ActualCD;
        }
        return 0.0f;
    }

    public ModelSkill[] SkillList
    {
        get
        {
            // Returns the live array, so changes to its elements change this control's skills.
            return mModelSkillArray;
        }
    }


    public ModelSkill[] FairySkillList
    {
        get
        {
            return mFairySkillArray;
        }
    }

    /// <summary>
    /// 检查一个技能是否有效,也就是检查ModelSkill实例Valid属性，当技能购买之后，该值为true、
    /// 并且CD也没把完毕。
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public bool IsSkillValid(int index)
    {
        ModelSkill model = GetModelSkillByIndex(index);
        return IsSkillValid(model);
    }



    /// <summary>
    /// 停止攻击
    /// 2014-05-28 修改为任何攻击结束时都调用的回调函数
    /// </summary>
    public void AttackEndHandler()
    {
        // Passed as the end callback only on slot-index and AI casts; it reports a stop at the
        // current position and facing when messages are sent.
        if (NeedSendMsg)
        {
            CClientSendMessage.SendWalkStop(this.SessionId, transform.position, m_aActionControl.CurrDir(), 1, this.ActionControl.ObjectHeight);
        }
    }

    /// <summary>
    /// 根据技能ID获得技能.
    /// </summary>
    /// <returns></returns>
    public ModelSkill GetSkillModelById(int modelId)
    {
        // Same search as GetModelBySkillId, without the positive-id guard.
        if (mModelSkillArray != null && mModelSkillArray.Length > 0)
        {
            for (int index = 0; index < mModelSkillArray.Length; ++index)
            {
                if (mModelSkillArray[index] != null && mModelSkillArray[index].Id == modelId)
                {
                    return mModelSkillArray[index];
                }
            }
        }

        if (mUniqueSkillModel != null && mUniqueSkillModel.Valid == true && mUniqueSkillModel.Id == modelId)
        {
            return mUniqueSkillModel;
        }

        return null;
    }


    /// <summary>
    /// 获得一个已经就绪的技能.仅仅用在主角身上.
    /// </summary>
    /// <returns></returns>
    public ModelSkill GetValidCDSkill()
    {
        // Returns the first ordinary slot in index order that is valid and off cooldown, else the
        // unique skill; action state is not checked.
        if (mModelSkillArray != null && mModelSkillArray.Length > 0)
        {
            for (int index = 0; index < mModelSkillArray.Length; ++index)
            {
                ModelSkill model = mModelSkillArray[index];
                if (model != null && model.Valid && (Time.time - model.BeginTime > model.ActualCD))
                {
                    return model;
                }
            }
        }

        // 检查是否选中了大招
        if (mUniqueSkillModel != null && mUniqueSkillModel.Valid == true && (Time.time - mUniqueSkillModel.BeginTime > mUniqueSkillModel.ActualCD))
        {
            return mUniqueSkillModel;
        }

        return null;
    }


    /// <summary>
    /// 获得AI专用的技能.参数targetPos是目标位置.
    /// </summary>
    /// <param name="targetPos"></param>
    /// <returns></returns>
    public ModelSkill GetValidSkillForAI(Vector3 targetPos)
    {
        ModelSkill model = null;

        //如果有精灵技能优先释放
        if (mFairySkillArray != null && mFairySkillArray.Length > 0)
        {
            for (int index = 0; index < mFairySkillArray.Length; ++index)
            {
                if (mFairySkillArray[index] != null && CanUseFairySkillForAI(mFairySkillArray[index], targetPos))
                {
                    model = mFairySkillArray[index];
                    break;
                }
            }
        }

        if (model == null && mModelSkillArray != null && mModelSkillArray.Length > 0)
        {
            for (int index = 0; index < mModelSkillArray.Length; ++index)
            {
                if (mModelSkillArray[index] != null && CanUseSkillForAI(mModelSkillArray[index], targetPos))
                {
                    model = mModelSkillArray[index];
                    break;
                }
            }
        }

        return model;
    }


    public bool JudgeSkillPosAttach(ModelSkill modelSkill, Vector3 targetPos)
    {
        int nDir = 1;

        if (this.transform.position.x > targetPos.x)
        {
            nDir = -1;
        }
        if (m_sSceneControl == null)
        {
            m_sSceneControl = SceneControl.mSelf;
        }

        // Checks only the attack rectangle facing the target, with no cooldown, probability or
        // validity test.
        return m_sSceneControl.AreaMathControl.JudgeRectangle(modelSkill.Attack_Width, modelSkill.Attack_Height, nDir, this.transform.position, targetPos);
    }
    // 目标坐标在技能有效范围内并且技能CD结束
    bool CanUseSkillForAI(ModelSkill modelSkill, Vector3 targetPos)
    {
        int nDir = 1;

        if (this.transform.position.x > targetPos.x)
        {
            nDir = -1;
        }

        // && short-circuits, so the random roll happens only when the skill is off cooldown and
        // the target is in range.
        if (modelSkill != null &&
          // 技能CD完毕 
          (Time.time - modelSkill.BeginTime > modelSkill.ActualCD) &&
        //检查技能区域范围内是否有目标        
          m_sSceneControl.AreaMathControl.JudgeRectangle(modelSkill.Attack_Width, modelSkill.Attack_Height, nDir, this.transform.position, targetPos) &&
         // 检查概率是否满足
           JudgeProbability(modelSkill) &&
        // 技能有效
            modelSkill.Valid)
        {
            return true;
        }

        return false;
    }

    bool CanUseFairySkillForAI(ModelSkill modelSkill, Vector3 targetPos)
    {
        int nDir = 1;

        if (this.transform.position.x > targetPos.x)
        {
            nDir = -1;
        }
        bool ableUse = true;
        // Fairy skills share one gate: if any fairy slot is still within its cooldown, none of
        // them can be chosen.
        for (int i = 0; i < mFairySkillArray.Length; i++)
        {
            if (mFairySkillArray[i] != null && (Time.time - mFairySkillArray[i].BeginTime < mFairySkillArray[i].ActualCD))
            {
                ableUse = false;
            }
        }
        if (modelSkill != null &&
          ableUse &&
        //检查技能区域范围内是否有目标        
          m_sSceneControl.AreaMathControl.JudgeRectangle(modelSkill.Attack_Width, modelSkill.Attack_Height, nDir, this.transform.position, targetPos) &&
         // 检查概率是否满足
           JudgeProbability(modelSkill) &&
        // 技能有效
            modelSkill.Valid)
        {
            return true;
        }
        return false;
    }

    public void BrushAllCd()
    {
        if (mModelSkillArray != null)
        {
            for (int index = 0; index < mModelSkillArray.Length; ++index)
            {
                ModelSkill model = mModelSkillArray[index];

                if (model != null)
                {
                    // BeginTime of -ActualCD makes the elapsed time Time.time + ActualCD, above
                    // ActualCD whenever Time.time is positive, so every ordinary skill is ready at
                    // once; fairy and unique skills are untouched.
                    model.BeginTime = -model.ActualCD;
                }
            }
        }
    }

    public bool JudgeProbability(ModelSkill model)
    {
        if (model != null)
        {
            // The integer Random.Range excludes its upper bound, so values run 0 to 10000 and
            // Probability reads as parts of 10000. Example: 2500 passes for 2501 of 10001 values,
            // about 25%; 0 still passes on value 0; 10000 or more always passes. A null model
            // returns false.
            int randValue = Random.Range(0, 10001);

            if (randValue <= model.Probability)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 获得攻击范围最远的技能.
    /// </summary>
    /// <returns></returns>
    public ModelSkill GetAttackFarModel()
    {
        ModelSkill model = null;

        // No skill is offered while injured, dead or broken down.
        if(m_aActionControl.CurrStatus == ACTIONSTATUS.ACTION_STATUS_INJURED||
            m_aActionControl.CurrStatus== ACTIONSTATUS.ACTION_STATUS_DEAD||
            m_aActionControl.CurrStatus== ACTIONSTATUS.ACTION_STATUS_BREAKDOWN)
        {
            return model;
        }
        if (mModelSkillArray != null && mModelSkillArray.Length > 0)
        {       
            float maxValue = 0.0f;
            for (int index = 0; index < mModelSkillArray.Length; ++index)
            {
                // Picks the valid, off-cooldown slot with the widest Attack_Width; the strict
                // comparison keeps the first of equal widths and never picks a width of 0 or less.
                // Example: widths 3, 5, 5 choose the second slot.
                if (mModelSkillArray[index] != null && (Time.time - mModelSkillArray[index].BeginTime > mModelSkillArray[index].ActualCD) && mModelSkillArray[index].Attack_Width > maxValue && mModelSkillArray[index].Valid == true)
                {
                    model = mModelSkillArray[index];
                    maxValue = mModelSkillArray[index].Attack_Width;
                }
            }
        }

        return model;
    }

    public bool IsPlayingUniqueSkill()
    {
        // True only while attacking with the unique model as the last started skill; IsSkillValid
        // then blocks every new cast, server ones included.
        return m_aActionControl.CurrStatus == ACTIONSTATUS.ACTION_STATUS_ATTACK && CurSkill != null && CurSkill == mUniqueSkillModel;
    }

    /// <summary>
    /// 微调技能的初始cd
    /// 2015.5.16 加这个是因为觉醒技在初进场也要cd,导致澎湃之力cd占用太长时间影响初始体验
    /// </summary>
    public void AdjustInitSkillsCD()
    {
        if (this.SkillList != null)
        {
            if (this.ActorType == 1 || this.ActorType == 2)
            {
                for (int i = 0; i < this.SkillList.Length; i++)
                {
                    if (this.SkillList[i] != null)
                    {
                        // Leaves InitSkillCD milliseconds of cooldown. Example: ActualCD 10,
                        // InitSkillCD 2000, Time.time 5 gives BeginTime -3, so the skill is ready
                        // once Time.time passes 7. Only actor types 1 and 2 are adjusted.
                        this.SkillList[i].BeginTime = Time.time - this.SkillList[i].ActualCD + this.Data.InitSkillCD/1000.0f;
                    }
                }
            }
        }
    }

    // 分身出生时释放带有指定buff的技能
    public void BornBeginSkillForCloneMan()
    {
        ModelSkill model = null;
        // After the loop model is the first slot whose buffers include 21000, or null, because
        // each non-matching slot resets it.
        for (int i = 0; i < mModelSkillArray.Length; ++i)
        {
            model = mModelSkillArray[i];
            if (model != null)
            {
                if (model.Buffer_1 == 21000 || model.Buffer_2 == 21000 || model.Buffer_3 == 21000)
                {
                    break;
                }
                model = null;
            }
        }

        if (model != null)
        {
            // Pushes BeginTime back by Cd seconds before the AI cast, which still goes through
            // IsSkillValid and may be refused.
            model.BeginTime = -model.Cd;
            BeginSkillForAI(model, this.ActionControl.CurrDir().x >= 0f ? 1 : -1, false);
        }
    }

    // 特殊技能--只有合体技选择播放
    private void CheckAndPlayUniqueSkillEffect(string effectStr, bool isFromServer)
    {
        // The running camera effect is stopped before the new one plays at this actor's render
        // depth.
        if (!string.IsNullOrEmpty(effectStr))
        {
            UniqueSkillEffectControll controll = SceneControl.mSelf.SceneMainCamera.gameObject.GetComponent<UniqueSkillEffectControll>();
            if (controll != null)
            {
                controll.Stop();
                controll.Play(effectStr, m_sRender.depth, isFromServer);
            }
        }
    }

    /// <summary>
    /// 初始化覚醒技
    /// </summary>
    private void InitUniqueSKill()
    {
        int uniqueSkillId = Data.BSSkillID;
        // A BSSkillID of 0 or less leaves any earlier unique model in place.
        if (uniqueSkillId > 0)
        {
            mUniqueSkillModel = SceneControl.mSelf.BattleCacheContainer.GetModelSkill(uniqueSkillId, this.SessionId);

            // 创建子弹池
            CAttack.InitEmitter(mUniqueSkillModel.Emitter_Id);
        }
    }

    private ModelSkill GetModelSkillByIndex(int index)
    {
        ModelSkill model = null;
        if (index == SkillControl.UniqueSkillId)
        {
            model = this.mUniqueSkillModel;
        }
        else if (index >= 0 && index < mModelSkillArray.Length)
        {
            model = mModelSkillArray[index];
        }
        return model;
    }

    private ModelSkill GetFairyModelSkillByIndex(int index)
    {
        ModelSkill model = null;
            if (index >= 0 && index < mFairySkillArray.Length)
            {
                model = mFairySkillArray[index];
            }
        return model;
    }

    private bool IsSkillValid(ModelSkill model, bool isFromServer = false)
    {
        // Death and a running unique skill block every cast, even a server one; then a null model
        // is refused and a server cast passes without further checks.
        if (this.m_aActionControl.CurrStatus == ACTIONSTATUS.ACTION_STATUS_DEAD)
        {
            return false;
        }
        if (IsPlayingUniqueSkill())
        {
            return false;
        }
        if (model != null)
        {
            if (isFromServer)
            {
                return true;
            }
            //无法强行释放技能时
            if (model.Is_ForceSkill == 0 &&
                //当前普通 浮空状态下
                (m_aActionControl.CurrStatus == ACTIONSTATUS.ACTION_STATUS_INJURED
                    || m_aActionControl.CurrStatus == ACTIONSTATUS.ACTION_STATUS_BREAKDOWN)
                || m_aActionControl.IsInDropDownState)
            {
                // Reached in the drop-down state whatever Is_ForceSkill is, since && binds tighter
                // than ||, or when a skill with Is_ForceSkill 0 meets an injured or broken-down
                // state.
                return false;
            }

            // In the air only skills with a nonzero Is_Fly may start.
            if (m_aActionControl.IsInAir && model.Is_Fly == 0)
            {
                return false;
            }

            if (model.Valid && (Time.time - model.BeginTime > model.ActualCD))
            {
                // While attacking, a valid, off-cooldown skill starts only if it may break the
                // last one.
                if (m_aActionControl.CurrStatus != ACTIONSTATUS.ACTION_STATUS_ATTACK
                    || model.CanBreakLastSkill == true)
                {
                    return true;
                }
            }
        }

        return false;
    }

    private void ClearSkillList()
    {
        // The unique skill is not cleared here; InitUniqueSKill replaces it only when a positive
        // id is configured.
        if (mModelSkillArray != null)
        {
            for (int index = 0; index < mModelSkillArray.Length; ++index)
            {
                mModelSkillArray[index] = null;
            }

            mModelSkillArray = null;
        }

        if (mFairySkillArray != null)
        {
            for (int index = 0; index < mFairySkillArray.Length; ++index)
            {
                mFairySkillArray[index] = null;
            }

            mFairySkillArray = null;
        }
    }

    public bool NeedHandleBuffersAsFromServer()
    {
        // True only in a Battle-type dungeon for an actor other than the local role that is not
        // hostile to the local role's group; any other scene type returns false.
        int type = SceneControl.mSelf.SceneType;

        switch (type)
        {
            case Utility.SceneType.Dungeon:
                if (Client.CurrentScene.PveOne_Type == Utility.PveOneType.Battle && SessionId != Client.ClientRole.role_id)
                {
                    if (SceneControl.mSelf.RoleModelGo != null && !SceneControl.IsHostility(this.GroupType, SceneControl.mSelf.RoleModelGo.GroupType))
                    {
                        return true;
                    }
                    
                }
                break;
            
            default:
                break;
        }
                          
        return false;
    }

    public void DestoryAll()
    {
        // Clears only the ordinary array and cached references; fairy skills and the unique model
        // stay set.
        if (mModelSkillArray != null)
        {
            for (int i = 0; i < mModelSkillArray.Length; ++i)
            {
                mModelSkillArray[i] = null;
            }

            mModelSkillArray = null;
        }

        if (m_CAttack != null)
        {
            m_CAttack = null;
        }

        if (m_dAttackStartHandler != null)
        {
            m_dAttackStartHandler = null;
        }

        if (m_cComAttack != null)
        {
            m_cComAttack = null;
        }
    }
}
