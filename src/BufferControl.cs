/*
 * Keeps the timed status effects of one fighter. ProcessBuffer takes a ModelBuffer, builds the
 * nested class whose runtime name ends in its id by reflection, and calls its Process. Process
 * changes stats, flags, movement or life and, for lasting effects, files the object in a per-id
 * list. Each Update first drops entries marked for removal, then calls UpdateProcessing on the
 * rest: UpdateFrame runs each frame until the model reports an end, then DoWhenEnd ends the effect
 * and marks the entry. Removal waits in a pending set so lists are not shortened while walked; ids
 * 12000 and 13000 are handled inline.
 */
using UnityEngine;
using System.Collections.Generic;



public class BufferControl : ControlActionBase
{
    /// <summary>
    /// Cap used by AddToEffectIconList. Trimming happens after the add once the count reaches this
    /// value, so at most MaxEffectIconCount - 1 ids stay listed, which is four with the value 5.
    /// </summary>
    public static int MaxEffectIconCount = 5;

    /// <summary>
    /// Prefix of the runtime names of the nested buffer classes, where '+' joins the outer and the
    /// nested class name. Appending a model id such as 50 names Buffer50.
    /// </summary>
    private static string BufferTypePrefix = "BufferControl+Buffer";

    /// <summary>
    /// Entries that are live or pending, keyed by buffer id and kept in application order. Lists
    /// are emptied by flushes but never taken out of the dictionary, so a key can map to an empty
    /// list.
    /// </summary>
    private Dictionary<int, List<BufferBase>> mBuffersListDic = new Dictionary<int, List<BufferBase>>();
    /// <summary>
    /// Holds entries whose DoWhenEnd ran or that were superseded. They stay in their list until
    /// HandleWaitRemoveBuffers flushes them at the start of the next Update, OnUnderAttack or
    /// ClearAllBuffers. HasBufferOnlyOne and the forced path of RemoveBufferList treat them as
    /// gone.
    /// </summary>
    private HashSet<BufferBase> mWaitRemoveBufferSet = new HashSet<BufferBase>();

    /// <summary>
    /// Buffer ids that have an icon, oldest first. An id appears at most once, because
    /// AddToEffectIconList removes it before adding it again.
    /// </summary>
    private List<int> mBufferEffectIconIdList = new List<int>();

    // Per-fighter state of Buffer27000: whether the attacks are reduced, and the snapshots taken.
    private int mBuffer27000BeginIndex;
    private int mBuffer27000PhyValue;
    private int mBuffer27000MagValue;

    /// <summary>
    /// Sibling components looked up in Awake. The nested buffers reach them through their
    /// controller, and DestoryAll sets them to null.
    /// </summary>
    private MoveControl mMoveControl;
    private SkillControl mSkillControl;
    private UnderAttackControl mUnderAttackControl;
    private BufferEffectManager mBufferEffectManager;

    /// <summary>
    /// Direction and height of the hit behind a knockback. Process12000 and Process13000 read them,
    /// so they must be set before ProcessBuffer is called for those ids.
    /// </summary>
    public int BulletAttackDir { get; set; }
    public float BulletAttackHeight { get; set; }

    /// <summary>
    /// Returns the live list itself, not a copy, so a reader sees later adds and trims.
    /// </summary>
    public List<int> EffectIconIdList { get { return mBufferEffectIconIdList; } }

    /// <summary>
    /// Ids other than 12000 and 13000 must match a nested class named BufferTypePrefix plus the id,
    /// with a (ModelBuffer, BufferControl) constructor. The applier id is stored before Process
    /// runs, because the bleed, burn and ice buffers already pass it to AddLife inside Process.
    /// </summary>
    public void ProcessBuffer(ModelBuffer model, long appliedActorSessionId = 0)
    {
        // Null models and ids of zero or less are ignored without any effect.
        if (model == null || model.Id <= 0) return;
        //              12000   13000
        ////////////////将击退buffer独立,1200n 1300n

        if (model.Id != 12000 && model.Id != 13000)
        {
            // For id 23000 this resolves BufferControl+Buffer23000. An id with no such class gives
            // a null type, and CreateInstance then throws.
            System.Type t = System.Type.GetType(BufferTypePrefix + model.Id);
            System.Object[] constructorParams = new System.Object[2] { model, this };
            BufferBase bufferBase = System.Activator.CreateInstance(t, constructorParams) as BufferBase;
            bufferBase.AppliedActorSessionId = appliedActorSessionId;
            bufferBase.Process();
        }
        else if (model.Id == 12000)
        {
            // Knockback ids bypass the buffer objects: nothing is filed, ticked, superseded or
            // given an icon.
            Process12000(model);
        }
        else if (model.Id == 13000)
        {
            Process13000(model);
        }
    }

    /// <summary>
    /// Returns true when no entry for bufferId is left that is not pending removal, and false when
    /// the id was never added. With 3 entries and 1 pending, the count is 2 and the result is false.
    /// A lone entry that is pending counts as zero, because pending entries are always subtracted.
    /// The DoWhenEnd callers have already marked themselves pending before asking.
    /// </summary>
    public bool HasBufferOnlyOne(int bufferId)
    {
        bool isOnlyOne = false;
        List<BufferBase> bufferList = null;
        if (mBuffersListDic.TryGetValue(bufferId, out bufferList))
        {
            int count = bufferList.Count;
            if (count > 0)
            {
                for (int i = 0; i < bufferList.Count; i++)
                {
                    if (mWaitRemoveBufferSet.Contains(bufferList[i]))
                        count--;
                }
            }

            // A flush empties a list but keeps its key, so an id that was filed before gives true,
            // not false, once all its entries are gone.
            if (count <= 0)
                isOnlyOne = true;
        }

        return isOnlyOne;
    }

    /// <summary>
    /// Force-ends every live buffer. The flush comes first, so entries whose DoWhenEnd already ran
    /// are not ended a second time. Entries superseded without an end are also dropped and never
    /// ended.
    /// </summary>
    public void ClearAllBuffers()
    {
        HandleWaitRemoveBuffers();
        using (var em = mBuffersListDic.GetEnumerator())
        {
            while (em.MoveNext())
            {
                List<BufferBase> blist = em.Current.Value;
                for (int i = 0; i < blist.Count; i++)
                {
                    // UpdateProcessing(true) runs DoWhenEnd, which restores what the entry changed
                    // and adds it to the pending set; that set is emptied below together with the
                    // lists.
                    blist[i].UpdateProcessing(true);
                }
                // Clearing the value changes a list and not the dictionary, so the enumerator
                // stays valid.
                em.Current.Value.Clear();
            }
        }

        mWaitRemoveBufferSet.Clear();

        // Effects and icons are dropped in bulk, even where a DoWhenEnd already stopped its own.
        mBufferEffectManager.StopAll();
        mBufferEffectIconIdList.Clear();
    }

    /// <summary>
    /// Only visibility changes through SetAllVisible; no buffer ends and no effect is stopped here.
    /// </summary>
    public void HideBufferEffects()
    {
        mBufferEffectManager.SetAllVisible(false);
    }

    public void ShowBufferEffects()
    {
        mBufferEffectManager.SetAllVisible(true);
    }

    /// <summary>
    /// Stops the effects without ending any buffer, so stats, icons and the lists stay as they are.
    /// </summary>
    public void StopAllEffects()
    {
        mBufferEffectManager.StopAll();
    }

    /// <summary>
    /// Unlike ClearAllBuffers, this runs no DoWhenEnd, so stat changes made by live buffers stay on
    /// the data when the object is destroyed.
    /// </summary>
    public void DestoryAll()
    {
        mMoveControl = null;
        mSkillControl = null;
        mUnderAttackControl = null;
        mBufferEffectManager.StopAll();
        mBufferEffectManager = null;

        mWaitRemoveBufferSet.Clear();
        mBuffersListDic.Clear();
        mBufferEffectIconIdList.Clear();
        GameObject.Destroy(this.gameObject);
    }


    /// <summary>
    /// Appends to the id's list, creating it on first use. Each lasting buffer calls this last in
    /// its Process, after any RemoveBufferList, so a new entry never supersedes itself.
    /// </summary>
    private void AddBuffer(BufferBase buffer)
    {
        List<BufferBase> bufferList = null;
        if (mBuffersListDic.TryGetValue(buffer.BufferId, out bufferList))
        {
            bufferList.Add(buffer);
        }
        else
        {
            bufferList = new List<BufferBase>(1);
            bufferList.Add(buffer);
            mBuffersListDic.Add(buffer.BufferId, bufferList);
        }
    }

    /// <summary>
    /// With needForceCancel false, earlier entries of the same id are only marked for removal, so
    /// their DoWhenEnd does not run. With true, each earlier entry not yet pending runs DoWhenEnd at once
    /// (restoring what it changed) and marks itself. Callers must call this before AddBuffer(this),
    /// or the new buffer would mark itself too.
    /// </summary>
    private void RemoveBufferList(int bufferId, bool needForceCancel = false)
    {
        List<BufferBase> bufferList = null;
        if (mBuffersListDic.TryGetValue(bufferId, out bufferList))
        {
            for (int i = 0; i < bufferList.Count; i++)
            {
                if (needForceCancel)
                {
                    if (!mWaitRemoveBufferSet.Contains(bufferList[i]))
                        bufferList[i].UpdateProcessing(needForceCancel);
                }
                else
                {
                    // Marking only fills the pending set and does not shorten the list, so
                    // indexing stays valid through the loop. The same holds on the forced path,
                    // where DoWhenEnd also only marks.
                    RemoveBuffer(bufferList[i]);
                }
            }
        }
    }

    /// <summary>
    /// Only marks the entry. A HashSet ignores a second mark of the same entry, so an entry marked
    /// twice is still removed once.
    /// </summary>
    private void RemoveBuffer(BufferBase buffer)
    {
        mWaitRemoveBufferSet.Add(buffer);
    }

    /// <summary>
    /// working false means stunned: movement is stopped and the scene object's Working flag is
    /// cleared. Buffer10000 calls this with false on start and on every frame, and with true at its
    /// end unless a common attack is playing.
    /// </summary>
    private void KeepStun(bool working)
    {
        if (!working && mMoveControl != null)  //在眩晕时，不进入待机状态
        {
            mMoveControl.StopMove();
        }

        // The scene object is looked up by this fighter's session id. If none is found, only the
        // movement stop applies.
        ModelGameObject go = SceneControl.mSelf.GetModelGo(this.SessionId);
        if (go != null)
        {
            go.Working = working;
        }
    }

    /// <summary>
    /// Returns the live list itself or null. Pending entries are included, so Buffer2050 changes
    /// those as well.
    /// </summary>
    private List<BufferBase> GetWorkingBufferList(int bufferId)
    {
        List<BufferBase> bufferList = null;
        mBuffersListDic.TryGetValue(bufferId, out bufferList);
        return bufferList;
    }

    /// <summary>
    /// Removes each pending entry from the list of its BufferId. The indexer needs the key to
    /// exist, which holds here because every marked entry was taken from, or filed in,
    /// mBuffersListDic under that id.
    /// </summary>
    private void HandleWaitRemoveBuffers()
    {
        if (mWaitRemoveBufferSet.Count > 0)
        {
            using (var em = mWaitRemoveBufferSet.GetEnumerator())
            {
                while (em.MoveNext())
                {
                    mBuffersListDic[em.Current.BufferId].Remove(em.Current);
                }
            }
            mWaitRemoveBufferSet.Clear();
        }
    }

    /// <summary>
    /// Ids with no icon name in the battle cache are skipped. Otherwise the id moves to the end,
    /// and once the list reaches MaxEffectIconCount the oldest is dropped. With ids a, b, c and d
    /// listed, adding e makes five, so a is removed and b, c, d, e remain.
    /// </summary>
    private void AddToEffectIconList(int bufferId)
    {
        string iconName = SceneControl.mSelf.BattleCacheContainer.GetModelBufferEffectIcon(bufferId);
        if (string.IsNullOrEmpty(iconName))
        {
            return;
        }
        RemoveFromEffectIconList(bufferId);

        mBufferEffectIconIdList.Add(bufferId);
        if (mBufferEffectIconIdList.Count >= MaxEffectIconCount)
        {
            mBufferEffectIconIdList.RemoveAt(0);
        }
    }

    /// <summary>
    /// Called from the DoWhenEnd methods only once no live entry of the id is left, so stacked
    /// buffers keep one icon until the last of them ends.
    /// </summary>
    private void RemoveFromEffectIconList(int bufferId)
    {
        if (mBufferEffectIconIdList.Contains(bufferId))
        {
            mBufferEffectIconIdList.Remove(bufferId);
        }
    }

    // Message
    private void OnUnderAttack(object obj)
    {
        // Receives the damage of a hit as a boxed int, so obj must be an int or the cast throws.
        // The flush comes first so ended buffers no longer react. Each live buffer then gets
        // HandleUnderAttack, which does nothing unless overridden, as in Buffer26000.
        HandleWaitRemoveBuffers();
        if (mBuffersListDic.Count > 0)
        {
            int damage = (int)obj;
            using (var em = mBuffersListDic.GetEnumerator())
            {
                while (em.MoveNext())
                {
                    List<BufferBase> blist = em.Current.Value;
                    for (int i = 0; i < blist.Count; i++)
                    {
                        blist[i].HandleUnderAttack(damage);
                    }
                }
            }
        }

    }

    /// <summary>
    /// Start is invoked directly before the sibling components are gathered. The effect manager is
    /// built from m_aActionControl, so that field must be set by the time it is built.
    /// </summary>
    private void Awake()
    {
        Start();


        mMoveControl = GetComponent<MoveControl>();
        mSkillControl = GetComponent<SkillControl>();
        mUnderAttackControl = GetComponent<UnderAttackControl>();
        m_sSceneControl = SceneControl.mSelf;
        m_sRender = GetComponent<EasyMotion2D.SpriteRenderer>();
        mBufferEffectManager = new BufferEffectManager(m_aActionControl);

    }


    /// <summary>
    /// Each frame the pending entries are flushed first, then every live buffer is ticked, then the
    /// effect manager runs. A buffer that ends during the loop only marks itself, so the list being
    /// indexed is not shortened. It is removed at the next frame's flush.
    /// </summary>
    private void Update()
    {
        HandleWaitRemoveBuffers();
        if (mBuffersListDic.Count > 0)
        {
            using (var em = mBuffersListDic.GetEnumerator())
            {
                while (em.MoveNext())
                {
                    List<BufferBase> blist = em.Current.Value;
                    for (int i = 0; i < blist.Count; i++)
                    {
                        blist[i].UpdateProcessing();
                    }
                }
            }
        }
        mBufferEffectManager.Update();
    }

    /// <summary>
    /// Applies UnderAttackFly with Param_1, Param_2 and the stored bullet direction and height, but
    /// only for models not sent from the server. The effect plays in both cases, with Param_5 as
    /// the effect and Time as its duration.
    /// </summary>
    private void Process12000(ModelBuffer modelBuffer)
    {

        if (!modelBuffer.IsFromServer)
        {
            mUnderAttackControl.UnderAttackFly(modelBuffer.Param_1, modelBuffer.Param_2,
                BulletAttackDir, BulletAttackHeight);
        }
        mBufferEffectManager.PlayBufferEffect(modelBuffer.Param_5, modelBuffer.Time);
    }

    /// <summary>
    /// Works like Process12000 but through UnderAttackMove. Param_1 is multiplied by
    /// BulletAttackDir, so a direction of -1 with Param_1 of 3 gives a move of -3.
    /// </summary>
    private void Process13000(ModelBuffer modelBuffer)
    {
        if (!modelBuffer.IsFromServer)
        {
            mUnderAttackControl.UnderAttackMove(BulletAttackDir*modelBuffer.Param_1, modelBuffer.Param_2,
                modelBuffer.Param_3, modelBuffer.Param_4, BulletAttackHeight);
        }
        mBufferEffectManager.PlayBufferEffect(modelBuffer.Param_5, modelBuffer.Time);
    }
	
    /// <summary>
    /// Request that Buffer15000 hands to SceneControl.CallMonsters. BatchId tags the summoned group
    /// so that the buffer's end can find it again.
    /// </summary>
    public class CallMonsterBufferContent
    {
        public int Id;
        public int Count;
        public float CallRadius;
        public Vector3 CallerPosition;
        public Vector3 Direction;
        public int BatchId;
    }

	/// <summary>
	/// Request that Buffer21000 hands to SceneControl.CallCloneMen. PropertiesTimes carries Param_4
	/// divided by 10000, so 5000 becomes 0.5.
	/// </summary>
	public class CallCloneMenBufferContent
    {
		public int Count;
		public float  CallRadius;
		public long 	CallerSessionId;
		public float PropertiesTimes;
	}
	
    private abstract class BufferBase
    {
        protected ModelBuffer mModelBuffer;
        protected BufferControl mBufferControl;
        /// <summary>
        /// Every buffer wraps the model and its owning controller. Process starts the effect, and
        /// UpdateProcessing is called for filed entries to tick UpdateFrame or, at the end or on a
        /// forced cancel, run DoWhenEnd. Overrides of DoWhenEnd call base first, so the entry is
        /// already pending when they ask HasBufferOnlyOne.
        /// </summary>
        public BufferBase(ModelBuffer model, BufferControl bufferControl)
        {
            mModelBuffer = model;
            mBufferControl = bufferControl;
        }

        public int BufferId { get { return mModelBuffer.Id; } }

        /// <summary>
        /// Writes through to the model's Time, which Buffer2050 rescales on live entries.
        /// </summary>
        public float AffectTime
        {
            get { return mModelBuffer.Time; }
            set { mModelBuffer.Time = value; }
        }

        public float BeginTime { get { return mModelBuffer.BeginTime; } }
        /// <summary>
        /// Session id of the actor that applied the buffer, given to AddLife by the damage buffers.
        /// Only subclasses can read it.
        /// </summary>
        public long AppliedActorSessionId { protected get; set; }

        public virtual void Process()
        {
            // Stamps the start in game time. One-shot buffers such as Buffer110 skip base.Process
            // and leave BeginTime as it was.
            mModelBuffer.BeginTime = Time.time;
        }

        /// <summary>
        /// Once an entry has ended it is pending and is not asked again: Update and ClearAllBuffers
        /// flush first, and RemoveBufferList skips pending entries. So DoWhenEnd runs once per
        /// entry.
        /// </summary>
        public virtual void UpdateProcessing(bool needForceCancel = false)
        {
            if (mModelBuffer.IsBufferEnd || needForceCancel)
            {
                DoWhenEnd();
            }
            else
            {
                UpdateFrame();
            }
        }

        public virtual void HandleUnderAttack(int damage) { }

        protected virtual void DoWhenEnd()
        {
            mBufferControl.RemoveBuffer(this);
        }

        protected virtual void UpdateFrame() { }
    }


    // Buff: 比如回血比如回魔都是一次性buff
    //////////////////////////
    ///
    ///  造成固定数值的伤害
    /// 
    /// 参数：atk；vatk; time
    ///
    ///

    private class Buffer110 : BufferBase
    {
        public Buffer110(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        /// <summary>
        /// A one-shot buffer: it is never filed, so it is never ticked or ended, and only its
        /// effect lasts for Time. The life change is made only for models not from the server.
        /// </summary>
        public override void Process()
        {
            if (!mModelBuffer.IsFromServer)
            {
                // Param_1 50 and Param_2 10 at Level 3 give 50 + 2 * 10 = 70, which is passed
                // unchanged to AddLife as a buffer change.
                int result = mModelBuffer.Param_1 + (mModelBuffer.Level - 1) * mModelBuffer.Param_2;
                mBufferControl.mUnderAttackControl.AddLife(result, 0, true, AddLifeType.FromBuffer);
            }
            mBufferControl.mBufferEffectManager.PlayBufferEffect(mModelBuffer.Param_5, mModelBuffer.Time);
        }
    }



    /////////////////////////
    ///
    ///  造成伤害百分比
    /// 
    /// 参数：百分比；vatk; time
    ///    100=1%，50%=5000
    ///

    private class Buffer1110 : BufferBase
    {
        public Buffer1110(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            if (!mModelBuffer.IsFromServer)
            {
                // A share of current life in units of 1/10000. Life 2000 with Param_1 500 and
                // Param_2 100 at Level 2 gives 600 / 10000 = 0.06, so 120 is passed on. The
                // product is cut toward zero.
                int result = (int)((int)mBufferControl.mUnderAttackControl.Data.Life *
                                        ((mModelBuffer.Param_1 + (mModelBuffer.Level - 1) * mModelBuffer.Param_2) / 10000f));
                mBufferControl.mUnderAttackControl.AddLife(result, 0, true, AddLifeType.FromBuffer);
            }
            mBufferControl.mBufferEffectManager.PlayBufferEffect(mModelBuffer.Param_5, mModelBuffer.Time);
        }
    }



    /////////////////////////
    ///
    ///  剩余技能CD百分比效果
    /// 
    /// 参数：t,v 剩余技能CD时间上限  剩余技能CD系数=0.1 /sec
    ///

    private class Buffer2030 : BufferBase
    {
        public Buffer2030(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        /// <summary>
        /// Looks up the skill whose class id is Param_3. If the fighter has no such skill, only the
        /// effect plays.
        /// </summary>
        public override void Process()
        {
            ModelSkill curSkill = mBufferControl.mSkillControl.GetModelBySkillClassId(mModelBuffer.Param_3);
            if (curSkill != null)
            {
                // Milliseconds to seconds: Param_1 2000 and Param_2 500 at Level 3 give 3000 /
                // 1000 = 3. Moving BeginTime back by 3 seconds puts the cooldown 3 seconds further
                // along.
                float cdAdjustTime = (mModelBuffer.Param_1 + mModelBuffer.Param_2 * (mModelBuffer.Level - 1)) / 1000.0f;
                curSkill.BeginTime -= cdAdjustTime;
                // Only a fighter that has a PlayerControl gets its attack button told of the
                // change.
                PlayerControl player = mBufferControl.GetComponent<PlayerControl>();
                if (player != null)//这样处理不太合适，本来不该由这里去控制播放刷新cd的动画
                {
                    Attackstick stick = player.GetAttackstick(curSkill);
                    if (stick != null)
                    {
                        stick.UpdateCoolDownSchedule(cdAdjustTime, true);
                    }
                }
            }
            mBufferControl.mBufferEffectManager.PlayBufferEffect(mModelBuffer.Param_5, mModelBuffer.Time);
        }
    }



    /////////////////////////
    ///
    ///  刷新全技能CD
    /// 
    /// 参数：
    ///

    private class Buffer2040 : BufferBase
    {
        public Buffer2040(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            // Resets every skill cooldown, then refreshes the buttons if this fighter is a player.
            mBufferControl.mSkillControl.BrushAllCd();
            PlayerControl player = mBufferControl.GetComponent<PlayerControl>();
            if (player != null)//这样处理不太合适，本来不该由这里去控制播放刷新cd的动画
            {
                player.BrushAllCdStick();
            }
            mBufferControl.mBufferEffectManager.PlayBufferEffect(mModelBuffer.Param_5, mModelBuffer.Time);
        }
    }


    /////////////////////////
    ///
    ///  当前任何Buff持续时间的增减
    /// 
    /// 参数：
    ///

    private class Buffer2050 : BufferBase
    {
        public Buffer2050(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            // Param_3 names the buffer id whose live entries are changed. If that id has no list,
            // nothing changes and only the effect plays.
            List<BufferBase> bufferList = mBufferControl.GetWorkingBufferList(mModelBuffer.Param_3);
            if (bufferList != null)
            {
                for (int i = 0; i < bufferList.Count; i++)
                {
                    // Each Time becomes Time * 1000 + Param_1 + Param_2 * (Level - 1), written
                    // into that entry's model. Time 5 with Param_1 2000 and Param_2 0 gives 7000.
                    bufferList[i].AffectTime = bufferList[i].AffectTime * 1000 + mModelBuffer.Param_1 +
                                                    mModelBuffer.Param_2 * (mModelBuffer.Level - 1);
                }
            }
            mBufferControl.mBufferEffectManager.PlayBufferEffect(mModelBuffer.Param_5, mModelBuffer.Time);
        }
    }


    /////////////////////////
    ///
    ///  空buff，只播放特效，不产生属性效果，也没有图标显示
    /// 
    /// 参数：
    ///

    private class Buffer9999 : BufferBase
    {
        public Buffer9999(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            // Plays the effect only. It is never filed and changes no state.
            mBufferControl.mBufferEffectManager.PlayBufferEffect(mModelBuffer.Param_5, mModelBuffer.Time);
        }
    }





    //
    //UPDATE
    //

    /////////////////////////
    ///
    /// 眩晕
    ///

    private class Buffer10000 : BufferBase
    {
        public Buffer10000(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        /// <summary>
        /// Supersedes earlier stuns without running their end, sets Time from Param_1 and Param_2,
        /// applies the stun and files itself.
        /// </summary>
        public override void Process()
        {
            base.Process();

            // Earlier stun entries are marked without DoWhenEnd, so neither StunEnd nor
            // KeepStun(true) runs between the old stun and the new one.
            mBufferControl.RemoveBufferList(mModelBuffer.Id);

            mModelBuffer.Time = mModelBuffer.Param_1 + mModelBuffer.Param_2 * (mModelBuffer.Level - 1);
            mBufferControl.KeepStun(false);
            mBufferControl.ActionControl.Stun();
            mBufferControl.mBufferEffectManager.PlayBufferEffect(mModelBuffer.Param_5, mModelBuffer.Time);

            mBufferControl.AddToEffectIconList(BufferId);
            mBufferControl.AddBuffer(this);
        }

        /// <summary>
        /// Stops the fighter again and calls Stun each frame for as long as the stun lasts.
        /// </summary>
        protected override void UpdateFrame()
        {
            base.UpdateFrame();
            mBufferControl.KeepStun(false);
            mBufferControl.ActionControl.Stun();

        }

        protected override void DoWhenEnd()
        {
            base.DoWhenEnd();
            if (mBufferControl.ActionControl.CurrStatus != MotionStatus.MOTION_COMMON_ATTACK)
            {
                mBufferControl.KeepStun(true);
            }
            mBufferControl.ActionControl.StunEnd();


            // The effect and icon stay while another live stun entry remains.
            if (mBufferControl.HasBufferOnlyOne(BufferId))
            {
                mBufferControl.mBufferEffectManager.StopBufferEffect(mModelBuffer.Param_5);
                mBufferControl.RemoveFromEffectIconList(BufferId);
            }

        }
    }


    /////////////////////////
    ///
    /// 减速
    ///

    private class Buffer11000 : BufferBase
    {
        public Buffer11000(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            base.Process();

            mBufferControl.RemoveBufferList(BufferId);

            // Units of 1/10000: Param_1 -3000 and Param_2 -500 at Level 2 give -3500, so
            // AddSpeedPercent receives -0.35.
            float value = (mModelBuffer.Param_1 + mModelBuffer.Param_2 * (mModelBuffer.Level - 1)) / 10000f;
            mBufferControl.mMoveControl.AddSpeedPercent(value);

            // The duration comes from Param_3 and Param_4, while the stun takes its duration from
            // Param_1 and Param_2.
            mModelBuffer.Time = mModelBuffer.Param_3 + mModelBuffer.Param_4 * (mModelBuffer.Level - 1);

            mBufferControl.mBufferEffectManager.PlayBufferEffect(mModelBuffer.Param_5, mModelBuffer.Time);

            mBufferControl.AddToEffectIconList(BufferId);
            mBufferControl.AddBuffer(this);
        }

        protected override void UpdateFrame()
        {
            base.UpdateFrame();

            // Keeps the run animation in step with the changed speed on every frame.
            mBufferControl.mMoveControl.UpdateRunAnimSpeed();
        }

        protected override void DoWhenEnd()
        {
            base.DoWhenEnd();

            mBufferControl.mMoveControl.ResumeSpeed();

            if (mBufferControl.HasBufferOnlyOne(BufferId))
            {
                mBufferControl.mBufferEffectManager.StopBufferEffect(mModelBuffer.Param_5);
                mBufferControl.RemoveFromEffectIconList(BufferId);
            }
        }
    }

    /////////////////////////
    ///
    /// 召唤生物
    ///

    private class Buffer15000 : BufferBase
    {
        /// <summary>
        /// Static, so the counter is shared by every BufferControl and each summon in the scene
        /// gets its own batch number, starting at 0.
        /// </summary>
        private static int BatchId =0;
        private int mBatchId;
        public Buffer15000(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            base.Process();
            // Post-increment: the first summon gets batch 0 and the next gets 1.
            mBatchId = BatchId++;
            CallMonsterBufferContent content = new CallMonsterBufferContent();
            content.Id = mModelBuffer.Param_1;
            content.Count = mModelBuffer.Param_2;
            content.CallRadius = mModelBuffer.Param_3;
            content.CallerPosition = mBufferControl.transform.position;
            content.Direction = mBufferControl.ActionControl.CurrDir();
            content.BatchId = mBatchId;
            // Param_1 is the monster id, Param_2 the count and Param_3 the radius. The position
            // and facing are taken from the caller at this moment.
            SceneControl.mSelf.CallMonsters(content);

            // There is no RemoveBufferList here, so several summons of this id can be live at
            // once, each holding its own batch.
            mModelBuffer.Time = mModelBuffer.Param_4;
            mBufferControl.mBufferEffectManager.PlayBufferEffect(mModelBuffer.Param_5, mModelBuffer.Time);

            mBufferControl.AddToEffectIconList(BufferId);
            mBufferControl.AddBuffer(this);
            
        }

        protected override void DoWhenEnd()
        {
            base.DoWhenEnd();

            // At the end, every enemy-group scene object tagged with this batch is killed. Objects
            // of other batches or groups are left alone.
            using (var em = SceneControl.mSelf.ModelGoDicEnumerator)
            {
                while (em.MoveNext())
                {
                    ModelGameObject mgo = em.Current.Value;
                    if (mgo.GroupType == SceneGroupType.EnemyGroup
                        && mgo.Batch == mBatchId)
                    {
                        mgo.CUnderAttack.KillBatchEnemy();
                    }
                }
            }

            if (mBufferControl.HasBufferOnlyOne(BufferId))
            {
                mBufferControl.mBufferEffectManager.StopBufferEffect(mModelBuffer.Param_5);
                mBufferControl.RemoveFromEffectIconList(BufferId);
            }
        }
    }

    /////////////////////////
    ///
    /// 霸体
    ///

    private class Buffer16000 : BufferBase
    {
        public Buffer16000(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            base.Process();
            mBufferControl.RemoveBufferList(BufferId);

            // The flag is set without counting. Superseded entries never clear it, so the end of
            // the live entry is what clears it.
            mBufferControl.mUnderAttackControl.IsInBaTiState = true;
            mModelBuffer.Time = mModelBuffer.Param_1 + (mModelBuffer.Level - 1) * mModelBuffer.Param_2;

            mBufferControl.mBufferEffectManager.PlayBufferEffect(mModelBuffer.Param_5, mModelBuffer.Time);

            mBufferControl.AddToEffectIconList(BufferId);
            mBufferControl.AddBuffer(this);
        }

        protected override void DoWhenEnd()
        {
            base.DoWhenEnd();

            mBufferControl.mUnderAttackControl.IsInBaTiState = false;

            if (mBufferControl.HasBufferOnlyOne(BufferId))
            {
                mBufferControl.mBufferEffectManager.StopBufferEffect(mModelBuffer.Param_5);
                mBufferControl.RemoveFromEffectIconList(BufferId);
            }
        }
    }

    /////////////////////////
    ///
    /// 暗隐
    ///

    private class Buffer18000 : BufferBase
    {
        public Buffer18000(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        ///  技能种类 Model_skill.iType == 1远程技能（射击）2近战技能(挥砍) 这两种技能为普通攻击 其余都是主动技能
        ///  
        ///  1.暗隐期间播当前攻击动作
        ///  2.暗隐期间不可以射击
        ///  3.中断移动，中断射击，可以释放技能，远程技能考虑做突进效果(挥砍技能可忽略)
        

        public override void Process()
        {
            base.Process();

            mBufferControl.RemoveBufferList(BufferId);

            ModelGameObject go = SceneControl.mSelf.GetModelGo(mBufferControl.SessionId);
            if (go != null)
            {
                // Facing comes from the sign of the current direction's x: a negative x gives -1,
                // and zero or positive gives 1.
                int dir = 1;

                if (go.CAction.CurrDir().x < 0)
                {
                    dir = -1;
                }

                go.Disappear = true;
                go.CUnderAttack.Buffer18000Protecting = true;

                Vector3 pos = mBufferControl.transform.position;

                // Moves Param_1 units along the facing. At x 10 with facing -1 and Param_1 3, the
                // target is 7, which ClampPosInCurOrder may then adjust.
                pos.x += dir * mModelBuffer.Param_1;

                mBufferControl.ActionControl.ClampPosInCurOrder(ref pos.x, ref pos.y);

                mBufferControl.transform.position = pos;

                // Time is set from Param_2 only when the scene object exists. Otherwise the model
                // keeps the Time it arrived with.
                mModelBuffer.Time = mModelBuffer.Param_2;
            }

            mBufferControl.mBufferEffectManager.PlayBufferEffect(mModelBuffer.Param_5, mModelBuffer.Time);


            mBufferControl.AddToEffectIconList(BufferId);
            mBufferControl.AddBuffer(this);
        }

        protected override void DoWhenEnd()
        {
            base.DoWhenEnd();

            ModelGameObject go = SceneControl.mSelf.GetModelGo(mBufferControl.SessionId);
            if (go != null)
            {
                // Undoes the hiding and protection set in Process, if the scene object still
                // exists.
                go.Disappear = false;
                go.CUnderAttack.Buffer18000Protecting = false;
            }

            if (mBufferControl.HasBufferOnlyOne(BufferId))
            {
                mBufferControl.mBufferEffectManager.StopBufferEffect(mModelBuffer.Param_5);
                mBufferControl.RemoveFromEffectIconList(BufferId);
            }
        }
    }

    /////////////////////////
    ///
    /// 隐身
    ///

    private class Buffer19000 : BufferBase
    {
        public Buffer19000(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            base.Process();
            mBufferControl.RemoveBufferList(BufferId);

            // Hides the fighter through MoveControl and stops its scene object from attacking. The
            // end calls Display to show the fighter again.
            mBufferControl.mMoveControl.YinShen();

            ModelGameObject go = SceneControl.mSelf.GetModelGo(mBufferControl.SessionId);
            if (go != null)
            {
                go.CanAttack = false;
            }

            mModelBuffer.Time = mModelBuffer.Param_1 + (mModelBuffer.Level - 1) * mModelBuffer.Param_2;
            mBufferControl.mBufferEffectManager.PlayBufferEffect(mModelBuffer.Param_5, mModelBuffer.Time);

            mBufferControl.AddToEffectIconList(BufferId);
            mBufferControl.AddBuffer(this);
        }

        protected override void DoWhenEnd()
        {
            base.DoWhenEnd();
            mBufferControl.mMoveControl.Display();

            if (mBufferControl.HasBufferOnlyOne(BufferId))
            {
                mBufferControl.mBufferEffectManager.StopBufferEffect(mModelBuffer.Param_5);
                mBufferControl.RemoveFromEffectIconList(BufferId);
            }
        }
    }




    /////////////////////////
    ///
    /// 控制免疫
    ///

    private class Buffer20000 : BufferBase
    {
        public Buffer20000(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            base.Process();

            mBufferControl.RemoveBufferList(BufferId);

            // Control immunity is a single flag, cleared by the end of whichever entry is live at
            // that time.
            mBufferControl.mUnderAttackControl.Buffer20000Protecting = true;
            mModelBuffer.Time = mModelBuffer.Param_1 + mModelBuffer.Param_2 * (mModelBuffer.Level - 1);

            mBufferControl.mBufferEffectManager.PlayBufferEffect(mModelBuffer.Param_5, mModelBuffer.Time);

            mBufferControl.AddToEffectIconList(BufferId);
            mBufferControl.AddBuffer(this);
        }

        protected override void DoWhenEnd()
        {
            base.DoWhenEnd();

            mBufferControl.mUnderAttackControl.Buffer20000Protecting = false;

            if (mBufferControl.HasBufferOnlyOne(BufferId))
            {
                mBufferControl.mBufferEffectManager.StopBufferEffect(mModelBuffer.Param_5);
                mBufferControl.RemoveFromEffectIconList(BufferId);
            }
        }
    }

    /////////////////////////
    ///
    /// 傀儡
    ///

    private class Buffer21000 : BufferBase
    {
        /// <summary>
        /// Session ids of the clones made by this entry. It stays null when the model came from the
        /// server.
        /// </summary>
        private List<long> mCalledSessionIdList;

        public Buffer21000(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            base.Process();

            CallCloneMenBufferContent contet = new CallCloneMenBufferContent();
            contet.CallerSessionId = mBufferControl.SessionId;
            contet.CallRadius = mModelBuffer.Param_1;
            contet.Count = mModelBuffer.Param_2;
            contet.PropertiesTimes = mModelBuffer.Param_4 / 10000.0f;


            // Clones are made only locally. A model from the server still runs its timer, effect
            // and icon.
            if (!mModelBuffer.IsFromServer)
            {
                mCalledSessionIdList = SceneControl.mSelf.CallCloneMen(contet);
            }

            mModelBuffer.Time = mModelBuffer.Param_3;

            mBufferControl.mBufferEffectManager.PlayBufferEffect(mModelBuffer.Param_5, mModelBuffer.Time);

            mBufferControl.AddToEffectIconList(BufferId);
            mBufferControl.AddBuffer(this);
        }

        protected override void DoWhenEnd()
        {
            base.DoWhenEnd();

            // Each clone still in the scene loses its protection and then takes -100 percent life
            // through AddLifePercent. Clones that are already gone are skipped.
            if (!mModelBuffer.IsFromServer && mCalledSessionIdList != null && mCalledSessionIdList.Count > 0)
            {
                for (int i = 0; i < mCalledSessionIdList.Count; i++)
                {
                    ModelGameObject go = SceneControl.mSelf.GetModelGo(mCalledSessionIdList[i]);
                    if (go != null)
                    {
                        go.CUnderAttack.IsAnyProtecting = false;    // 不能防御任何攻击
                        go.CUnderAttack.AddLifePercent(-100, 0, false, AddLifeType.FromBuffer);    // 造成-100% 伤害
                    }
                }
            }

            if (mBufferControl.HasBufferOnlyOne(BufferId))
            {
                mBufferControl.mBufferEffectManager.StopBufferEffect(mModelBuffer.Param_5);
                mBufferControl.RemoveFromEffectIconList(BufferId);
            }
        }
    }




    /////////////////////////
    ///
    /// 流血
    ///

    private class Buffer23000 : BufferBase
    {
        /// <summary>
        /// Seconds gathered since the last tick.
        /// </summary>
        private float mAffectTiming;
        public Buffer23000(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            base.Process();

            mBufferControl.RemoveBufferList(BufferId);

            // Param_1 is the duration and Param_2 the life change per tick, passed to AddLife
            // unchanged. The first tick lands at once and later ones come from UpdateFrame.
            mModelBuffer.Time = mModelBuffer.Param_1;

            if (!mModelBuffer.IsFromServer)
            {
                mBufferControl.mUnderAttackControl.AddLife(mModelBuffer.Param_2, 0, true, 3, DamageEffectType.Undefined, AppliedActorSessionId);
            }

            mBufferControl.mBufferEffectManager.PlayBufferEffect(mModelBuffer.Param_5, mModelBuffer.Time);

            mBufferControl.AddToEffectIconList(BufferId);
            mBufferControl.AddBuffer(this);
        }

        protected override void UpdateFrame()
        {
            base.UpdateFrame();

            mAffectTiming += Time.deltaTime;
            // The timer is reset to 0 instead of being reduced by 1, so time past the second is
            // dropped. With frames of 0.3 seconds, the ticks fall at 1.2, 2.4 and 3.6 seconds.
            if (mAffectTiming >= 1.0f)
            {
                if (!mModelBuffer.IsFromServer)
                {
                    mBufferControl.mUnderAttackControl.AddLife(mModelBuffer.Param_2, 0, true, 3, DamageEffectType.Undefined, AppliedActorSessionId);
                }
                mAffectTiming = 0;
            }
        }

        protected override void DoWhenEnd()
        {
            base.DoWhenEnd();

            if (mBufferControl.HasBufferOnlyOne(BufferId))
            {
                mBufferControl.mBufferEffectManager.StopBufferEffect(mModelBuffer.Param_5);
                mBufferControl.RemoveFromEffectIconList(BufferId);
            }
        }
    }

    /////////////////////////
    ///
    /// 火燃烧
    ///

    private class Buffer24000 : BufferBase
    {
        private float mAffectTiming;
        private float mAffectTime;

        int mDamage;
        public Buffer24000(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            base.Process();

            mBufferControl.RemoveBufferList(BufferId);

            mModelBuffer.Time = mModelBuffer.Param_1;

            // Param_4 times Param_2 in units of 1/10000, rounded up. Param_4 1234 and Param_2 1500
            // give 185.1, so the damage is 186.
            mDamage = Mathf.CeilToInt((float)mModelBuffer.Param_4 * (mModelBuffer.Param_2 / 10000f));
            // The tick interval in seconds comes from Param_3 in milliseconds, so 500 gives 0.5. A
            // value of 0 ticks on every frame.
            mAffectTime = mModelBuffer.Param_3 / 1000.0f;

            if (!mModelBuffer.IsFromServer)
            {
                // Sent negated, with the fire element type and the applier's session id.
                mBufferControl.mUnderAttackControl.AddLife(-mDamage, 0, true, 3,
                    DamageEffectType.FireElement, AppliedActorSessionId);
            }

            mBufferControl.mBufferEffectManager.PlayBufferEffect(mModelBuffer.Param_5, mModelBuffer.Time);

            mBufferControl.AddToEffectIconList(BufferId);
            mBufferControl.AddBuffer(this);
        }

        protected override void UpdateFrame()
        {
            base.UpdateFrame();

            mAffectTiming += Time.deltaTime;
            // Uses the same reset as the bleed timer, with the interval in place of one second.
            if (mAffectTiming >= mAffectTime)
            {
                if (!mModelBuffer.IsFromServer)
                {
                    mBufferControl.mUnderAttackControl.AddLife(-mDamage, 0, true, 3,
                        DamageEffectType.FireElement, AppliedActorSessionId);
                }
                mAffectTiming = 0;
            }
        }

        protected override void DoWhenEnd()
        {
            base.DoWhenEnd();

            if (mBufferControl.HasBufferOnlyOne(BufferId))
            {
                mBufferControl.mBufferEffectManager.StopBufferEffect(mModelBuffer.Param_5);
                mBufferControl.RemoveFromEffectIconList(BufferId);
            }
        }
    }

    /////////////////////////
    ///
    /// 冰减速
    ///

    private class Buffer25000 : BufferBase
    {
        public Buffer25000(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            base.Process();

            mBufferControl.RemoveBufferList(BufferId);

            mModelBuffer.Time = mModelBuffer.Param_1;

            if (!mModelBuffer.IsFromServer)
            {
                // Uses the same damage formula as the burn, dealt once at the start with the ice
                // element type.
                int result = -Mathf.CeilToInt((float)mModelBuffer.Param_4 * (mModelBuffer.Param_2 / 10000f));
                mBufferControl.mUnderAttackControl.AddLife(result, 0, true, 3,
                    DamageEffectType.IceElement, AppliedActorSessionId);
            }

            // Param_3 is the speed change in units of 1/10000, so -2000 gives -0.2. It is applied
            // even for models from the server.
            float value = mModelBuffer.Param_3 / 10000f;
            mBufferControl.mMoveControl.AddSpeedPercent(value);

            mBufferControl.mBufferEffectManager.PlayBufferEffect(mModelBuffer.Param_5, mModelBuffer.Time);

            mBufferControl.AddToEffectIconList(BufferId);
            mBufferControl.AddBuffer(this);
        }

        protected override void UpdateFrame()
        {
            base.UpdateFrame();
            mBufferControl.mMoveControl.UpdateRunAnimSpeed();
        }

        protected override void DoWhenEnd()
        {
            base.DoWhenEnd();

            mBufferControl.mMoveControl.ResumeSpeed();

            if (mBufferControl.HasBufferOnlyOne(BufferId))
            {
                mBufferControl.mBufferEffectManager.StopBufferEffect(mModelBuffer.Param_5);
                mBufferControl.RemoveFromEffectIconList(BufferId);
            }
        }

    }






    /////////////////////////
    ///
    /// 光警戒
    ///

    private class Buffer26000 : BufferBase
    {
        public Buffer26000(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            base.Process();

            mBufferControl.RemoveBufferList(BufferId);

            // Only the duration is set here. No damage is dealt on application.
            mModelBuffer.Time = mModelBuffer.Param_1;

            mBufferControl.mBufferEffectManager.PlayBufferEffect(mModelBuffer.Param_5, mModelBuffer.Time);

            mBufferControl.AddToEffectIconList(BufferId);
            mBufferControl.AddBuffer(this);
        }

        /// <summary>
        /// Runs for each hit that OnUnderAttack reports while this entry is live. The damage
        /// argument is not used: each hit adds light damage of ceil(Param_4 * Param_2 / 10000),
        /// negated.
        /// </summary>
        public override void HandleUnderAttack(int damage)
        {
            base.HandleUnderAttack(damage);
            int result = -Mathf.CeilToInt((float)mModelBuffer.Param_4 * (mModelBuffer.Param_2 / 10000f));

            if (!mModelBuffer.IsFromServer)
            {
                mBufferControl.mUnderAttackControl.AddLife(result, 0, true, 3,
                    DamageEffectType.LightElement, AppliedActorSessionId);
            }
        }

        protected override void DoWhenEnd()
        {
            base.DoWhenEnd();
            if (mBufferControl.HasBufferOnlyOne(BufferId))
            {
                mBufferControl.mBufferEffectManager.StopBufferEffect(mModelBuffer.Param_5);
                mBufferControl.RemoveFromEffectIconList(BufferId);
            }
        }
    }

    /////////////////////////
    ///
    /// 光 削弱 降低物理和魔法攻击力
    ///

    private class Buffer27000 : BufferBase
    {
        private int mDeltaValue;
        public Buffer27000(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            base.Process();

            mBufferControl.RemoveBufferList(BufferId);

            mModelBuffer.Time = mModelBuffer.Param_1;

            // Truncated toward zero: Param_4 150 and Param_2 5000 give 75.
            mDeltaValue = (int)(mModelBuffer.Param_4 * (mModelBuffer.Param_2 / 10000f));

            // BeginIndex lives on this controller, so each fighter keeps its own. Only the
            // first application, while BeginIndex is 0, snapshots the attacks and subtracts. A
            // second stacked 27000 on this fighter skips the subtraction until an
            // end resets BeginIndex to 0.
            if (mBufferControl.mBuffer27000BeginIndex == 0)
            {
                // 物理减免
                mBufferControl.mBuffer27000PhyValue = (int)mBufferControl.mUnderAttackControl.Data.PhysicsAttack;
                mBufferControl.mUnderAttackControl.Data.PhysicsAttack -= mDeltaValue;
                // Clamped at 0: an attack of 60 minus 75 is -15 and is stored as 0, while the
                // snapshot keeps 60.
                mBufferControl.mUnderAttackControl.Data.PhysicsAttack = (SafeInteger)Mathf.Max(0, (int)mBufferControl.mUnderAttackControl.Data.PhysicsAttack);


                // 魔法减免
                mBufferControl.mBuffer27000MagValue = (int)mBufferControl.mUnderAttackControl.Data.MagicAttack;
                mBufferControl.mUnderAttackControl.Data.MagicAttack -= mDeltaValue;
                mBufferControl.mUnderAttackControl.Data.MagicAttack = (SafeInteger)Mathf.Max(0, (int)mBufferControl.mUnderAttackControl.Data.MagicAttack);


                mBufferControl.mBuffer27000BeginIndex++;

            }

            mBufferControl.mBufferEffectManager.PlayBufferEffect(mModelBuffer.Param_5, mModelBuffer.Time);
            mBufferControl.AddToEffectIconList(BufferId);
            mBufferControl.AddBuffer(this);
        }

        protected override void DoWhenEnd()
        {
            base.DoWhenEnd();
            // 恢复原有数值


            // 物理恢复
            if (mBufferControl.mBuffer27000PhyValue > 0)
            {
                // A positive snapshot is written back whole, so the example above returns to 60
                // and not to 0 + 75.
                mBufferControl.mUnderAttackControl.Data.PhysicsAttack = (SafeInteger)mBufferControl.mBuffer27000PhyValue;
            }
            else
            {
                mBufferControl.mUnderAttackControl.Data.PhysicsAttack += mDeltaValue;
            }

            // 魔法恢复
            if (mBufferControl.mBuffer27000MagValue > 0)
            {
                mBufferControl.mUnderAttackControl.Data.MagicAttack = (SafeInteger)mBufferControl.mBuffer27000MagValue;
            }
            else
            {
                mBufferControl.mUnderAttackControl.Data.MagicAttack += mDeltaValue;
            }

            if (mBufferControl.HasBufferOnlyOne(BufferId))
            {
                mBufferControl.mBufferEffectManager.StopBufferEffect(mModelBuffer.Param_5);
                mBufferControl.RemoveFromEffectIconList(BufferId);
            }


            // Reset after restoring, so the next 27000 on this fighter takes a fresh snapshot and
            // subtracts again.
            mBufferControl.mBuffer27000BeginIndex = 0;

        }
    }



    /////////////////////////
    ///
    ///  一次性效果buff
    /// 

    private class CommonBufferBase : BufferBase
    {
        public CommonBufferBase(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        /// <summary>
        /// Shared start for the stat buffers: Time from Param_3 + Param_4 * (Level - 1), then the
        /// effect and the icon. It neither supersedes nor files the entry. Each subclass calls
        /// AddBuffer after making its change, so entries of one id stack, and each adds and later
        /// removes its own amount.
        /// </summary>
        public override void Process()
        {
            base.Process();

            mModelBuffer.Time = mModelBuffer.Param_3 + mModelBuffer.Param_4 * (mModelBuffer.Level - 1);

            mBufferControl.mBufferEffectManager.PlayBufferEffect(mModelBuffer.Param_5, mModelBuffer.Time);

            mBufferControl.AddToEffectIconList(BufferId);
        }

        protected override void DoWhenEnd()
        {
            base.DoWhenEnd();
            if (mBufferControl.HasBufferOnlyOne(BufferId))
            {
                mBufferControl.mBufferEffectManager.StopBufferEffect(mModelBuffer.Param_5);
                mBufferControl.RemoveFromEffectIconList(BufferId);
            }
        }
    }





    /////////////////////////
    ///
    /// 基础Buff
    ///

    private class NormalBufferBase : CommonBufferBase
    {
        /// <summary>
        /// Fixed amount added to one or more stat fields in Process and subtracted again in
        /// DoWhenEnd.
        /// </summary>
        protected int mDeltaValue;//增减量为整数

        public NormalBufferBase(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            base.Process();

            // Computed after base.Process, so subclasses must call base.Process before reading it.
            // Param_1 20 and Param_2 5 at Level 4 give 35.
            mDeltaValue = mModelBuffer.Param_1 + (mModelBuffer.Level - 1) * mModelBuffer.Param_2;
        }
    }

    /////////////////////////
    ///
    /// 物理攻击力
    ///

    private class Buffer50 : NormalBufferBase
    {
        public Buffer50(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        /// <summary>
        /// Two Buffer50 entries of 35 raise physical attack by 70, and each end takes back only its
        /// own 35.
        /// </summary>
        public override void Process()
        {
            base.Process();

            mBufferControl.mUnderAttackControl.Data.PhysicsAttack += mDeltaValue;

            mBufferControl.AddBuffer(this);
        }

        protected override void DoWhenEnd()
        {
            base.DoWhenEnd();
            mBufferControl.mUnderAttackControl.Data.PhysicsAttack -= mDeltaValue;
        }
    }

    /////////////////////////
    ///
    /// 物理防御力
    ///

    private class Buffer60 : NormalBufferBase
    {
        public Buffer60(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            base.Process();

            mBufferControl.mUnderAttackControl.Data.PhysicsDefence += mDeltaValue;

            mBufferControl.AddBuffer(this);
        }

        protected override void DoWhenEnd()
        {
            base.DoWhenEnd();
            mBufferControl.mUnderAttackControl.Data.PhysicsDefence -= mDeltaValue;
        }
    }

    /////////////////////////
    ///
    /// 魔法攻击力
    ///


    private class Buffer70 : NormalBufferBase
    {
        public Buffer70(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            base.Process();

            mBufferControl.mUnderAttackControl.Data.MagicAttack += mDeltaValue;

            mBufferControl.AddBuffer(this);
        }

        protected override void DoWhenEnd()
        {
            base.DoWhenEnd();
            mBufferControl.mUnderAttackControl.Data.MagicAttack -= mDeltaValue;
        }
    }

    /////////////////////////
    ///
    /// 魔法防御力
    ///

    private class Buffer80 : NormalBufferBase
    {
        public Buffer80(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            base.Process();

            mBufferControl.mUnderAttackControl.Data.MagicDefence += mDeltaValue;
            mBufferControl.AddBuffer(this);
        }

        protected override void DoWhenEnd()
        {
            base.DoWhenEnd();
            mBufferControl.mUnderAttackControl.Data.MagicDefence -= mDeltaValue;
        }
    }

    /////////////////////////
    ///
    /// 生命值
    ///

    private class Buffer100 : NormalBufferBase
    {
        public Buffer100(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            base.Process();

            // A forced supersede: each earlier live entry of this id runs DoWhenEnd now and
            // removes its life bonus before this one adds its own, so these bonuses replace each
            // other rather than stack.
            mBufferControl.RemoveBufferList(BufferId, true);

            mBufferControl.mUnderAttackControl.Data.Life += mDeltaValue;

            // Refreshed after each change so the shown life matches the data.
            mBufferControl.mUnderAttackControl.RefreshLifeUI();
            mBufferControl.AddBuffer(this);
        }

        protected override void DoWhenEnd()
        {
            base.DoWhenEnd();

            mBufferControl.mUnderAttackControl.Data.Life -= mDeltaValue;

            // Life never goes below 1 here. Life 30 losing a bonus of 50 gives -20, which is
            // stored as 1.
            mBufferControl.mUnderAttackControl.Data.Life = (SafeInteger)Mathf.Max((int)mBufferControl.mUnderAttackControl.Data.Life, 1);
            mBufferControl.mUnderAttackControl.RefreshLifeUI();

        }
    }

    /////////////////////////
    ///
    /// 暴击率
    ///

    private class Buffer130 : NormalBufferBase
    {
        public Buffer130(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            base.Process();

            mBufferControl.mUnderAttackControl.Data.Crt += mDeltaValue;

            mBufferControl.AddBuffer(this);
        }

        protected override void DoWhenEnd()
        {
            base.DoWhenEnd();
            mBufferControl.mUnderAttackControl.Data.Crt -= mDeltaValue;
        }
    }

    /////////////////////////
    ///
    /// 暴击伤害
    ///

    private class Buffer131 : NormalBufferBase
    {
        public Buffer131(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            base.Process();

            mBufferControl.mUnderAttackControl.Data.CrtDam += mDeltaValue;

            mBufferControl.AddBuffer(this);
        }

        protected override void DoWhenEnd()
        {
            base.DoWhenEnd();
            mBufferControl.mUnderAttackControl.Data.CrtDam -= mDeltaValue;
        }
    }

    /////////////////////////
    ///
    /// 抗爆率
    ///

    private class Buffer140 : NormalBufferBase
    {
        public Buffer140(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            base.Process();

            mBufferControl.mUnderAttackControl.Data.Tenacity += mDeltaValue;

            mBufferControl.AddBuffer(this);
        }

        protected override void DoWhenEnd()
        {
            base.DoWhenEnd();
            mBufferControl.mUnderAttackControl.Data.Tenacity -= mDeltaValue;
        }
    }

    /////////////////////////
    ///
    /// 破甲率
    ///

    private class Buffer150 : NormalBufferBase
    {
        public Buffer150(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            base.Process();

            mBufferControl.mUnderAttackControl.Data.BrokenArmour += mDeltaValue;

            mBufferControl.AddBuffer(this);
        }

        protected override void DoWhenEnd()
        {
            base.DoWhenEnd();
            mBufferControl.mUnderAttackControl.Data.BrokenArmour -= mDeltaValue;
        }
    }

    /////////////////////////
    ///
    /// 破甲伤害
    ///

    private class Buffer151 : NormalBufferBase
    {
        public Buffer151(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            base.Process();

            mBufferControl.mUnderAttackControl.Data.BrokenDam += mDeltaValue;

            mBufferControl.AddBuffer(this);
        }

        protected override void DoWhenEnd()
        {
            base.DoWhenEnd();
            mBufferControl.mUnderAttackControl.Data.BrokenDam -= mDeltaValue;
        }
    }

    /////////////////////////
    ///
    /// 格挡率
    ///

    private class Buffer160 : NormalBufferBase
    {
        public Buffer160(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            base.Process();

            mBufferControl.mUnderAttackControl.Data.Ward += mDeltaValue;

            mBufferControl.AddBuffer(this);
        }

        protected override void DoWhenEnd()
        {
            base.DoWhenEnd();
            mBufferControl.mUnderAttackControl.Data.Ward -= mDeltaValue;
        }
    }

    /////////////////////////
    ///
    /// 格挡减免
    ///

    private class Buffer161 : NormalBufferBase
    {
        public Buffer161(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            base.Process();

            mBufferControl.mUnderAttackControl.Data.WardDam += mDeltaValue;

            mBufferControl.AddBuffer(this);
        }

        protected override void DoWhenEnd()
        {
            base.DoWhenEnd();
            mBufferControl.mUnderAttackControl.Data.WardDam -= mDeltaValue;
        }
    }

    /////////////////////////
    ///
    /// 火焰掌握
    ///

    private class Buffer201 : NormalBufferBase
    {
        public Buffer201(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            base.Process();

            mBufferControl.mUnderAttackControl.Data.FireMaster += mDeltaValue;

            mBufferControl.AddBuffer(this);
        }

        protected override void DoWhenEnd()
        {
            base.DoWhenEnd();
            mBufferControl.mUnderAttackControl.Data.FireMaster -= mDeltaValue;
        }
    }

    /////////////////////////
    ///
    /// 冰霜掌握
    ///

    private class Buffer202 : NormalBufferBase
    {
        public Buffer202(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            base.Process();

            mBufferControl.mUnderAttackControl.Data.IceMaster += mDeltaValue;

            mBufferControl.AddBuffer(this);
        }

        protected override void DoWhenEnd()
        {
            base.DoWhenEnd();
            mBufferControl.mUnderAttackControl.Data.IceMaster -= mDeltaValue;
        }
    }

    /////////////////////////
    ///
    /// 正义掌握
    ///

    private class Buffer203 : NormalBufferBase
    {
        public Buffer203(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            base.Process();

            mBufferControl.mUnderAttackControl.Data.LightMaster += mDeltaValue;

            mBufferControl.AddBuffer(this);
        }

        protected override void DoWhenEnd()
        {
            base.DoWhenEnd();
            mBufferControl.mUnderAttackControl.Data.LightMaster -= mDeltaValue;
        }
    }

    /////////////////////////
    ///
    /// 黑暗掌握
    ///

    private class Buffer204 : NormalBufferBase
    {
        public Buffer204(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            base.Process();

            mBufferControl.mUnderAttackControl.Data.DarkMaster += mDeltaValue;

            mBufferControl.AddBuffer(this);
        }

        protected override void DoWhenEnd()
        {
            base.DoWhenEnd();
            mBufferControl.mUnderAttackControl.Data.DarkMaster -= mDeltaValue;
        }
    }

    /////////////////////////
    ///
    /// 火焰伤害
    ///


    private class Buffer210 : NormalBufferBase
    {
        public Buffer210(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            base.Process();

            mBufferControl.mUnderAttackControl.Data.FireDam += mDeltaValue;

            mBufferControl.AddBuffer(this);
        }

        protected override void DoWhenEnd()
        {
            base.DoWhenEnd();
            mBufferControl.mUnderAttackControl.Data.FireDam -= mDeltaValue;
        }
    }

    /////////////////////////
    ///
    /// 冰霜伤害
    ///

    private class Buffer220 : NormalBufferBase
    {
        public Buffer220(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            base.Process();

            mBufferControl.mUnderAttackControl.Data.IceDam += mDeltaValue;

            mBufferControl.AddBuffer(this);
        }

        protected override void DoWhenEnd()
        {
            base.DoWhenEnd();
            mBufferControl.mUnderAttackControl.Data.IceDam -= mDeltaValue;
        }
    }

    /////////////////////////
    ///
    /// 正义伤害
    ///

    private class Buffer230 : NormalBufferBase
    {
        public Buffer230(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            base.Process();

            mBufferControl.mUnderAttackControl.Data.LightDam += mDeltaValue;

            mBufferControl.AddBuffer(this);
        }

        protected override void DoWhenEnd()
        {
            base.DoWhenEnd();
            mBufferControl.mUnderAttackControl.Data.LightDam -= mDeltaValue;
        }
    }

    /////////////////////////
    ///
    /// 黑暗伤害
    ///

    private class Buffer240 : NormalBufferBase
    {
        public Buffer240(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            base.Process();

            mBufferControl.mUnderAttackControl.Data.DarkDam += mDeltaValue;

            mBufferControl.AddBuffer(this);
        }

        protected override void DoWhenEnd()
        {
            base.DoWhenEnd();
            mBufferControl.mUnderAttackControl.Data.DarkDam -= mDeltaValue;
        }
    }

    /////////////////////////
    ///
    /// 火焰效果
    ///



    private class Buffer301 : NormalBufferBase
    {
        public Buffer301(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            base.Process();

            mBufferControl.mUnderAttackControl.Data.FireEffect += mDeltaValue;

            mBufferControl.AddBuffer(this);
        }

        protected override void DoWhenEnd()
        {
            base.DoWhenEnd();
            mBufferControl.mUnderAttackControl.Data.FireEffect -= mDeltaValue;
        }
    }


    /////////////////////////
    ///
    /// 冰霜效果
    ///

    private class Buffer302 : NormalBufferBase
    {
        public Buffer302(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            base.Process();

            mBufferControl.mUnderAttackControl.Data.IceEffect += mDeltaValue;

            mBufferControl.AddBuffer(this);
        }

        protected override void DoWhenEnd()
        {
            base.DoWhenEnd();
            mBufferControl.mUnderAttackControl.Data.IceEffect -= mDeltaValue;
        }
    }

    /////////////////////////
    ///
    /// 正义效果
    ///

    private class Buffer303 : NormalBufferBase
    {
        public Buffer303(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            base.Process();

            mBufferControl.mUnderAttackControl.Data.LightEffect += mDeltaValue;

            mBufferControl.AddBuffer(this);
        }

        protected override void DoWhenEnd()
        {
            base.DoWhenEnd();
            mBufferControl.mUnderAttackControl.Data.LightEffect -= mDeltaValue;
        }
    }

    /////////////////////////
    ///
    /// 黑暗效果
    ///

    private class Buffer304 : NormalBufferBase
    {
        public Buffer304(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            base.Process();

            mBufferControl.mUnderAttackControl.Data.DarkEffect += mDeltaValue;

            mBufferControl.AddBuffer(this);
        }

        protected override void DoWhenEnd()
        {
            base.DoWhenEnd();

            mBufferControl.mUnderAttackControl.Data.DarkEffect -= mDeltaValue;
        }
    }

    /////////////////////////
    ///
    /// 火焰防御
    ///

    private class Buffer310 : NormalBufferBase
    {
        public Buffer310(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            base.Process();

            mBufferControl.mUnderAttackControl.Data.FireDef += mDeltaValue;

            mBufferControl.AddBuffer(this);
        }

        protected override void DoWhenEnd()
        {
            base.DoWhenEnd();

            mBufferControl.mUnderAttackControl.Data.FireDef -= mDeltaValue;
        }
    }

    /////////////////////////
    ///
    /// 冰霜防御
    ///

    private class Buffer320 : NormalBufferBase
    {
        public Buffer320(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            base.Process();

            mBufferControl.mUnderAttackControl.Data.IceDef += mDeltaValue;

            mBufferControl.AddBuffer(this);
        }

        protected override void DoWhenEnd()
        {
            base.DoWhenEnd();

            mBufferControl.mUnderAttackControl.Data.IceDef -= mDeltaValue;
        }
    }

    /////////////////////////
    ///
    /// 正义防御
    ///

    private class Buffer330 : NormalBufferBase
    {
        public Buffer330(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            base.Process();

            mBufferControl.mUnderAttackControl.Data.LightDef += mDeltaValue;

            mBufferControl.AddBuffer(this);
        }

        protected override void DoWhenEnd()
        {
            base.DoWhenEnd();

            mBufferControl.mUnderAttackControl.Data.LightDef -= mDeltaValue;
        }
    }

    /////////////////////////
    ///
    /// 黑暗防御
    ///

    private class Buffer340 : NormalBufferBase
    {
        public Buffer340(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            base.Process();

            mBufferControl.mUnderAttackControl.Data.DarkDef += mDeltaValue;

            mBufferControl.AddBuffer(this);
        }

        protected override void DoWhenEnd()
        {
            base.DoWhenEnd();

            mBufferControl.mUnderAttackControl.Data.DarkDef -= mDeltaValue;
        }
    }

    /////////////////////////
    ///
    /// 全属性防御
    ///

    private class Buffer350 : NormalBufferBase
    {
        public Buffer350(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            base.Process();

            // One amount goes to all four element defences, and the end takes it back from all
            // four.
            mBufferControl.mUnderAttackControl.Data.FireDef += mDeltaValue;
            mBufferControl.mUnderAttackControl.Data.IceDef += mDeltaValue;
            mBufferControl.mUnderAttackControl.Data.LightDef += mDeltaValue;
            mBufferControl.mUnderAttackControl.Data.DarkDef += mDeltaValue;
            mBufferControl.AddBuffer(this);
        }

        protected override void DoWhenEnd()
        {
            base.DoWhenEnd();

            mBufferControl.mUnderAttackControl.Data.FireDef -= mDeltaValue;
            mBufferControl.mUnderAttackControl.Data.IceDef -= mDeltaValue;
            mBufferControl.mUnderAttackControl.Data.LightDef -= mDeltaValue;
            mBufferControl.mUnderAttackControl.Data.DarkDef -= mDeltaValue;
        }
    }

    /////////////////////////
    ///
    /// 冲击力提升
    ///

    private class Buffer401 : NormalBufferBase
    {
        public Buffer401(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            base.Process();

            mBufferControl.mUnderAttackControl.Data.KickHp += mDeltaValue;

            mBufferControl.AddBuffer(this);
        }

        protected override void DoWhenEnd()
        {
            base.DoWhenEnd();
            mBufferControl.mUnderAttackControl.Data.KickHp -= mDeltaValue;
        }
    }

    /////////////////////////
    ///
    /// 吸血值
    ///

    private class Buffer402 : NormalBufferBase
    {
        public Buffer402(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            base.Process();

            mBufferControl.mUnderAttackControl.Data.SuckHp += mDeltaValue;

            mBufferControl.AddBuffer(this);
        }

        protected override void DoWhenEnd()
        {
            base.DoWhenEnd();
            mBufferControl.mUnderAttackControl.Data.SuckHp -= mDeltaValue;
        }
    }

    /////////////////////////
    ///
    /// 护体
    ///

    private class Buffer403 : NormalBufferBase
    {
        public Buffer403(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            base.Process();

            mBufferControl.mUnderAttackControl.Data.TickHp += mDeltaValue;

            mBufferControl.AddBuffer(this);
        }

        protected override void DoWhenEnd()
        {
            base.DoWhenEnd();
            mBufferControl.mUnderAttackControl.Data.TickHp -= mDeltaValue;
        }
    }

    /////////////////////////
    ///
    /// 护体伤害
    ///

    private class Buffer404 : NormalBufferBase
    {
        public Buffer404(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            base.Process();

            mBufferControl.mUnderAttackControl.Data.TickHpPre += mDeltaValue;

            mBufferControl.AddBuffer(this);
        }

        protected override void DoWhenEnd()
        {
            base.DoWhenEnd();
            mBufferControl.mUnderAttackControl.Data.TickHpPre -= mDeltaValue;
        }
    }

    /////////////////////////
    ///
    /// 天罚值
    ///

    private class Buffer405 : NormalBufferBase
    {
        public Buffer405(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            base.Process();

            mBufferControl.mUnderAttackControl.Data.DefHp += mDeltaValue;

            mBufferControl.AddBuffer(this);
        }

        protected override void DoWhenEnd()
        {
            base.DoWhenEnd();
            mBufferControl.mUnderAttackControl.Data.DefHp -= mDeltaValue;
        }
    }

    /////////////////////////
    ///
    /// 天罚伤害
    ///

    private class Buffer406 : NormalBufferBase
    {
        public Buffer406(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            base.Process();

            mBufferControl.mUnderAttackControl.Data.DefDam += mDeltaValue;

            mBufferControl.AddBuffer(this);
        }

        protected override void DoWhenEnd()
        {
            base.DoWhenEnd();
            mBufferControl.mUnderAttackControl.Data.DefDam -= mDeltaValue;
        }
    }




    /////////////////////////
    ///
    /// 百分比基础Buff
    ///


    private class PercentNormalBufferBase : CommonBufferBase
    {
        /// <summary>
        /// Fraction added to a multiplier field and taken off again at the end.
        /// </summary>
        protected float mDeltaValue;//增减量为百分数

        public PercentNormalBufferBase(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            base.Process();

            // Units of 1/10000: Param_1 1000 and Param_2 250 at Level 3 give 1500 / 10000 = 0.15.
            mDeltaValue = (mModelBuffer.Param_1 + mModelBuffer.Param_2 * (mModelBuffer.Level - 1)) / 10000f;
        }
    }

    /////////////////////////
    ///
    /// 物理攻击力百分比
    ///

    private class Buffer1050 : PercentNormalBufferBase
    {
        public Buffer1050(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            base.Process();

            // The multiplier changes by addition, so two entries of 0.15 add 0.3 and not a product
            // of the two.
            mBufferControl.mUnderAttackControl.Data.PhysicalAttackMultiple += mDeltaValue;

            mBufferControl.AddBuffer(this);
        }

        protected override void DoWhenEnd()
        {
            base.DoWhenEnd();
            mBufferControl.mUnderAttackControl.Data.PhysicalAttackMultiple -= mDeltaValue;
        }
    }





    /////////////////////////
    ///
    /// 物理防御力百分比
    ///

    private class Buffer1060 : PercentNormalBufferBase
    {
        public Buffer1060(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            base.Process();

            mBufferControl.mUnderAttackControl.Data.PhysicalDefMultiple += mDeltaValue;

            mBufferControl.AddBuffer(this);
        }

        protected override void DoWhenEnd()
        {
            base.DoWhenEnd();
            mBufferControl.mUnderAttackControl.Data.PhysicalDefMultiple -= mDeltaValue;
        }
    }



    /////////////////////////
    ///
    /// 魔法攻击力百分比
    ///

    private class Buffer1070 : PercentNormalBufferBase
    {
        public Buffer1070(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            base.Process();

            mBufferControl.mUnderAttackControl.Data.MagicAttackMultiple += mDeltaValue;

            mBufferControl.AddBuffer(this);
        }

        protected override void DoWhenEnd()
        {
            base.DoWhenEnd();
            mBufferControl.mUnderAttackControl.Data.MagicAttackMultiple -= mDeltaValue;
        }
    }


    /////////////////////////
    ///
    /// 魔法防御力百分比
    ///

    private class Buffer1080 : PercentNormalBufferBase
    {
        public Buffer1080(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            base.Process();

            mBufferControl.mUnderAttackControl.Data.MagicDefMultiple += mDeltaValue;

            mBufferControl.AddBuffer(this);
        }

        protected override void DoWhenEnd()
        {
            base.DoWhenEnd();
            mBufferControl.mUnderAttackControl.Data.MagicDefMultiple -= mDeltaValue;
        }
    }

    /////////////////////////
    ///
    /// 生命值
    ///

    private class Buffer1100 : PercentNormalBufferBase
    {
        private int mDeltaLife;
        public Buffer1100(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            base.Process();

            // As in Buffer100, earlier entries are cancelled first, so the share is taken of life
            // without their bonus.
            mBufferControl.RemoveBufferList(BufferId, true);

            // A share of life at this moment, truncated: 0.15 of 1010 is 151.5, kept as 151. The
            // amount is stored so the end removes exactly that much, even if life has changed
            // since.
            mDeltaLife = (int)(mDeltaValue * (int)mBufferControl.mUnderAttackControl.Data.Life);
            mBufferControl.mUnderAttackControl.Data.Life += mDeltaLife;

            mBufferControl.mUnderAttackControl.RefreshLifeUI();
            mBufferControl.AddBuffer(this);
        }

        protected override void DoWhenEnd()
        {
            base.DoWhenEnd();

            mBufferControl.mUnderAttackControl.Data.Life -= mDeltaLife;

            // The same floor of 1 as Buffer100, followed by a refresh of the shown life.
            mBufferControl.mUnderAttackControl.Data.Life = (SafeInteger)Mathf.Max((int)mBufferControl.mUnderAttackControl.Data.Life, 1);
            mBufferControl.mUnderAttackControl.RefreshLifeUI();
        }
    }

    /////////////////////////
    ///
    /// 火焰伤害百分比
    ///


    private class Buffer1210 : PercentNormalBufferBase
    {
        public Buffer1210(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            base.Process();

            mBufferControl.mUnderAttackControl.Data.FireDamMultiple += mDeltaValue;

            mBufferControl.AddBuffer(this);
        }

        protected override void DoWhenEnd()
        {
            base.DoWhenEnd();
            mBufferControl.mUnderAttackControl.Data.FireDamMultiple -= mDeltaValue;
        }
    }

    /////////////////////////
    ///
    /// 冰霜伤害百分比
    ///

    private class Buffer1220 : PercentNormalBufferBase
    {
        public Buffer1220(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            base.Process();

            mBufferControl.mUnderAttackControl.Data.IceDamMultiple += mDeltaValue;

            mBufferControl.AddBuffer(this);
        }

        protected override void DoWhenEnd()
        {
            base.DoWhenEnd();
            mBufferControl.mUnderAttackControl.Data.IceDamMultiple -= mDeltaValue;
        }
    }

    /////////////////////////
    ///
    /// 正义伤害百分比
    ///


    private class Buffer1230 : PercentNormalBufferBase
    {
        public Buffer1230(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            base.Process();

            mBufferControl.mUnderAttackControl.Data.LightDamMultiple += mDeltaValue;

            mBufferControl.AddBuffer(this);
        }

        protected override void DoWhenEnd()
        {
            base.DoWhenEnd();
            mBufferControl.mUnderAttackControl.Data.LightDamMultiple -= mDeltaValue;
        }
    }

    /////////////////////////
    ///
    /// 黑暗伤害百分比
    ///

    private class Buffer1240 : PercentNormalBufferBase
    {
        public Buffer1240(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            base.Process();

            mBufferControl.mUnderAttackControl.Data.DarkDamMultiple += mDeltaValue;

            mBufferControl.AddBuffer(this);
        }

        protected override void DoWhenEnd()
        {
            base.DoWhenEnd();
            mBufferControl.mUnderAttackControl.Data.DarkDamMultiple -= mDeltaValue;
        }
    }


    /////////////////////////
    ///
    /// 火焰防御百分比
    ///

    private class Buffer1310 : PercentNormalBufferBase
    {
        public Buffer1310(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            base.Process();

            mBufferControl.mUnderAttackControl.Data.FireDefMultiple += mDeltaValue;

            mBufferControl.AddBuffer(this);
        }

        protected override void DoWhenEnd()
        {
            base.DoWhenEnd();

            mBufferControl.mUnderAttackControl.Data.FireDefMultiple -= mDeltaValue;
        }
    }

    /////////////////////////
    ///
    /// 冰霜防御百分比
    ///

    private class Buffer1320 : PercentNormalBufferBase
    {
        public Buffer1320(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            base.Process();

            mBufferControl.mUnderAttackControl.Data.IceDefMultiple += mDeltaValue;

            mBufferControl.AddBuffer(this);
        }

        protected override void DoWhenEnd()
        {
            base.DoWhenEnd();

            mBufferControl.mUnderAttackControl.Data.IceDefMultiple -= mDeltaValue;
        }
    }

    /////////////////////////
    ///
    /// 正义防御百分比
    ///


    private class Buffer1330 : PercentNormalBufferBase
    {
        public Buffer1330(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            base.Process();

            mBufferControl.mUnderAttackControl.Data.LightDefMultiple += mDeltaValue;

            mBufferControl.AddBuffer(this);
        }

        protected override void DoWhenEnd()
        {
            base.DoWhenEnd();

            mBufferControl.mUnderAttackControl.Data.LightDefMultiple -= mDeltaValue;
        }
    }

    /////////////////////////
    ///
    /// 黑暗防御百分比
    ///

    private class Buffer1340 : PercentNormalBufferBase
    {
        public Buffer1340(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            base.Process();

            mBufferControl.mUnderAttackControl.Data.DarkDefMultiple += mDeltaValue;

            mBufferControl.AddBuffer(this);
        }

        protected override void DoWhenEnd()
        {
            base.DoWhenEnd();

            mBufferControl.mUnderAttackControl.Data.DarkDefMultiple -= mDeltaValue;
        }
    }


    /////////////////////////
    ///
    /// 全属性防御百分比
    ///

    private class Buffer1350 : PercentNormalBufferBase
    {
        public Buffer1350(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            base.Process();

            // The percent form of Buffer350: one fraction goes to all four element defence
            // multipliers and is removed from all four at the end.
            mBufferControl.mUnderAttackControl.Data.FireDefMultiple += mDeltaValue;
            mBufferControl.mUnderAttackControl.Data.IceDefMultiple += mDeltaValue;
            mBufferControl.mUnderAttackControl.Data.LightDefMultiple += mDeltaValue;
            mBufferControl.mUnderAttackControl.Data.DarkDefMultiple += mDeltaValue;
            mBufferControl.AddBuffer(this);
        }

        protected override void DoWhenEnd()
        {
            base.DoWhenEnd();

            mBufferControl.mUnderAttackControl.Data.FireDefMultiple -= mDeltaValue;
            mBufferControl.mUnderAttackControl.Data.IceDefMultiple -= mDeltaValue;
            mBufferControl.mUnderAttackControl.Data.LightDefMultiple -= mDeltaValue;
            mBufferControl.mUnderAttackControl.Data.DarkDefMultiple -= mDeltaValue;
        }
    }




    /////////////////////////
    ///
    /// 冲击力提升百分比
    ///

    private class Buffer1401 : PercentNormalBufferBase
    {
        public Buffer1401(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            base.Process();

            mBufferControl.mUnderAttackControl.Data.KickHpMultiple += mDeltaValue;

            mBufferControl.AddBuffer(this);
        }

        protected override void DoWhenEnd()
        {
            base.DoWhenEnd();
            mBufferControl.mUnderAttackControl.Data.KickHpMultiple -= mDeltaValue;
        }
    }


    /////////////////////////
    ///
    /// 护体百分比
    ///

    private class Buffer1403 : PercentNormalBufferBase
    {
        public Buffer1403(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            base.Process();

            mBufferControl.mUnderAttackControl.Data.TickHpMultiple += mDeltaValue;

            mBufferControl.AddBuffer(this);
        }

        protected override void DoWhenEnd()
        {
            base.DoWhenEnd();
            mBufferControl.mUnderAttackControl.Data.TickHpMultiple -= mDeltaValue;
        }
    }


    /////////////////////////
    ///
    /// 天罚值百分比
    ///


    private class Buffer1405 : PercentNormalBufferBase
    {
        public Buffer1405(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            base.Process();

            mBufferControl.mUnderAttackControl.Data.DefHpMultiple += mDeltaValue;

            mBufferControl.AddBuffer(this);
        }

        protected override void DoWhenEnd()
        {
            base.DoWhenEnd();
            mBufferControl.mUnderAttackControl.Data.DefHpMultiple -= mDeltaValue;
        }
    }

    /////////////////////////
    ///
    /// 天罚伤害百分比
    ///


    private class Buffer1406 : PercentNormalBufferBase
    {
        public Buffer1406(ModelBuffer model, BufferControl bufferControl)
            : base(model, bufferControl)
        {
        }

        public override void Process()
        {
            base.Process();

            // Like the other percent buffers, this changes its multiplier before filing itself,
            // and its end subtracts the same fraction.
            mBufferControl.mUnderAttackControl.Data.DefDamMultiple += mDeltaValue;

            mBufferControl.AddBuffer(this);
        }

        protected override void DoWhenEnd()
        {
            base.DoWhenEnd();
            mBufferControl.mUnderAttackControl.Data.DefDamMultiple -= mDeltaValue;
        }
    }
}
