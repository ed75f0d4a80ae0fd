/*
 * Tracks one actor's hit points and how it reacts to being hit: damage numbers, hit effects and
 * colour flash, knockback and launch, buffer effects, death, relive and the matching health bars.
 * Hits arrive on two paths. Local calls such as UnderAttack, UnderAttackMove, UnderAttackFly and
 * AddLife change state here and, when NeedSendMsg is set, send the event to the server. The
 * matching *Msg methods replay events from the server: they correct position or seed life, then
 * run the same _Impl routines. Life changes update m_lLife and m_lOldLife and then call
 * DisplayUIInfo; reaching zero leads to Death, whose animation ends in DeathEndHandler, which
 * opens the relive flow for the scene type and finally ClearAction removes the actor. Update and
 * LateUpdate handle timed state: slow-motion reset, relive protection expiry, the hit colour fade,
 * regeneration ticks, the once-per-frame monster panel refresh and the shared per-frame effect
 * counter.
 */
using net_protocol;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ActionStatus = ActionControl.ActionStatus;

public class UnderAttackControl : ControlActionBase
{
    /// <summary>
    /// Set to true by every hit taken through UnderAttack that reaches this point, and reset to
    /// false by InitLife. Nothing in this class reads it.
    /// </summary>
    public bool Attacked;
    public int CurrOrderId;

    /// <summary>
    /// Sibling BufferControl that applies the buffers taken from bullets and has its buffers
    /// cleared on death. DestoryAll sets it to null.
    /// </summary>
    private BufferControl m_cBuffer;
    /// <summary>
    /// Any of these five flags makes IsAnyProtecting true, and while it is true AddLife drops every
    /// negative change. ReliveProtecting ends on a timer in Update. The other flags are set and
    /// cleared from outside this class, by BossDeathOperate, or all at once through
    /// IsAnyProtecting.
    /// </summary>
    public bool CommonProtecting;
    public bool ReliveProtecting;
    public bool UnderAttackFlyProtecting;
    public bool Buffer18000Protecting;
    public bool Buffer20000Protecting;
    /// <summary>
    /// Time at which Relive turned on ReliveProtecting. Update ends the protection once
    /// CPlayerConfig.ProtectTime seconds have passed since then.
    /// </summary>
    private float mBeginProtectTime;
    /// <summary>
    /// True only when the local role dealt the latest hit taken through UnderAttack.
    /// DeathEndHandler reads it in PVE1V1_Offline to decide whether DiaoQian is called for a dying
    /// Demon.
    /// </summary>
    private bool m_bDiaoqian;
    /// <summary>
    /// Life before the most recent change. GetOldHPPer turns it into a fraction so the health bars
    /// can show the drain from the old value to the new one, and SendUnderAttack sends it with the
    /// hit.
    /// </summary>
    private SafeInteger m_lOldLife = 0;
    /// <summary>
    /// Optional AI event component. It is given the current HP fraction, a count of hits and a
    /// count of falls, and DeathEndHandler, Relive and RefreshCloneMan reset all three.
    /// </summary>
    private AIEventControl m_cEvent;

    private SafeInteger _m_lLife;

    /// <summary>
    /// Effect started by AddLife_Impl for a heal or life change. Update moves it to the actor every
    /// frame while it is visible, and PlayAddLifeEffectHandler sets it back to null when the effect
    /// ends.
    /// </summary>
    private EffectControl m_cAddLifeEffect;

    /// <summary>
    /// The getter is true if any one of the five flags is set. The setter writes the same value to
    /// all five, so setting false, as KillBatchEnemy does, removes every kind of protection at
    /// once.
    /// </summary>
    public bool IsAnyProtecting
    {
        get
        {
            return ReliveProtecting || UnderAttackFlyProtecting || Buffer18000Protecting || Buffer20000Protecting || CommonProtecting;
        }
        set
        {
            ReliveProtecting = UnderAttackFlyProtecting = Buffer18000Protecting = Buffer20000Protecting = CommonProtecting = value;
        }
    }

    /// <summary>
    /// Current life. The property does not clamp the value: UnderAttack floors it at 0,
    /// AddLife_Impl caps it at Data.Life and floors it at 1 or 0, and both message paths floor it
    /// at 1.
    /// </summary>
    public SafeInteger m_lLife
    {
        get { return _m_lLife; }
        set { _m_lLife = value; }
    }

    /// <summary>
    /// Clip names handed to ActionControl: the hit clip for ground knockback and the death clip for
    /// ChangeToDeath.
    /// </summary>
    private readonly string UAClip = "under_attack";
    private readonly string DeadClip = "dead";
    private MoveControl m_CMove;
    private ComAttackControl m_cComAttack;
    /// <summary>
    /// Horizontal direction of the last hit, used for the death animation and for SendDeath. When
    /// AddLife_Impl kills the actor it first overwrites this with the side the killer stands on.
    /// </summary>
    private int m_iAttackDir;
    /// <summary>
    /// BossDeathOperate sets the scene TimeScale to 0.2, records m_fBeginTime and sets
    /// m_bTimeScale. Update then puts TimeScale back to 1 once m_fEndTime seconds have passed. Only
    /// OnDestroy sets m_bTimeScale back to false.
    /// </summary>
    private float m_fEndTime = 0.4f;
    private bool m_bTimeScale;
    private float m_fBeginTime;

    /// <summary>
    /// While true, ProcessBuffer skips OrdinaryFlyType and DropDown buffers. OnDisable and
    /// OnDestroy reset it to false.
    /// </summary>
    public bool IsInBaTiState
    {
        get;
        set;
    }

    /// <summary>
    /// Number of fly hits in the current airborne sequence, capped at
    /// CPlayerConfig.FlyComboMaxTimes. CanContinueCombo uses it to refuse further local launches
    /// and knockbacks once the cap is reached while flying.
    /// </summary>
    private SafeInteger mFlyComboCount = 0;

    /// <summary>
    /// Key used, together with the attacker's session id, to look up the ModelBullet whose timings
    /// drive knockback, launch and hit shake. The message paths set it from the sender's bullet id.
    /// </summary>
    public int CurrentAttackBulletId { get; set; }

    /// <summary>
    /// The most recent attacker. UnderAttack, UnderAttackMove and the damage-message branch use its
    /// fields without a null check, so callers set it before those calls. UnderAttackMsg and
    /// UnderAttackMoveMsg replace it with the actor looked up by session id.
    /// </summary>
    public ModelGameObject AttackGamObj { get; set; }
    private SkillControl mSkillControl;
    private MonsterAIControl mMonsterAIControl;

    /// <summary>
    /// Fade state for the red hit flash: whether a fade is running and when it started.
    /// </summary>
    private bool mIsTimingUnderAttackColor;
    private float mBeginUnderAttackColorTime;

    /// <summary>
    /// Seconds gathered toward the next regeneration tick. Update spends them in steps of 3.
    /// </summary>
    private float mTimeGiveBack;

    private AudioClip mDeadSoundClip;

    /// <summary>
    /// Hit sounds loaded by InitSounds. RandomPlayUnderAttackSound picks from them at random.
    /// </summary>
    private List<AudioClip> mUnderAttackSoundList = new List<AudioClip>(4);

    /// <summary>
    /// Set by DisplayUIInfo for a Demon that has no panel entry of its own. LateUpdate reads it
    /// once and clears it.
    /// </summary>
    private bool mNeedRefreshMonsterUI;
    /// <summary>
    /// Time.time of the last SendUnderAttack on the path without NeedSendMsg. Used to limit that
    /// path to one message per SendUnderAttakInPveOneInterval seconds.
    /// </summary>
    private float mLastSendUnderAttakStampInPveOne;

    private const int SendUnderAttakInPveOneInterval = 2;

    /// <summary>
    /// One-time seeding flags. The first server life message in FieldBoss, gang battle or 7v7
    /// overwrites local life with the server's currentLife value, and later messages only apply
    /// deltas.
    /// </summary>
    private bool mHasInitedInFieldBoss;
    private bool mHasInitedInGangGvG;
    private bool mHasInitedInSevenPVP;

    //refresh monster ui info per frame
    private static bool mMonsterUIInfoHasRefreshedDone;

    /// <summary>
    /// Static count, shared by every actor, of hit effects played since the last LateUpdate.
    /// PlayUnderAttackEffect stops at Client.PerformanceManager.MaxUnderAttackEffectCount.
    /// </summary>
    private static int mUnderAttackEffectShownCountThisFrame;

    void Awake()
    {
        // Start runs before the sibling components are fetched. m_sSceneControl comes from the
        // static SceneControl.mSelf, so the scene object must exist before this actor awakens.
        Start();
        m_cBuffer = GetComponent<BufferControl>();
        m_aActionControl = GetComponent<ActionControl>();
        m_cComAttack = GetComponent<ComAttackControl>();
        m_cEvent = GetComponent<AIEventControl>();
        m_CMove = GetComponent<MoveControl>();
        mSkillControl = GetComponent<SkillControl>();
        mMonsterAIControl = GetComponent<MonsterAIControl>();
        m_sSceneControl = global::SceneControl.mSelf;
        hasJudgeReliveSkill = false;
    }

    /// <summary>
    /// Sets only CommonProtecting; the other four flags keep their values.
    /// </summary>
    public void SetProtectForEditor(bool protect)
    {
        CommonProtecting = protect;
    }

    void Update()
    {
        // Ends boss-death slow motion: once 0.4 seconds of real Time.time have passed since
        // BossDeathOperate, the scene TimeScale returns to 1.
        if (m_bTimeScale && m_sSceneControl.TimeScale != 1f && Time.time - m_fBeginTime > m_fEndTime)
        {
            m_sSceneControl.TimeScale = 1f;
        }
        // Keeps the heal effect on the actor while it moves.
        if (m_cAddLifeEffect != null && m_cAddLifeEffect.Visible)
        {
            m_cAddLifeEffect.transform.position = transform.position;
        }

        // Ends relive protection after CPlayerConfig.ProtectTime. Switching the renderer back to
        // alpha blend also undoes the additive look that Relive turned on.
        if (ReliveProtecting && Time.time - mBeginProtectTime > CPlayerConfig.ProtectTime)
        {
            ReliveProtecting = false;
            m_aActionControl.SpriteRender.renderMode = RRenderModelAsset.RenderMode.m_AlphaBlend;
        }

        UpdateUnderAttackColor();

        //in battle, update every 3 seconds
        if (Working && m_aActionControl.CurrStatus != ActionStatus.Death)
        {
            // Regeneration runs only while the actor is working and not dead. The while loop makes
            // a long frame pay every tick it covers: 7.2 s of gathered time runs two ticks and
            // leaves 1.2 s.
            mTimeGiveBack += Time.deltaTime;
            while (mTimeGiveBack > 3f)
            {
                // Amount per tick is Life × TickHpPre / 10000 plus TickHp × TickHpMultiple, cut to
                // an int. Example: Life 20000, TickHpPre 50, TickHp 10, TickHpMultiple 2 gives 100
                // + 20 = 120. A zero or negative total skips the tick.
                int hpToAdd = (int)((int)m_mData.Life * (int)m_mData.TickHpPre / 10000.0f + (int)m_mData.TickHp * m_mData.TickHpMultiple);
                if (hpToAdd > 0)
                {
                    // This is applied as if from the server. Regen is never sent,
                    // raises no OnLifeChanged, and changes nothing for server-authoritative
                    // actors. It bypasses AddLifeMsg, so it never performs the one-time seeding
                    // in FieldBoss, gang battle or 7v7.
                    AddLife_Impl(hpToAdd, 0, false, 0, true, DamageEffectType.Undefined);
                }
                mTimeGiveBack -= 3f;
            }
        }
    }

    /// <summary>
    /// Plays the hit effect for one hit unless this frame's shared limit is used up. The count
    /// rises only when an effect is actually played, so lookups that fail do not use up the limit.
    /// </summary>
    private void PlayUnderAttackEffect(int EffectId, Rect area, int attackerHeight, ModelBullet modelBullet, int dir)
    {
        if (mUnderAttackEffectShownCountThisFrame >= Client.PerformanceManager.MaxUnderAttackEffectCount)
        {
            return;
        }
        if (EffectId > 0)
        {
            EffectControl tempEffect = global::SceneControl.mSelf.GetCEffect(EffectId);
            if (tempEffect != null)
            {
                float controlPointX = 0f;
                float controlPointY = 0f;
                // With a known attacker hit height, the effect centres on the attack area raised
                // by that height. Random_Attack_Point > 0 scatters it: with centre (100,50), width
                // 40 and value 10, x falls in [80,120] and y in [140,160] for height 100. Without
                // a height the effect goes to the actor's chest bone point.
                if (attackerHeight > 0)
                {
                    if (modelBullet.Random_Attack_Point > 0)
                    {
                        controlPointX = area.center.x + area.width * UnityEngine.Random.Range(-0.5f, 0.5f);
                        controlPointY = area.center.y + attackerHeight + modelBullet.Random_Attack_Point * UnityEngine.Random.Range(-1f, 1f);
                    }
                    else
                    {
                        controlPointX = area.center.x;
                        controlPointY = area.center.y + attackerHeight;
                    }
                    // Effect height is only set on the branch with an attacker height; the
                    // bone-point branch leaves it as it was.
                    tempEffect.EffectHeight = m_aActionControl.ObjectHeight;
                }
                else
                {
                    Vector2 controlPoint = GetUnderAttackEffectPoint();
                    controlPointX = controlPoint.x;
                    controlPointY = controlPoint.y;
                }

                if (modelBullet.UA_Effect_Random >= 1) //model id --> directly imported from data file ( do not push directly in bullet data )
                {
                    // Spins the effect by a random angle from 0 to 180 degrees.
                    tempEffect.EffectRotation = UnityEngine.Random.Range(0, 180f);
                }
                // The effect is drawn at this actor's render depth and faces dir.
                tempEffect.PlayEffect(EffectId, dir, controlPointX, controlPointY, m_sRender.depth);

                mUnderAttackEffectShownCountThisFrame++;
            }
        }
    }

    /// <summary>
    /// Applies a bullet's buffers to this actor after checking the actor's Under_Type. Fly and
    /// DropDown buffers may be skipped or turned into a DropDown. When NeedSendMsg is set, the
    /// array sent to the server has one slot per original buffer: skipped buffers stay null at
    /// their index and converted ones are stored in their converted form.
    /// </summary>
    public void ProcessBuffer(BulletControl CBullet)
    {
        if (CBullet.m_lBuffers != null)
        {
            ModelBuffer[] processedBuffer = null;
            if (NeedSendMsg)
            {
                // The mirror array exists only when there is a server to tell; otherwise
                // processedBuffer stays null and nothing is sent.
                processedBuffer = new ModelBuffer[CBullet.m_lBuffers.Length];
            }
            for (int i = 0; i < CBullet.m_lBuffers.Length; i++)
            {
                ModelBuffer tempBuffer = CBullet.m_lBuffers[i];
                if (tempBuffer != null)
                {
                    if (tempBuffer.Id == (int)CInternalBuffer.EBufferTypes.OrdinaryFlyType || tempBuffer.Id == (int)CInternalBuffer.EBufferTypes.DropDown)
                    {
                        //ignore fly buffer when on endure boss fight, for safe; enemy under attck with those buffer is forbidden
                        if (IsInBaTiState || Data.Under_Type == (int)(ECharaterType.EnumCharacterUnderAttackType.BaTi))
                        {
                            // BaTi, whether set on this instance or as the actor's Under_Type,
                            // drops both the fly buffer and the DropDown buffer.
                            continue;
                        }
                        // Dot and Sluggish actors, actors bouncing or lying after a drop, and
                        // actors flagged RedEquipGroupNotHitBack drop only DropDown; an
                        // OrdinaryFlyType buffer still passes this check.
                        if ((Data.Under_Type == (int)ECharaterType.EnumCharacterUnderAttackType.Dot ||
                            Data.Under_Type == (int)ECharaterType.EnumCharacterUnderAttackType.Sluggish ||
                            m_aActionControl.IsInDropBouncingAndLieLowState ||
                            Data.RedEquipGroupNotHitBack == (int)ActionRedEquipGroupNotHitBackState.RedEquipGroupNotHitBack) &&
                            tempBuffer.Id == (int)CInternalBuffer.EBufferTypes.DropDown)
                        {
                            continue;
                        }
                        // NoFly and Sluggish actors turn a launch into a ground DropDown through
                        // ConvertBufferFlyToMove. The converted buffer is not checked again, so a
                        // Sluggish actor still receives it.
                        if (Data.Under_Type == (int)ECharaterType.EnumCharacterUnderAttackType.NoFly ||
                            Data.Under_Type == (int)ECharaterType.EnumCharacterUnderAttackType.Sluggish)
                        {
                            if (tempBuffer.Id == (int)CInternalBuffer.EBufferTypes.OrdinaryFlyType)
                            {
                                tempBuffer = ConvertBufferFlyToMove(tempBuffer);
                            }
                        }

                    }

                    // The bullet's facing and height are stored on BufferControl before each
                    // buffer is processed. The attacker's session id falls back to 0 when no
                    // attacker is set.
                    m_cBuffer.BulletAttackDir = CBullet.FaceDir;
                    m_cBuffer.BulletAttackHeight = CBullet.BulletHeight;
                    long id = AttackGamObj != null ? AttackGamObj.SessionId : 0;
                    m_cBuffer.ProcessBuffer(tempBuffer, id);

                    if (processedBuffer != null)
                    {
                        processedBuffer[i] = tempBuffer;
                    }

                }
            }
            if (processedBuffer != null)
            {
                CClientSendMessage.SendBuffers(SessionId, processedBuffer);
            }

        }
    }

    /// <summary>
    /// Local path for one hit. It adjusts CloneWar damage, plays the effect, shake and flash,
    /// lowers life, tells the server or sends a limited report, counts combo, and then runs the
    /// reactions and the death check. Nothing at all happens for an actor that is already dead.
    /// </summary>
    public void UnderAttack(int damage, BulletControl CBullet, ModelBullet modelBullet, DamageEffectType damageType, UnityEngine.Rect attackArea = default(UnityEngine.Rect), int skilLevel = 1)
    {
        // In CloneWar, a hit from a FightStarRes or TheOneStarRes attacker on a Prince or Princess
        // always deals exactly 1 damage. The target's type is read from its own ModelGameObject,
        // found by this actor's SessionId.
        if (Client.CurrentScene.PveMoreType == (int)Swift.SwiftClass.PveMoreType.CloneWar)
        {
            ModelGameObject theone = m_sSceneControl.GetModelGo(SessionId);
            if (AttackGamObj.ModelPlayer.Type == (int)Swift.SwiftClass.PlayerType.FightStarRes || AttackGamObj.ModelPlayer.Type == (int)Swift.SwiftClass.PlayerType.TheOneStarRes)
            {
                if (theone.ModelPlayer.Type == (int)Swift.SwiftClass.PlayerType.Prince || theone.ModelPlayer.Type == (int)Swift.SwiftClass.PlayerType.Princess)
                {
                    damage = 1;
                }
            }
        }
        if (m_aActionControl.CurrStatus == ActionStatus.Death)
        {
            return;
        }
        Attacked = true;
        m_iAttackDir = CBullet.FaceDir;
        int effectId = GetUnderAttackEffectId(CBullet, damageType);
        PlayUnderAttackEffect(effectId, attackArea, AttackGamObj.CAttack.Data.Hit_Height, modelBullet, CBullet.FaceDir);
        UnderAttackShake(CBullet.BulletId);
        BeginUnderAttackColor();

        // The expression-only case (a FallingStarsActivity boss hit by someone other than the
        // local role) shows visuals but changes no life and raises no events.
        if (!IsOnlyResponceUnderAttackExpression())
        {
            // Example: life 500 and damage 700 give old life 500 and life −200, which is clamped
            // to 0. The number shown is still −700, the full damage rather than the amount
            // actually lost.
            m_lOldLife = m_lLife;
            m_lLife = m_lLife - damage;
            if (m_lLife <= 0)
            {
                m_lLife = 0;
            }

            PlayNumberEffect(-damage, damageType);
            DisplayUIInfo();

        }
        // With NeedSendMsg every hit is sent. Without it, a message goes out only outside show
        // scenes, only when the local role or one of its two mercenaries struck, and at most once
        // every 2 seconds.
        if (NeedSendMsg)
        {
            // in mercenary sever mode, because mercenary team's position is dynamic, so send msg to client is better 
            long mercenary_slot_id = 0;
            // The mercenary slot field depends on the attacker. For an ET_MOB attacker with two
            // battle mercenaries it is 0 or 1, matched by session id. With one battle mercenary it
            // is the SlotID of the first entry whose Selected is 1. Otherwise it stays 0. A
            // non-mob attacker sends its own session id in this field.
            if (AttackGamObj.ActorType == (int)ECharaterType.EnumCharaterType.ET_MOB)
            {
                if (Client.MercenaryMgr.GetBattleMercenaryNum() == 2)
                {
                    if (AttackGamObj.SessionId == global::SceneControl.mSelf.MercenaryBattleMgr.MyMercenarySessionId)
                    {
                        mercenary_slot_id = 0;
                    }
                    if (AttackGamObj.SessionId == global::SceneControl.mSelf.MercenaryBattleMgr.MyMercenarySessionId2)
                    {
                        mercenary_slot_id = 1;
                    }
                }
                else if (Client.MercenaryMgr.GetBattleMercenaryNum() == 1 && Client.MercenaryMgr.MercenaryList != null)
                {
                    Mercenary cMercenary = Client.MercenaryMgr.MercenaryList.Find(delegate (Mercenary obj)
                    {
                        if (obj.Selected == 1)
                        {
                            return true;
                        }
                        return false;
                    });
                    if (cMercenary != null)
                    {
                        mercenary_slot_id = cMercenary.SlotID;
                    }
                }
            }
            else
            {
                mercenary_slot_id = AttackGamObj.SessionId;
            }
            CClientSendMessage.SendUnderAttack(SessionId, mercenary_slot_id, damage, CBullet.FaceDir, effectId, CBullet.BulletId, AttackGamObj.ModelPlayer.Id, Data.Id, m_lOldLife, skilLevel);
        }
        else
        {
            if (!m_sSceneControl.IsShowScene())
            {//if not in show or prepare scene, that means this player UnderAttack(1v1) or UnderAttackMsg(7v7)
                if (AttackGamObj.SessionId == Client.ClientRole.role_id || AttackGamObj.SessionId == m_sSceneControl.MercenaryBattleMgr.MyMercenarySessionId || AttackGamObj.SessionId == m_sSceneControl.MercenaryBattleMgr.MyMercenarySessionId2)
                {
                    //if I attack monster, I will unredable to receive this battle message(not send to server by client)
                    //so we have to do :send parameter to server and receive by GSceneLogic::onMessage_BattleEvent_UnderAttack with godlike strike
                    if (Time.time - mLastSendUnderAttakStampInPveOne >= SendUnderAttakInPveOneInterval)
                    {
                        long mercenary_slot_id = 0;
                        if (AttackGamObj.ActorType == (int)ECharaterType.EnumCharaterType.ET_MOB)
                        {
                            if (Client.MercenaryMgr.GetBattleMercenaryNum() == 2)
                            {
                                if (AttackGamObj.SessionId == global::SceneControl.mSelf.MercenaryBattleMgr.MyMercenarySessionId)
                                {
                                    mercenary_slot_id = 0;
                                }
                                if (AttackGamObj.SessionId == global::SceneControl.mSelf.MercenaryBattleMgr.MyMercenarySessionId2)
                                {
                                    mercenary_slot_id = 1;
                                }
                            }
                            else if (Client.MercenaryMgr.GetBattleMercenaryNum() == 1 && Client.MercenaryMgr.MercenaryList != null)
                            {
                                Mercenary cMercenary = Client.MercenaryMgr.MercenaryList.Find(delegate (Mercenary obj)
                                {
                                    if (obj.Selected == 1)
                                    {
                                        return true;
                                    }
                                    return false;
                                });
                                if (cMercenary != null)
                                {
                                    mercenary_slot_id = cMercenary.SlotID;
                                }
                            }
                        }
                        else
                        {
                            mercenary_slot_id = AttackGamObj.SessionId;
                        }
                        mLastSendUnderAttakStampInPveOne = Time.time;
                        CClientSendMessage.SendUnderAttack(SessionId, mercenary_slot_id, damage, CBullet.FaceDir, effectId, CBullet.BulletId, AttackGamObj.ModelPlayer.Id, Data.Id, m_lOldLife, skilLevel);
                    }
                }
            }
        }

        // Only hits dealt by the local role add to the scene combo.
        if (AttackGamObj.SessionId == Client.ClientRole.role_id)
        {
            m_sSceneControl.AddCombo();
        }

        // If the actor already died in mid-air (IsDeadInUnderAttackFly), all the rest is skipped:
        // AI counters, the DiaoQian flag, the move display, sound, life events and the death
        // check.
        if (m_aActionControl.IsDeadInUnderAttackFly == false)
        {
            if (m_cEvent != null)
            {
                m_cEvent.m_lLife = GetHPPer();
                m_cEvent.m_iUnderAttackCount++;
            }
            // The flag reflects only the latest hit, so a final blow from someone else clears it.
            m_bDiaoqian = false;
            if (AttackGamObj.SessionId == Client.ClientRole.role_id)
            {
                m_bDiaoqian = true;
            }
            m_CMove.Display();

            RandomPlayUnderAttackSound();

            if (!IsOnlyResponceUnderAttackExpression())
            {
                // Sibling components receive the damage as a positive number. DontRequireReceiver
                // means a missing handler is not an error.
                SendMessage("OnLifeChanged", damage, SendMessageOptions.DontRequireReceiver);
                SendMessage("OnUnderAttack", damage, SendMessageOptions.DontRequireReceiver);

                // Only damage owned by this client may kill. For actors in IsHandleDamageAsServer,
                // life is floored at 1 and death comes later through DeathMsg; example: 40 life
                // and 60 damage leave 1.
                if (!IsHandleDamageAsServer())
                {
                    if (m_lLife <= 0)
                    {
                        Death(AttackGamObj.SessionId);
                    }
                }
                else
                {
                    m_lLife = Mathf.Max(m_lLife, 1);
                }
            }
        }

    }

    /// <summary>
    /// Replays a hit reported by the server: it seeds life on the first message in FieldBoss or
    /// gang battle, plays the effect, shake and flash, and lowers life. It sends nothing and never
    /// calls Death.
    /// </summary>
    public void UnderAttackMsg(long attackSession, int damage, int dir, int underEffectId, int attackBulletId
        , int currentLife)
    {
        if (m_aActionControl.CurrStatus == ActionStatus.Death)
        {
            return;
        }

        // On the first FieldBoss message, life and old life are both set to the server's
        // currentLife and the damage below is then still applied, unless IsHandleDamageAsServer
        // holds. The gang battle seed also stops right there when the server reports zero or less.
        if (m_sSceneControl.SceneType == (int)EM_SceneType.PVE1V1_Offline && Client.CurrentScene.PveMoreType == (int)Swift.SwiftClass.PveMoreType.FieldBoss && !mHasInitedInFieldBoss)
        {
            m_lLife = m_lOldLife = currentLife;
            mHasInitedInFieldBoss = true;
        }
        else if (m_sSceneControl.SceneType == (int)EM_SceneType.PVP7V7 && Client.CurrentScene.PvpType == (int)Swift.SwiftClass.PvpType.GangMeleeBattle && !mHasInitedInGangGvG)
        {
            m_lLife = m_lOldLife = currentLife;
            mHasInitedInGangGvG = true;
            if (currentLife <= 0)//gang battle, not death
            {
                return;
            }
        }
        // The effect goes to the chest bone point and does not count against the per-frame effect
        // limit.
        if (underEffectId > 0)
        {
            EffectControl tempEffect = global::SceneControl.mSelf.GetCEffect(underEffectId);
            if (tempEffect != null)
            {
                Vector2 controlPoint = GetUnderAttackEffectPoint();
                tempEffect.PlayEffect(underEffectId, dir, controlPoint.x, controlPoint.y, m_sRender.depth);
            }
        }
        // The attacker is looked up again from its session id. When it is found, its hit pause and
        // screen shake run on this client as well, using the same bullet id.
        AttackGamObj = global::SceneControl.mSelf.GetModelGo(attackSession);
        if (AttackGamObj != null)
        {
            AttackGamObj.CAttack.AttackPause(attackBulletId);
            AttackGamObj.CAttack.CheckAndPlayScreenShake(attackBulletId);
        }
        UnderAttackShake(attackBulletId);
        BeginUnderAttackColor();
        PlayNumberEffect(-damage);

        // Server-authoritative actors keep their life here, so their bars show only what the
        // seeding or other messages set.
        if (!IsHandleDamageAsServer())
        {
            m_lOldLife = m_lLife;
            m_lLife = m_lLife - damage;
        }

        if (m_aActionControl.IsDeadInUnderAttackFly == false)
        {
            // A replayed hit never takes life below 1: life 30 with damage 50 becomes 1. Death is
            // left to DeathMsg.
            m_lLife = Mathf.Max(m_lLife, 1);
            DisplayUIInfo();
            if (m_cEvent != null)
            {
                m_cEvent.m_lLife = GetHPPer();
                m_cEvent.m_iUnderAttackCount++;
            }

            // The move display is refreshed only for the local role; other actors on this path
            // skip it.
            if (SessionId == Client.ClientRole.role_id)
            {
                m_CMove.Display();
            }

            RandomPlayUnderAttackSound();
        }
    }

    /// <summary>
    /// Shows this actor in the right panel's shared monster slot. It returns false only when the
    /// actor is not registered in the scene, and LateUpdate takes the true result as a finished
    /// refresh.
    /// </summary>
    bool DisplayMonsterUIInfo()
    {
        UIPlayerInfo theInfo = null;
        ModelGameObject modelGameObject = m_sSceneControl.GetModelGo(SessionId);
        if (modelGameObject == null)
        {
            return false;
        }

        // Slot type 0 is used for ET_BOSS and 1 for every other actor type. Bosses and normal
        // monsters therefore never share a slot.
        int findType = 0;
        if (modelGameObject.ActorType != (int)ECharaterType.EnumCharaterType.ET_BOSS)
        {
            findType = 1;
        }
        //Find Same Sessionid and type to avoid 1v1 and boss fight monsters confusion
        if (m_sSceneControl.UIRPlayerPanel.PlayerInfos != null)
        {
            // Takes the first panel entry of the matching type, in dictionary order, whatever its
            // session. One slot per type is reused for every monster and rebound by
            // AttachedSessionId at the end.
            Dictionary<long, UIPlayerInfo>.Enumerator em = m_sSceneControl.UIRPlayerPanel.PlayerInfos.GetEnumerator();
            while (em.MoveNext())
            {
                if (em.Current.Value.Type == findType)
                {
                    theInfo = em.Current.Value;
                    break;
                }
            }

            if (theInfo != null)
            {
                if (modelGameObject.ActorType == (int)ECharaterType.EnumCharaterType.ET_BOSS)
                {
                    // Bosses also refresh the number of health bar layers before the life values
                    // are set.
                    theInfo.SetBloodNum(modelGameObject.CUnderAttack.Data.BloodNum);
                }

                if (theInfo.Visible == false)
                {
                    // Showing a hidden slot first hides every other right-panel entry, so only one
                    // monster slot is visible at a time.
                    m_sSceneControl.UIRPlayerPanel.AllNoDisPlayer();
                    theInfo.SetHeadImg(modelGameObject.CUnderAttack.Data.Head_img);
                    theInfo.Visible = true;
                }

                if (modelGameObject.CUnderAttack != null)
                {
                    theInfo.SetName((int)modelGameObject.CUnderAttack.Data.Level, modelGameObject.CComAttack.Data.Name);
                    theInfo.SetHeadImg(modelGameObject.CUnderAttack.Data.Head_img);

                    // A living actor gets a drain from the old fraction to the new one. In
                    // PvpSeven and gang battles its overhead bar in PlayerBloodDic gets the same
                    // values. The lookup key and SessionId match because modelGameObject was
                    // fetched by SessionId.
                    if (modelGameObject.CUnderAttack.GetHPPer() > 0)
                    {
                        theInfo.SetLife(modelGameObject.CUnderAttack.GetOldHPPer(), modelGameObject.CUnderAttack.GetHPPer());
                        if (global::SceneControl.mSelf != null && m_sSceneControl.SceneType == (int)EM_SceneType.PVP7V7)
                        {
                            if (Client.CurrentScene.PvpType == (int)Swift.SwiftClass.PvpType.PvpSeven ||
                                Client.CurrentScene.PvpType == (int)Swift.SwiftClass.PvpType.GangMeleeBattle)
                            {
                                if (global::SceneControl.mSelf.PlayerBloodDic.ContainsKey(SessionId))
                                {
                                    global::SceneControl.mSelf.PlayerBloodDic[modelGameObject.SessionId].GetComponent<DisplayName>().UIBlood.Set(modelGameObject.CUnderAttack.GetOldHPPer(), modelGameObject.CUnderAttack.GetHPPer());
                                }
                            }
                        }
                    }
                    else
                    {
                        // A dead actor's slot plays Death from the old fraction, and the overhead
                        // bar is set to 0.
                        theInfo.Death(modelGameObject.CUnderAttack.GetOldHPPer());

                        if (global::SceneControl.mSelf != null && m_sSceneControl.SceneType == (int)EM_SceneType.PVP7V7)
                        {
                            if (Client.CurrentScene.PvpType == (int)Swift.SwiftClass.PvpType.PvpSeven ||
                                Client.CurrentScene.PvpType == (int)Swift.SwiftClass.PvpType.GangMeleeBattle)
                            {
                                if (global::SceneControl.mSelf.PlayerBloodDic.ContainsKey(SessionId))
                                {
                                    global::SceneControl.mSelf.PlayerBloodDic[modelGameObject.SessionId].GetComponent<DisplayName>().UIBlood.Set(modelGameObject.CUnderAttack.GetOldHPPer(), 0);
                                }
                            }
                        }
                    }
                }
            }
        }
        if (theInfo == null)
        {
            // With no slot of this type, all entries are hidden and a new one is created with the
            // actor's name and level, then filled the same way as a found slot.
            m_sSceneControl.UIRPlayerPanel.AllNoDisPlayer();
            theInfo = m_sSceneControl.UIRPlayerPanel.CreateUIInfo(findType, modelGameObject.SessionId, modelGameObject.CUnderAttack.Data.Name
                , (int)modelGameObject.CUnderAttack.Data.Level, -1, false);

            if (theInfo != null)
            {
                if (modelGameObject.ActorType == (int)ECharaterType.EnumCharaterType.ET_BOSS)
                {
                    theInfo.SetBloodNum(modelGameObject.CUnderAttack.Data.BloodNum);
                }

                theInfo.SetHeadImg(modelGameObject.CUnderAttack.Data.Head_img);
                if (modelGameObject.CUnderAttack.GetHPPer() > 0)
                {
                    theInfo.SetLife(modelGameObject.CUnderAttack.GetOldHPPer(), modelGameObject.CUnderAttack.GetHPPer());
                }
                else
                {
                    theInfo.Death(modelGameObject.CUnderAttack.GetOldHPPer());
                }
            }
        }

        theInfo.AttachedSessionId = SessionId;

        return true;
    }

    /// <summary>
    /// Sends the current life to whichever display belongs to this actor: the role panel, a left or
    /// right panel entry, the overhead bar, the mercenary manager, or a deferred monster slot
    /// refresh in LateUpdate.
    /// </summary>
    void DisplayUIInfo()
    {
        if (m_sSceneControl != null)
        {
            // Star, boom-star and clone actors show nothing, except in ArenaBossChallengeWin.
            if (ActorType == (int)ECharaterType.EnumCharaterType.ET_STARS ||
                ActorType == (int)ECharaterType.EnumCharaterType.ET_BOOM_STARS ||
                ActorType == (int)ECharaterType.EnumCharaterType.ET_CLONEMAN)
            {
                if (Client.CurrentScene.PveOne_Type != (int)EM_PveType.ArenaBossChallengeWin)
                {
                    return;
                }
            }
            // The local role uses UIRoleInfo. At zero life, PVE1V1_Offline uses DeathCha; every
            // other scene uses Death and, in PvpSeven or gang battle, empties the overhead bar.
            if (SessionId == Client.ClientRole.role_id)
            {
                if (GetHPPer() > 0)
                {
                    m_sSceneControl.UIRoleInfo.SetLife(GetOldHPPer(), GetHPPer());
                    if (global::SceneControl.mSelf != null && m_sSceneControl.SceneType == (int)EM_SceneType.PVP7V7)
                    {
                        if (Client.CurrentScene.PvpType == (int)Swift.SwiftClass.PvpType.PvpSeven ||
                            Client.CurrentScene.PvpType == (int)Swift.SwiftClass.PvpType.GangMeleeBattle)
                        {
                            if (global::SceneControl.mSelf.PlayerBloodDic.ContainsKey(SessionId))
                            {
                                global::SceneControl.mSelf.PlayerBloodDic[Client.ClientRole.role_id].GetComponent<DisplayName>().UIBlood.Set(GetOldHPPer(), GetHPPer());
                            }
                        }
                    }
                }
                else
                {
                    if (m_sSceneControl.SceneType == (int)EM_SceneType.PVE1V1_Offline)//PVE
                    {
                        m_sSceneControl.UIRoleInfo.DeathCha(GetOldHPPer());
                    }
                    else
                    {
                        m_sSceneControl.UIRoleInfo.Death(GetOldHPPer());
                        if (global::SceneControl.mSelf != null && m_sSceneControl.SceneType == (int)EM_SceneType.PVP7V7)
                        {
                            if (Client.CurrentScene.PvpType == (int)Swift.SwiftClass.PvpType.PvpSeven ||
                                Client.CurrentScene.PvpType == (int)Swift.SwiftClass.PvpType.GangMeleeBattle)
                            {
                                if (global::SceneControl.mSelf.PlayerBloodDic.ContainsKey(SessionId))
                                {
                                    global::SceneControl.mSelf.PlayerBloodDic[Client.ClientRole.role_id].GetComponent<DisplayName>().UIBlood.Set(GetOldHPPer(), 0);
                                }
                            }
                        }
                    }
                }
                //gang gvg
                if (Client.GangMgr.BattleState != ENUM_BATTLE_STATE.ENUM_BATTLE_STATE_END)
                {
                    // While a gang battle has not ended, the role's life is copied into GangMgr
                    // after each change.
                    Client.GangMgr.Life = m_lLife;
                }
            }
            else
            {//NPC
                // The NPC branches are tried in order: FieldBoss passer-by boss, then gang battle
                // (overhead bar only), then non-mercenaries by group and scene, and finally
                // mercenaries, which are handed to MercenaryBattleMgr.
                if (m_sSceneControl.SceneType == (int)EM_SceneType.PVE1V1_Offline && Client.CurrentScene.PveMoreType == (int)Swift.SwiftClass.PveMoreType.FieldBoss)
                {
                    if (GroupType == (int)ECharaterType.EnumCharaterGroup.Passer_by
                        && ActorType == (int)ECharaterType.EnumCharaterType.ET_BOSS)
                    {
                        UIPlayerInfo theEnemyInfo = m_sSceneControl.UIRPlayerPanel.GetPlayerInfo(SessionId);
                        if (theEnemyInfo != null)
                        {
                            if (GetHPPer() > 0)
                            {
                                theEnemyInfo.SetLife(GetOldHPPer(), GetHPPer());
                            }
                            else
                            {
                                //PVE boss dead
                                theEnemyInfo.DeathCha(GetOldHPPer());
                            }
                        }
                    }
                }
                else if (m_sSceneControl.SceneType == (int)EM_SceneType.PVP7V7 && Client.CurrentScene.PvpType == (int)Swift.SwiftClass.PvpType.GangMeleeBattle)
                {
                    if (global::SceneControl.mSelf.PlayerBloodDic.ContainsKey(SessionId))
                    {
                        global::SceneControl.mSelf.PlayerBloodDic[SessionId].GetComponent<DisplayName>().UIBlood.Set(GetOldHPPer(), GetHPPer());
                    }
                }
                else if (!m_sSceneControl.MercenaryBattleMgr.IsMercenary(SessionId))
                {
                    UIPlayerInfo theEnemyInfo = null;
                    // Angle actors use the left panel. The right panel is used in 7v7, in Sports,
                    // and for Demons in offline CloneWar or Sevenes. Any other living Demon is
                    // marked for the shared monster slot refresh in LateUpdate.
                    if (GroupType == (int)ECharaterType.EnumCharaterGroup.Angle)
                    {
                        theEnemyInfo = m_sSceneControl.UILPlayerPanel.GetPlayerInfo(SessionId);
                    }
                    else if (m_sSceneControl.SceneType == (int)EM_SceneType.PVP7V7 || m_sSceneControl.SceneType == (int)EM_SceneType.Sports
                        || m_sSceneControl.SceneType == (int)EM_SceneType.PVE1V1_Offline && GroupType == (int)ECharaterType.EnumCharaterGroup.Angle
                        || (m_sSceneControl.SceneType == (int)EM_SceneType.PVE1V1_Offline &&
                                (Client.CurrentScene.PveMoreType == (int)Swift.SwiftClass.PveMoreType.CloneWar
                                     || Client.CurrentScene.PveMoreType == (int)Swift.SwiftClass.PveMoreType.Sevenes)
                                && GroupType == (int)ECharaterType.EnumCharaterGroup.Demon)
                        )
                    {
                        theEnemyInfo = m_sSceneControl.UIRPlayerPanel.GetPlayerInfo(SessionId);
                    }
                    else if (GroupType == (int)ECharaterType.EnumCharaterGroup.Demon
                        && m_aActionControl.IsDeadInUnderAttackFly == false)
                    {
                        // Clearing the static done flag lets the next LateUpdate refresh the
                        // shared slot, even if another actor already refreshed it this round.
                        mNeedRefreshMonsterUI = true;
                        mMonsterUIInfoHasRefreshedDone = false;
                    }
                    if (theEnemyInfo != null)
                    {
                        theEnemyInfo.AttachedSessionId = SessionId;
                        if (GetHPPer() > 0)
                        {
                            theEnemyInfo.SetLife(GetOldHPPer(), GetHPPer());
                            if (global::SceneControl.mSelf != null && m_sSceneControl.SceneType == (int)EM_SceneType.PVP7V7)
                            {
                                if (Client.CurrentScene.PvpType == (int)Swift.SwiftClass.PvpType.PvpSeven ||
                                    Client.CurrentScene.PvpType == (int)Swift.SwiftClass.PvpType.GangMeleeBattle)
                                {
                                    if (global::SceneControl.mSelf.PlayerBloodDic.ContainsKey(SessionId))
                                    {
                                        global::SceneControl.mSelf.PlayerBloodDic[SessionId].GetComponent<DisplayName>().UIBlood.Set(GetOldHPPer(), GetHPPer());
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Offline Angle actors and CloneWar or Sevenes actors play DeathCha
                            // with the current fraction. Everyone else plays Death from the old
                            // fraction and has the overhead bar set to 0.
                            if (m_sSceneControl.SceneType == (int)EM_SceneType.PVE1V1_Offline && GroupType == (int)ECharaterType.EnumCharaterGroup.Angle)
                            {
                                theEnemyInfo.DeathCha(GetHPPer());
                            }
                            else if (m_sSceneControl.SceneType == (int)EM_SceneType.PVE1V1_Offline &&
                                    (Client.CurrentScene.PveMoreType == (int)Swift.SwiftClass.PveMoreType.CloneWar
                                         || Client.CurrentScene.PveMoreType == (int)Swift.SwiftClass.PveMoreType.Sevenes))
                            {
                                theEnemyInfo.DeathCha(GetHPPer());
                            }
                            else
                            {
                                theEnemyInfo.Death(GetOldHPPer());
                                if (global::SceneControl.mSelf != null && m_sSceneControl.SceneType == (int)EM_SceneType.PVP7V7)
                                {
                                    if (Client.CurrentScene.PvpType == (int)Swift.SwiftClass.PvpType.PvpSeven ||
                                        Client.CurrentScene.PvpType == (int)Swift.SwiftClass.PvpType.GangMeleeBattle)
                                    {
                                        if (global::SceneControl.mSelf.PlayerBloodDic.ContainsKey(SessionId))
                                        {
                                            global::SceneControl.mSelf.PlayerBloodDic[SessionId].GetComponent<DisplayName>().UIBlood.Set(GetOldHPPer(), 0);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    m_sSceneControl.MercenaryBattleMgr.RefreshMercenaryPlayerInfo(SessionId);
                }
            }
        }
    }

    /// <summary>
    /// Current life as a fraction of Data.Life, capped at 1; it is 0 when Data is missing or its
    /// max is zero or less. Example: 750 of 1000 gives 0.75, and 1200 of 1000 gives 1. A negative
    /// life gives a negative fraction, which the display code treats as dead.
    /// </summary>
    public float GetHPPer()
    {
        if (Data != null && (int)Data.Life > 0)
        {
            return Mathf.Min((float)(int)m_lLife / (float)(int)Data.Life, 1);
        }

        return 0;
    }

    /// <summary>
    /// Same calculation for m_lOldLife, giving the start point of a bar's drain.
    /// </summary>
    public float GetOldHPPer()
    {
        if (Data != null && (int)Data.Life > 0)
        {
            return Mathf.Min((float)m_lOldLife / (float)(int)Data.Life, 1);
        }

        return 0;
    }

    /// <summary>
    /// ET_PHYSICZ_INJURE reads PhysicsDefence; any other attack type, including unknown values,
    /// reads MagicDefence.
    /// </summary>
    public float GetDefence(int attackType)
    {
        float defence = 0;

        if (attackType == (int)ECharaterType.EnumCharacterInjureType.ET_PHYSICZ_INJURE)
        {
            defence = (float)(int)m_mData.PhysicsDefence;
        }
        else
        {
            defence = (float)(int)m_mData.MagicDefence;
        }

        return defence;
    }

    /// <summary>
    /// Local knockback entry point. It does nothing while dead, squatting, or when a fly combo is
    /// at its cap. Otherwise it sends the knockback with the current position and heights, and then
    /// applies it locally.
    /// </summary>
    public void UnderAttackMove(int attackDir, float xSpeed, float moveDis, float ySpeedWhenFly, float attackBulletHeight)
    {
        if (m_aActionControl.CurrStatus == ActionStatus.Death ||
                    m_aActionControl.CurrStatus == ActionStatus.Squat ||
                    !CanContinueCombo)
        {//forbid ground when death or squating
            return;
        }

        if (NeedSendMsg)
        {
            CClientSendMessage.SendUnderAttackMove(SessionId, attackDir, xSpeed, moveDis, ySpeedWhenFly, transform.position, CurrentAttackBulletId, attackBulletHeight, m_aActionControl.ObjectHeight, AttackGamObj.SessionId);
        }

        UnderAttackMove_Impl(attackDir, xSpeed, moveDis, ySpeedWhenFly, attackBulletHeight);
    }

    /// <summary>
    /// Server-replayed knockback. It is ignored during a unique skill or when dead or squatting. It
    /// snaps position and height to the sender's values, adopts the sender's bullet and attacker,
    /// and drops queued attack vectors and commands before applying the same knockback. The fly
    /// combo cap is not checked here.
    /// </summary>
    public void UnderAttackMoveMsg(int attackDir, float xSpeed, float moveDis, float ySpeedWhenFly, Vector3 position, int attackBulletId, float attackBulletHeight, float selfHeight, long attackerSessionId)
    {
        if (mSkillControl.IsPlayingUniqueSkill()) return;

        if (m_aActionControl.CurrStatus == ActionStatus.Death ||
                    m_aActionControl.CurrStatus == ActionStatus.Squat)
        {//forbid ground when death or squating
            return;
        }

        m_aActionControl.CorrectLocation(position);
        m_aActionControl.CorrectHeight(selfHeight);
        CurrentAttackBulletId = attackBulletId;
        AttackGamObj = global::SceneControl.mSelf.GetModelGo(attackerSessionId);
        m_cComAttack.ClearVectors();
        m_aActionControl.ClearCommands();
        UnderAttackMove_Impl(attackDir, xSpeed, moveDis, ySpeedWhenFly, attackBulletHeight);
    }

    /// <summary>
    /// Picks one of two reactions from the bullet data: continue a launch while already flying, or
    /// a ground hit with a pushback. An actor in the air but not Flying, or Flying and hit by a
    /// bullet with zero Is_FlyYSpeed, gets neither.
    /// </summary>
    private void UnderAttackMove_Impl(int attackDir, float moveXSpeed, float moveDis, float ySpeedWhenFly, float attackBulletHeight)
    {
        //make sure move distance is positive
        moveDis = Mathf.Max(moveDis, 0);

        Vector3 destPosition = transform.position;
        if (Data.Under_Move != (int)ECharaterType.EnumCharacterUnderAttackMove.NO_MOVE)
        {
            // Example: x = 200, attackDir −1 and moveDis 30 give a target x of 170. NO_MOVE actors
            // keep their x, and moveDis was already raised to at least 0.
            destPosition.x += attackDir * moveDis;
        }

        bool underAttackChangeDir = true;
        if (Data.Under_Change_Dir == (int)ECharaterType.EnumCharacterUnderAttackChangeDir.NO_CHANGE_DIR)
        {//forbid UnderAttack change dir
            underAttackChangeDir = false;
        }

        long id = AttackGamObj != null ? AttackGamObj.SessionId : 0;
        // The bullet is looked up by id and attacker session. If it is missing, an error is logged
        // and no reaction plays.
        ModelBullet modelBullet = m_sSceneControl.BattleCacheContainer.GetModelBullet((int)CurrentAttackBulletId,id);
        if (modelBullet == null)
        {
            LKDebug.LogError("Note! We can not find bullet Id " + CurrentAttackBulletId + " when under attack!");
            return;
        }

        float underAttackPauseTime = 0;
        // While flying, the pause is the smaller of PauseTime and ComboTime, and the flight lasts
        // whatever ComboTime remains. Example: PauseTime 0.1 and ComboTime 0.4 give pause 0.1 and
        // flight 0.3; PauseTime 0.5 gives pause 0.4 and flight 0.
        if (m_aActionControl.CurrStatus == ActionStatus.Flying && modelBullet.Is_FlyYSpeed != 0)
        {
            IncreaseFlyComboCount();
            if (modelBullet.PauseTime >= modelBullet.ComboTime)
            {
                underAttackPauseTime = modelBullet.ComboTime;
            }
            else
            {
                underAttackPauseTime = modelBullet.PauseTime;
            }
            float underAttackFlyDurationTime = Mathf.Max(modelBullet.ComboTime - modelBullet.PauseTime, 0);
            m_aActionControl.BeginUnderAttackFly(moveXSpeed, ySpeedWhenFly, attackDir, underAttackChangeDir, underAttackPauseTime, underAttackFlyDurationTime);

            if (mMonsterAIControl != null)
            {
                mMonsterAIControl.SpeekDisvisible();
            }
        }
        else if (!m_aActionControl.IsInAir && m_aActionControl.CurrStatus != ActionStatus.Flying)
        {
            // A ground hit uses WoundTime in the same way: the pause is min(PauseTime, WoundTime)
            // and the push lasts max(WoundTime − PauseTime, 0) while the hit clip plays toward
            // destPosition.
            if (modelBullet.PauseTime >= modelBullet.WoundTime)
            {
                underAttackPauseTime = modelBullet.WoundTime;
            }
            else
            {
                underAttackPauseTime = modelBullet.PauseTime;
            }
            float UnderAttackMoveDurationTime = Mathf.Max(modelBullet.WoundTime - modelBullet.PauseTime, 0);

            m_aActionControl.BeginUnderAttackMove(UAClip, moveXSpeed, attackDir, destPosition, underAttackChangeDir, underAttackPauseTime, UnderAttackMoveDurationTime);
        }
    }

    /// <summary>
    /// Local launch. It is refused when dead or at the fly combo cap. It is applied first, so the
    /// message sends the direction UnderAttackFly_Impl just stored in m_iAttackDir together with
    /// the resulting position.
    /// </summary>
    public void UnderAttackFly(float flyXSpeed, float flyYSpeed, int attackDir, float attackBulletHeight)
    {
        if (m_aActionControl.CurrStatus == ActionStatus.Death
                    || !CanContinueCombo)
        {
            return;
        }

        UnderAttackFly_Impl(flyXSpeed, flyYSpeed, attackDir, attackBulletHeight);

        //send fly's detail param to server
        if (NeedSendMsg)
        {
            CClientSendMessage.SendUnderAttackFly(SessionId, m_iAttackDir, flyXSpeed, flyYSpeed, transform.position, CurrentAttackBulletId, attackBulletHeight, m_aActionControl.ObjectHeight);
        }
    }

    /// <summary>
    /// Server-replayed launch. It is ignored when dead or during a unique skill. Position, height
    /// and bullet id are taken from the sender, and queued attack vectors and commands are dropped
    /// first.
    /// </summary>
    public void UnderAttackFlyMsg(int attackDir, float flyXSpeed, float flyYSpeed, Vector3 position, int attackBulletId,
        float attackBulletHeight, float selfHeight)
    {
        if (m_aActionControl.CurrStatus == ActionStatus.Death
                    || mSkillControl.IsPlayingUniqueSkill())
        {
            return;
        }

        CurrentAttackBulletId = attackBulletId;
        m_aActionControl.CorrectLocation(position);
        m_aActionControl.CorrectHeight(selfHeight);
        m_cComAttack.ClearVectors();
        m_aActionControl.ClearCommands();
        UnderAttackFly_Impl(flyXSpeed, flyYSpeed, attackDir, attackBulletHeight);
    }

    /// <summary>
    /// Starts or renews a launch: it stores the direction, counts the combo, works out the vertical
    /// speed, and starts the fly with the bullet's HitTime as the pause and DropShake as the shake.
    /// </summary>
    private void UnderAttackFly_Impl(float flyXSpeed, float flyYSpeed, int attackDir, float attackBulletHeight)
    {
        m_iAttackDir = attackDir;
        bool underAttackChangeDir = true;
        if (Data.Under_Change_Dir == (int)ECharaterType.EnumCharacterUnderAttackChangeDir.NO_CHANGE_DIR)
        {//forbid UnderAttack change dir
            underAttackChangeDir = false;
        }
        long id = AttackGamObj != null ? AttackGamObj.SessionId : 0;
        ModelBullet modelBullet = m_sSceneControl.BattleCacheContainer.GetModelBullet((int)CurrentAttackBulletId,id);
        if (modelBullet == null)
        {
            LKDebug.LogError("Note! We can not find bullet Id " + CurrentAttackBulletId + " when under attack!");
            return;
        }

        IncreaseFlyComboCount();

        if (Mathf.Approximately(flyYSpeed, 0) == false)//>0 is valid
        {
            // A nonzero flyYSpeed is recalculated by ActionControl from the bullet's height and
            // the actor's own height. A zero value keeps the current vertical velocity, so a hit
            // with no lift leaves the arc as it was.
            flyYSpeed = ActionControl.CalcFlyYSpeedByUnderAttackFly(attackBulletHeight, m_aActionControl.ObjectHeight, flyYSpeed);
        }
        else
        {
            flyYSpeed = m_aActionControl.YCurrentFlyVelocity;
        }

        m_aActionControl.BeginUnderAttackFly(flyXSpeed, flyYSpeed, m_iAttackDir, underAttackChangeDir, modelBullet.HitTime, 0);
        m_aActionControl.HitShakeBegin((int)ECharaterType.EnumCharaterHitShakeType.Flying, modelBullet.DropShake);

        if (mMonsterAIControl != null)
        {
            mMonsterAIControl.SpeekDisvisible();
        }
    }

    /// <summary>
    /// False only while Flying with the combo count at FlyComboMaxTimes. On the ground it is always
    /// true, because the next launch starts the count again.
    /// </summary>
    private bool CanContinueCombo
    {
        get
        {
            bool can = true;
            if (m_aActionControl.CurrStatus == ActionStatus.Flying && mFlyComboCount >= Singleton<CPlayerConfig>.Instance.FlyComboMaxTimes)
            {//forbid fly combo more than the configured times, for safe
                can = false;
            }
            return can;
        }
    }

    /// <summary>
    /// The first launch from any non-flying state sets the count to 1 and adds a fall to the AI
    /// event counter. Each later hit while flying adds one, up to the cap. Example with a cap of 5:
    /// 1, 2, 3, 4, 5, 5.
    /// </summary>
    void IncreaseFlyComboCount()
    {
        if (m_aActionControl.CurrStatus == ActionStatus.Flying)
        {
            if (mFlyComboCount < Singleton<CPlayerConfig>.Instance.FlyComboMaxTimes)
            {
                mFlyComboCount = mFlyComboCount + 1;
            }
        }
        else
        {
            mFlyComboCount = 1;
            if (m_cEvent != null)
            {
                m_cEvent.m_iFellDown++;
            }
        }
    }

    /// <summary>
    /// Kills this actor outright. With no attacker set, and only while the scene's attack order
    /// equals CurrOrderId, the first valid Angle actor in the scene dictionary becomes the
    /// attacker. Without any attacker nothing happens.
    /// </summary>
    public void KillBatchEnemy()
    {
        if (AttackGamObj == null)
        {
            if (m_sSceneControl.CurrAttackOrder != CurrOrderId)
                return;
            Dictionary<long, ModelGameObject>.Enumerator em = global::SceneControl.mSelf.ModelGoDicEnumerator;
            while (em.MoveNext())
            {
                ModelGameObject modelGo = em.Current.Value;
                if (modelGo.GroupType == (int)ECharaterType.EnumCharaterGroup.Angle && modelGo.Valid == true)
                {
                    AttackGamObj = modelGo;
                    break;
                }
            }
        }

        //assume the magic attack effect can reach
        if (AttackGamObj != null)
        {
            // Protection has to be cleared first because AddLife drops negative changes while any
            // flag is set. The −100% change then goes through AddLife, so it is sent when
            // NeedSendMsg is set and kills unless IsHandleDamageAsServer holds.
            IsAnyProtecting = false;
            AddLifePercent(-100, 0, false, 0);
        }
    }

    /// <summary>
    /// Local death. It does nothing if already dead or dead in mid-air. Otherwise it reports the
    /// death, fake-kills the linked mercenaries, starts the death animation (which ends in
    /// DeathEndHandler), handles boss and challenge rules and the death sound, and then ends the
    /// battle in the way each mode needs.
    /// </summary>
    void Death(long killerSessionId = 0)
    {
        if (m_aActionControl.CurrStatus == ActionStatus.Death ||
            m_aActionControl.IsDeadInUnderAttackFly == true)
        {
            return;
        }
        if (Client.CurrentScene.PveMoreType == (int)Swift.SwiftClass.PveMoreType.Castle)
        {
            Client.PveCastle.DeathMonster();
        }
        if (NeedSendMsg)
        {
            CClientSendMessage.SendDeath(SessionId, m_iAttackDir);
        }

        // SevenSoul keeps its mercenaries alive when this actor dies.
        if (Client.CurrentScene.PvpType != (int)Swift.SwiftClass.PvpType.SevenSoul)
        {
            CheckFakeKillMercenary();
        }

        //UnderAttack
        m_aActionControl.ChangeToDeath(DeadClip, m_iAttackDir, new ActionControl.DHandler(DeathEndHandler));

        //if boss is dead , clear other monsters except one of them
        if (m_sSceneControl.SceneType == (int)EM_SceneType.PVE1V1 ||
            m_sSceneControl.SceneType == (int)EM_SceneType.PVE1V1_Offline && Client.CurrentScene.PveMoreType != (int)Swift.SwiftClass.PveMoreType.Castle)
        {
            // Any Demon that dies in PVE1V1, or in offline scenes other than Castle, calls
            // BossDeathOperate, which acts only when the actor is an ET_BOSS.
            if (GroupType == (int)ECharaterType.EnumCharaterGroup.Demon)
            {
                BossDeathOperate(true);
            }
        }
        if (SessionId == Client.ClientRole.role_id && m_sSceneControl.SceneType == (int)EM_SceneType.PVE1V1 && Client.CurrentScene.PveOne_Type != (int)EM_PveType.FallingStarsActivity)
        {
            // When the local role dies in PVE1V1, outside FallingStarsActivity, every actor gets
            // common protection and the scene timer stops. ReliveHandler removes that protection
            // when the role comes back.
            m_sSceneControl.SetAllCommonProtect(true);
            m_sSceneControl.NeedStopTiming = true;
        }

        IsChallengeBossEnd(SessionId);

        PlayDeadSound();
        // Each 7v7 mode ends with its own return. PvpSeven and gang battle report the dead player
        // and clear buffers themselves. SevenSoul and Convoy clear buffers only when their side
        // check ends the battle.
        if (m_sSceneControl.SceneType == (int)EM_SceneType.PVP7V7 && Client.CurrentScene.PvpType == (int)Swift.SwiftClass.PvpType.PvpSeven)//7v7
        {
            CClientSendMessage.SendGroupPlayerDead(killerSessionId, SessionId);
            m_cBuffer.ClearAllBuffers();

            return;
        }
        else if (m_sSceneControl.SceneType == (int)EM_SceneType.PVP7V7 && Client.CurrentScene.PvpType == (int)Swift.SwiftClass.PvpType.SevenSoul)//7v7七魂
        {
            IsGhostEnd(m_cBuffer);
            return;
        }
        else if (m_sSceneControl.SceneType == (int)EM_SceneType.PVP7V7 && Client.CurrentScene.PvpType == (int)Swift.SwiftClass.PvpType.Convoy)//7v7护送
        {
            IsConvoyBattleEnd(m_cBuffer);
            return;
        }
        else if (m_sSceneControl.SceneType == (int)EM_SceneType.PVP7V7 && Client.CurrentScene.PvpType == (int)Swift.SwiftClass.PvpType.GangMeleeBattle)//公会对战
        {
            CClientSendMessage.SendGroupPlayerDead(killerSessionId, SessionId);
            m_cBuffer.ClearAllBuffers();
            return;
        }
        else if (m_sSceneControl.SceneType == (int)EM_SceneType.PVP7V7 && !m_sSceneControl.MercenaryBattleMgr.IsMercenary(SessionId) && ActorType != (int)ECharaterType.EnumCharaterType.ET_CLONEMAN)
        {
            //must send before notify player dead
            BattleDetail.SendBattleDetail();

            // Because WaitToSendPVPDeath has no yield before its send, StartCoroutine runs it to
            // the end at once, right after the battle detail is sent.
            StartCoroutine(WaitToSendPVPDeath());
        }
        else if (m_sSceneControl.SceneType == (int)EM_SceneType.PVE1V1_Offline)
        {
            // In offline CloneWar, Sevenes and FieldBoss, only hero deaths are reported as group
            // player deaths.
            if (Client.CurrentScene.PveMoreType == (int)Swift.SwiftClass.PveMoreType.CloneWar ||
                Client.CurrentScene.PveMoreType == (int)Swift.SwiftClass.PveMoreType.Sevenes ||
                Client.CurrentScene.PveMoreType == (int)Swift.SwiftClass.PveMoreType.FieldBoss)
            {
                if (ActorType == (int)ECharaterType.EnumCharaterType.ET_HERO)
                {
                    CClientSendMessage.SendGroupPlayerDead(killerSessionId, SessionId);
                }
            }
        }

        m_cBuffer.ClearAllBuffers();
    }

    /// <summary>
    /// Splits every scene actor into this client's side (the local role and actors whose
    /// MercenaryType is MyMercenary) and everyone else. If either side has no living member, it
    /// records and sends the convoy result. The enemy check comes first, so when both sides are
    /// wiped, or there are no enemies at all, the result is a win.
    /// </summary>
    private void IsConvoyBattleEnd(BufferControl m_cBuffer)
    {
        Dictionary<long, ModelGameObject> allThePlayersDic = m_sSceneControl.ModelGoDic;

        List<ModelGameObject> selfSideList = new List<ModelGameObject>();
        List<ModelGameObject> enemySideList = new List<ModelGameObject>();

        foreach (KeyValuePair<long, ModelGameObject> player in allThePlayersDic)
        {
            if (player.Key == Client.ClientRole.role_id || player.Value.ModelPlayer.MercenaryType == PlayersType.MyMercenary)
            {
                selfSideList.Add(player.Value);
            }
            else
            {
                enemySideList.Add(player.Value);
            }
        }

        if (selfSideList != null && enemySideList != null)
        {
            ModelGameObject selfSideAlive = selfSideList.Find(delegate (ModelGameObject mo)
            {
                if (mo.IsDead == false)
                {//如果自己一方有角色没死
                    return true;
                }
                return false;
            });

            ModelGameObject enemySideAlive = enemySideList.Find(delegate (ModelGameObject mo)
            {
                if (mo.IsDead == false)
                {//如果敌人一方有角色没死
                    return true;
                }
                return false;
            });

            if (selfSideAlive == null || enemySideAlive == null)
            {
                if (enemySideAlive == null)
                {
                    if (Client.ConvoyMgr != null)
                    {
                        Client.ConvoyMgr.BattleResult = (int)GroupPVPResult.WIN;
                    }
                    CClientSendMessage.SendConvoyBattleEnd(true);
                    if (m_cBuffer != null)
                        m_cBuffer.ClearAllBuffers();
                }
                else
                {
                    if (Client.ConvoyMgr != null)
                    {
                        Client.ConvoyMgr.BattleResult = (int)GroupPVPResult.LOSE;
                    }
                    CClientSendMessage.SendConvoyBattleEnd(false);
                    if (m_cBuffer != null)
                        m_cBuffer.ClearAllBuffers();
                }
            }
        }
    }

    /// <summary>
    /// Same side check for SevenSoul. SoulManager.IsBattleEnd is set to true on a win and false on
    /// a loss, and the result is sent with the same flag.
    /// </summary>
    private void IsGhostEnd(BufferControl m_cBuffer)
    {
        Dictionary<long, ModelGameObject> allThePlayersDic = m_sSceneControl.ModelGoDic;

        List<ModelGameObject> selfSideList = new List<ModelGameObject>();
        List<ModelGameObject> enemySideList = new List<ModelGameObject>();

        foreach (KeyValuePair<long, ModelGameObject> player in allThePlayersDic)
        {
            if (player.Key == Client.ClientRole.role_id || player.Value.ModelPlayer.MercenaryType == PlayersType.MyMercenary)
            {
                selfSideList.Add(player.Value);
            }
            else
            {
                enemySideList.Add(player.Value);
            }
        }

        if (selfSideList != null && enemySideList != null)
        {
            ModelGameObject selfSideAlive = selfSideList.Find(delegate (ModelGameObject mo)
            {
                if (mo.IsDead == false)
                {//如果自己一方有角色没死
                    return true;
                }
                return false;
            });

            ModelGameObject enemySideAlive = enemySideList.Find(delegate (ModelGameObject mo)
            {
                if (mo.IsDead == false)
                {//如果敌人一方有角色没死
                    return true;
                }
                return false;
            });

            if (selfSideAlive == null || enemySideAlive == null)
            {
                if (enemySideAlive == null)
                {
                    if (Client.SoulManager != null)
                    {
                        Client.SoulManager.IsBattleEnd = true;
                    }
                    CClientSendMessage.SendSoulBattleEndMessage(true);
                    if (m_cBuffer != null)
                        m_cBuffer.ClearAllBuffers();
                }
                else
                {
                    if (Client.SoulManager != null)
                    {
                        Client.SoulManager.IsBattleEnd = false;
                    }
                    CClientSendMessage.SendSoulBattleEndMessage(false);
                    if (m_cBuffer != null)
                        m_cBuffer.ClearAllBuffers();
                }
            }
        }
    }

    /// <summary>
    /// Runs only in PVE1V1 ArenaBossChallengeWin. The role's death sends a failed result. A boss
    /// death moves on to the next boss or, after the last one, sends a successful result. The score
    /// comes from RoleBattleDamage with the value of game config entry 314.
    /// </summary>
    private void IsChallengeBossEnd(long sID)
    {
        if (m_sSceneControl.SceneType == (int)EM_SceneType.PVE1V1 && Client.CurrentScene.PveOne_Type == (int)EM_PveType.ArenaBossChallengeWin)
        {//checkpoints are done
            if (sID == Client.ClientRole.role_id)
            {
                int score = m_sSceneControl.RoleBattleDamage(CDataMgr.GameConfig.GetData<int>(314, WDB_GameConfig.Param));

                CClientSendMessage.SendChallengeEnd(score, false);//hero dead battle end
            }

            else
            {
                //means monster dead

                if (Client.ChallengeBossMgr == null)
                {
                    // Without a challenge manager the dead sound plays again and buffers are
                    // cleared before returning; Death then clears them once more.
                    PlayDeadSound();
                    m_cBuffer.ClearAllBuffers();
                    Debug.Log("Client.ChallengeBossMgr == null");
                    return;
                }

                // Only actors listed in MonsterObj move the challenge forward; other deaths leave
                // the boss index as it is.
                ModelGameObject mo = Client.ChallengeBossMgr.MonsterObj.Find(delegate (ModelGameObject obj)
                {
                    if (obj.SessionId == SessionId)
                        return true;
                    return false;
                }
               );

                if (!m_sSceneControl.MercenaryBattleMgr.IsMercenary(SessionId) && mo != null)
                {
                    UIPlayerInfo theEnemyInfo = m_sSceneControl.UIRPlayerPanel.GetPlayerInfo(SessionId);
                    if (theEnemyInfo != null)
                    {
                        theEnemyInfo.gameObject.SetActive(false);
                    }

                    Client.ChallengeBossMgr.BossListIndex++;

                    // Example: MonsterList holds 3 entries. Deaths raise the index to 1 and 2, and
                    // each time 3 > index starts the next fight. The third death makes it 3, which
                    // is not less than 3, so the final score is sent.
                    if (Client.ChallengeBossMgr.MonsterList.Count > Client.ChallengeBossMgr.BossListIndex)
                    {//is not over
                        m_sSceneControl.PlayFight();
                    }
                    else
                    {
                        int score = m_sSceneControl.RoleBattleDamage(CDataMgr.GameConfig.GetData<int>(314, WDB_GameConfig.Param));

                        CClientSendMessage.SendChallengeEnd(score, true);//all of boss are dead,send score
                    }
                }

            }
        }
    }

    /// <summary>
    /// Records the dead session for BattleDetail, then sends the PvP death at once and resets the
    /// wait state, because the state was set to SendDead just before the check.
    /// </summary>
    IEnumerator WaitToSendPVPDeath()
    {
        BattleDetail.WiatState = PVPWaitState.SendDead;
        BattleDetail.DeadSessionId = SessionId;

        if (BattleDetail.WiatState == PVPWaitState.SendDead)
        {
            CClientSendMessage.SendPvpDeath(SessionId);
            BattleDetail.WiatState = PVPWaitState.None;
        }

        yield break;
    }


    /// <summary>
    /// Server-driven death. It does not send SendDeath, and it fake-kills mercenaries in every
    /// mode, SevenSoul included. Boss handling leaves other monsters alive (false) and is also
    /// skipped in FieldBoss. Life is then forced to 0 and shown.
    /// </summary>
    public void DeathMsg(int dir)
    {
        if (m_aActionControl.CurrStatus == ActionStatus.Death ||
            m_aActionControl.IsDeadInUnderAttackFly == true)
        {
            return;
        }

        if (Client.CurrentScene.PveMoreType == (int)Swift.SwiftClass.PveMoreType.Castle)
        {
            Client.PveCastle.DeathMonster();
        }
        CheckFakeKillMercenary();
        //UnderAttack
        m_aActionControl.ChangeToDeath(DeadClip, dir, new ActionControl.DHandler(DeathEndHandler));

        //if boss is dead , clear other monsters except one of them
        if (m_sSceneControl.SceneType == (int)EM_SceneType.PVE1V1 || m_sSceneControl.SceneType == (int)EM_SceneType.PVE1V1_Offline && Client.CurrentScene.PveMoreType != (int)Swift.SwiftClass.PveMoreType.Castle && Client.CurrentScene.PveMoreType != (int)Swift.SwiftClass.PveMoreType.FieldBoss)
        {
            if (GroupType == (int)ECharaterType.EnumCharaterGroup.Demon)
            {
                BossDeathOperate(false);
            }
        }

        m_lLife = 0;

        DisplayUIInfo();
        PlayDeadSound();
        m_cBuffer.ClearAllBuffers();
    }

    /// <summary>
    /// Runs only for an actor that has Data and is an ET_BOSS. It starts slow motion at 0.2 that
    /// Update undoes after 0.4 s, clears every bullet, records the boss, protects the role, and
    /// then ends the other scene monsters according to the flag.
    /// </summary>
    private void BossDeathOperate(bool needKillOtherMonsters)
    {
        if (Data != null && ActorType == (int)ECharaterType.EnumCharaterType.ET_BOSS)
        {
            m_fBeginTime = Time.time;
            m_bTimeScale = true;
            m_sSceneControl.HandleBossDeath();
            m_sSceneControl.TimeScale = 0.2f;
            m_sSceneControl.ClearAllBullet();
            m_sSceneControl.BossDeath = true;
            m_sSceneControl.m_iBossId = Data.Id;
            if (m_sSceneControl.RoleModelGo != null)
            {
                m_sSceneControl.RoleModelGo.CUnderAttack.CommonProtecting = true;
            }

            m_sSceneControl.DeathAllSceneMonster(needKillOtherMonsters);

        }
    }

    /// <summary>
    /// Turns common protection on or off for the current scene boss, found by its session id, when
    /// that boss exists and is valid.
    /// </summary>
    private void ProtectBossWhenRoleDieInPveOne(bool needProtect)
    {
        ModelGameObject bossMo = global::SceneControl.mSelf.GetModelGo(global::SceneControl.mSelf.CurrentSceneBossSessionId);
        if (bossMo != null && bossMo.Valid == true)
        {
            bossMo.CUnderAttack.CommonProtecting = needProtect;
        }
    }

    /// <summary>
    /// Called when the death animation ends. It resets the flash and the AI counters and, for the
    /// local role, opens the relive flow for the scene. After that it marks 7v7 exits, calls
    /// DiaoQian for Demons, hides speech and clears the actor.
    /// </summary>
    public void DeathEndHandler()
    {
        EndUnderAttackColor();
        if (m_cEvent != null)
        {
            m_cEvent.m_lLife = 1;
            m_cEvent.m_iUnderAttackCount = 0;
            m_cEvent.m_iFellDown = 0;
        }

        //hero dead
        if (SessionId == Client.ClientRole.role_id && m_sSceneControl != null)
        {
            if (m_sSceneControl.SceneType == (int)EM_SceneType.PVE1V1 || m_sSceneControl.SceneType == (int)EM_SceneType.PVE1V1_Offline)//PVE
            {
                #region send hero dead msg
                if (m_sSceneControl.IsSendDeadMsg == false)// to prevent more than only one dead msg
                {
                    // IsSendDeadMsg is a SceneControl field, so the role's dead message goes out
                    // once until something else resets it.
                    m_sSceneControl.SendPlayerDead();

                    if (NeedSendMsg)
                    {
                        CClientSendMessage.SendPvePlayerDead(Client.CurrentScene.RoomId);
                    }
                    m_sSceneControl.IsSendDeadMsg = true;
                }
                #endregion
                // Every PVE1V1 branch returns early. The local role's object is therefore never
                // cleared, and the exit, DiaoQian and speech steps below are skipped for it.
                if (m_sSceneControl.SceneType == (int)EM_SceneType.PVE1V1)
                {
                    m_sSceneControl.IsBegin = false;

                    if (Client.CurrentScene.PveOne_Type == (int)EM_PveType.FallingStarsActivity)//pve_one type 13
                    {
                        m_sSceneControl.HandleRoleDeadInActivityBoss(new UIRelive.OperateDHandler(ReliveHandler));
                    }
                    else if (Client.CurrentScene.PveOne_Type == (int)EM_PveType.PveTypeOutland)//pve_one type 8
                    {
                        PlayerAutoAIControl tempPlayerAutoAIControl = GetComponent<PlayerAutoAIControl>();
                        // An actor in auto mode passes true so the relive UI runs its automatic
                        // flow.
                        if (tempPlayerAutoAIControl != null && tempPlayerAutoAIControl.IsAuto())
                        {//special process for fortunetestv3 player auto operation
                            m_sSceneControl.UIReliveSmall(new UIRelive.OperateDHandler(ReliveHandler), true);
                        }
                        else
                        {
                            m_sSceneControl.UIReliveSmall(new UIRelive.OperateDHandler(ReliveHandler), false);
                        }
                    }
                    else if (Client.CurrentScene.PveOne_Type == (int)EM_PveType.ArenaBossChallengeWin)
                    {
                        return;
                    }
                    else
                    {
                        PlayerAutoAIControl tempPlayerAutoAIControl = GetComponent<PlayerAutoAIControl>();
                        if (tempPlayerAutoAIControl != null && tempPlayerAutoAIControl.IsAuto())
                        {//special process for fortunetestv3 player auto operation
                            m_sSceneControl.HandleRoleDeathInPVEOne(new UIRelive.OperateDHandler(ReliveHandler), true);
                        }
                        else
                        {
                            m_sSceneControl.HandleRoleDeathInPVEOne(new UIRelive.OperateDHandler(ReliveHandler));
                        }
                    }
                    return;
                }
                else
                {
                    if (m_sSceneControl.SceneType == (int)EM_SceneType.PVE1V1_Offline)//PVE 1v1 on client
                    {
                        // In offline server-backed multiplayer with more than one Angle actor (not
                        // CloneWar, Sevenes or FieldBoss), the demon group's AI carries on after
                        // the role falls.
                        if (Client.CurrentScene.IsPveMoreServer == true && global::SceneControl.mSelf.GetGroupCount((int)ECharaterType.EnumCharaterGroup.Angle) > 1 && Client.CurrentScene.PveMoreType != (int)Swift.SwiftClass.PveMoreType.CloneWar && Client.CurrentScene.PveMoreType != (int)Swift.SwiftClass.PveMoreType.Sevenes && Client.CurrentScene.PveMoreType != (int)Swift.SwiftClass.PveMoreType.FieldBoss)
                        {
                            m_sSceneControl.PveMoreMainAi((int)Define.BATTLE_GROUP.ENUM_BATTLE_GROUP_DEMON, m_sSceneControl.CurrAttackOrder);
                        }

                        // Sevenes and CloneWar both use the push-tower relive handler, FieldBoss
                        // has its own handler, and every other offline mode shows the small relive
                        // UI.
                        if (Client.CurrentScene.PveMoreType == (int)Swift.SwiftClass.PveMoreType.Sevenes)
                        {
                            m_sSceneControl.RegPushTowerReliveHandler(DoWhenRoleReliveInPushTower);
                        }
                        else if (Client.CurrentScene.PveMoreType == (int)Swift.SwiftClass.PveMoreType.CloneWar)
                        {
                            m_sSceneControl.RegPushTowerReliveHandler(DoWhenRoleReliveInPushTower);
                        }
                        else if (Client.CurrentScene.PveMoreType == (int)Swift.SwiftClass.PveMoreType.FieldBoss)
                        {
                            m_sSceneControl.HandleRoleDeadInFieldBoss(DoWhenRoleReliveInFieldBoss);
                        }
                        else
                        {
                            PlayerAutoAIControl tempPlayerAutoAIControl = GetComponent<PlayerAutoAIControl>();
                            if (tempPlayerAutoAIControl != null && tempPlayerAutoAIControl.IsAuto())
                            {
                                /* special process for fortunetestv3 player auto operation
                                 * in fact, we are using built-in logic to complete fortunetest auto operation
                                 * since field boss is different, unified UI relieve handler means single process, and close the seperated auto operation logic for field boss
                                 */
                                m_sSceneControl.UIReliveSmall(new UIRelive.OperateDHandler(ReliveHandler), true);
                            }
                            else
                            {
                                m_sSceneControl.UIReliveSmall(new UIRelive.OperateDHandler(ReliveHandler));
                            }
                        }
                    }
                }
            }
            else if (m_sSceneControl.SceneType == (int)EM_SceneType.PVP7V7 && Client.CurrentScene.PvpType == (int)Swift.SwiftClass.PvpType.GangMeleeBattle)
            {
                m_sSceneControl.HandleRoleDeadIGangGvG(DoWhenRoleReliveInGangGvG);
            }
        }
        // In PvpSeven, an actor already listed in ExitDic is marked as gone.
        if (m_sSceneControl.SceneType == (int)EM_SceneType.PVP7V7 && Client.CurrentScene.PvpType == (int)Swift.SwiftClass.PvpType.PvpSeven && m_sSceneControl.ExitDic.ContainsKey(SessionId))
        {
            m_sSceneControl.ExitDic[SessionId] = true;
        }

        // Because of operator precedence, PVE1V1 always allows DiaoQian, while PVE1V1_Offline
        // allows it only when the local role landed the last hit. Clones and heroes never trigger
        // it.
        if (m_sSceneControl.SceneType == (int)EM_SceneType.PVE1V1 || m_sSceneControl.SceneType == (int)EM_SceneType.PVE1V1_Offline && m_bDiaoqian)
        {
            if (GroupType == (int)ECharaterType.EnumCharaterGroup.Demon && ActorType != (int)ECharaterType.EnumCharaterType.ET_CLONEMAN && ActorType != (int)ECharaterType.EnumCharaterType.ET_HERO)
            {
                m_sSceneControl.DiaoQian(transform.position, SpriteRender.depth);
            }
        }
        if (m_sSceneControl.SceneType == (int)EM_SceneType.PVE1V1 || m_sSceneControl.SceneType == (int)EM_SceneType.PVE1V1_Offline)
        {
            if (m_sSceneControl.CSpeekPanel != null)
            {
                // The dead monster's speech bubble is hidden using its MonsterAIControl SpeekId.
                MonsterAIControl tempMonsterAIControl = GetComponent<MonsterAIControl>();
                if (tempMonsterAIControl != null)
                {
                    m_sSceneControl.CSpeekPanel.UnVisible(tempMonsterAIControl.SpeekId);
                }
            }
        }
        // The "clear" action ends in ClearEndHandler, which takes the actor out of the scene.
        ClearAction();
    }

    /// <summary>
    /// Per-actor flag so the scan of genius skills for a relive skill runs only once per instance.
    /// </summary>
    bool hasJudgeReliveSkill = false;
    /// <summary>
    /// Copy of MercenaryBattleMgr.CanRelive taken at the last mercenary death; it controls whether
    /// the relive button is shown.
    /// </summary>
    bool canBuyRelive;
    public void ReliveHandler(ELoseOperateType type)
    {
        // Choosing RELIVE brings the actor back in place, revives fake-dead mercenaries in PVE1V1,
        // lifts the scene-wide protection for the role and, offline, tells the server. Any other
        // choice clears the actor. Either way the scene starts running again.
        if (type == ELoseOperateType.RELIVE && m_aActionControl != null)
        {
            Relive(m_aActionControl.CurrDir(), transform.position);
            if (m_sSceneControl.SceneType == (int)EM_SceneType.PVE1V1 && m_sSceneControl.MercenaryBattleMgr.IsFakeDead && Client.MercenaryMgr.CurBattleMercenary != null)
            {
                // Each current battle mercenary is revived through its slot's session id; slots
                // missing from SessionSlotDic are logged and skipped.
                foreach (Mercenary cMercenary in Client.MercenaryMgr.CurBattleMercenary)
                {
                    if (m_sSceneControl.MercenaryBattleMgr.SessionSlotDic != null && m_sSceneControl.MercenaryBattleMgr.SessionSlotDic.ContainsKey(cMercenary.SlotID))
                    {
                        ReliveMyMercenary(m_sSceneControl.MercenaryBattleMgr.SessionSlotDic[cMercenary.SlotID]);
                    }
                    else
                    {
                        Debug.Log("m_sSceneControl.MercenaryBattleMgr.SessionSlotDic == null//not Key");
                    }
                }
            }
            if (SessionId == Client.ClientRole.role_id && m_sSceneControl.SceneType == (int)EM_SceneType.PVE1V1)//role revive
            {
                m_sSceneControl.SetAllCommonProtect(false);
            }
            if (m_sSceneControl.SceneType == (int)EM_SceneType.PVE1V1_Offline && NeedSendMsg)
            {
                // The sent direction is the sign of the facing: x = −0.7 gives −1, and 0 or more
                // gives 1.
                int dir = 1;
                if (m_aActionControl.CurrDir().x < 0)
                {
                    dir = -1;
                }
                CClientSendMessage.SendRelive(SessionId, dir, transform.position);
                CClientSendMessage.SendPvePlayerReliveServer(Client.CurrentScene.RoomId);
            }
        }
        else
        {
            ClearAction();
        }
        m_sSceneControl.IsBegin = true;

    }

    /// <summary>
    /// Restores an actor at a given position and facing. It starts the timed relive protection,
    /// marks the model as working and valid, shows the fairy and the name where the mode uses them,
    /// rebuilds the panel entry, refills life, resets skills and cooldowns, and stands the actor
    /// up. Update later ends the protection and the additive look.
    /// </summary>
    public void Relive(Vector3 vdir, Vector3 position)
    {
        ReliveProtecting = true;
        mBeginProtectTime = Time.time;
        transform.position = position;
        m_aActionControl.UpdateDepth();

        ModelGameObject sourcePlayer = m_sSceneControl.GetModelGo(SessionId);
        if (sourcePlayer != null)
        {
            sourcePlayer.Working = true;
            if (sourcePlayer.Valid == false)
            {
                sourcePlayer.Valid = true;
            }
            if (sourcePlayer.CFairy != null)
            {
                sourcePlayer.CFairy.Visible = true;
                sourcePlayer.CFairy.FollowDirect();
            }
            if (m_sSceneControl != null)
            {
                if (m_sSceneControl.SceneType == (int)EM_SceneType.PVE1V1_Offline)
                {
                    if (sourcePlayer.CName != null)
                    {
                        sourcePlayer.CName.Visible = true;
                    }
                }
                else if (m_sSceneControl.SceneType == (int)EM_SceneType.PVP7V7 && Client.CurrentScene.PvpType == (int)Swift.SwiftClass.PvpType.GangMeleeBattle)
                {
                    if (sourcePlayer.CName != null)
                    {
                        sourcePlayer.CName.Visible = true;
                    }
                }
            }
        }

        if (m_sSceneControl != null)
        {
            if (SessionId == Client.ClientRole.role_id)
            {
                m_sSceneControl.InitPlayerInfo(m_sSceneControl.UIRoleInfo, Data, SessionId);
            }
            else
            {
                UIPlayerInfo theEnemyInfo = null;
                if (GroupType == (int)ECharaterType.EnumCharaterGroup.Angle)
                {
                    theEnemyInfo = m_sSceneControl.UILPlayerPanel.GetPlayerInfo(SessionId);
                }
                else
                {
                    theEnemyInfo = m_sSceneControl.UIRPlayerPanel.GetPlayerInfo(SessionId);
                }
                m_sSceneControl.InitPlayerInfo(theEnemyInfo, Data, SessionId);
            }
        }
        InitLife();
        SkillControl sSkillControl = GetComponent<SkillControl>();
        if (sSkillControl != null)
        {
            sSkillControl.CurSkill = null;
            sSkillControl.BrushAllCd();
        }
        PlayerControl sPlayerControl = GetComponent<PlayerControl>();
        if (sPlayerControl != null)
        {
            sPlayerControl.m_iCurrSkill = -1;
            sPlayerControl.BrushAllCdStick();
        }
        // The additive protected look is skipped only when the actor is a mercenary and IsFakeDead
        // is set; a plain relive always gets it.
        if (!m_sSceneControl.MercenaryBattleMgr.IsMercenary(SessionId) || !m_sSceneControl.MercenaryBattleMgr.IsFakeDead)
        {
            m_aActionControl.SpriteRender.renderMode = RRenderModelAsset.RenderMode.m_Additive;
        }
        m_aActionControl.Stand("stand", vdir);

        if (m_cEvent != null)
        {
            m_cEvent.m_lLife = GetHPPer();
            m_cEvent.m_iUnderAttackCount = 0;
            m_cEvent.m_iFellDown = 0;
        }
    }

    void ClearAction()
    {
        if (m_aActionControl != null)
            m_aActionControl.PlayAction("clear", null, new AnimationTrigger(ClearEndHandler), 0);
    }

    /// <summary>
    /// Called when the clear animation ends. A boss puts TimeScale back to 1 here as well. The
    /// actor is removed only if it is still dead, so one revived during the clear stays. Clones use
    /// their own removal, and the others are removed by group.
    /// </summary>
    void ClearEndHandler()
    {
        if (Data != null)
        {
            if (ActorType == (int)ECharaterType.EnumCharaterType.ET_BOSS)
            {
                m_sSceneControl.TimeScale = 1;
            }
        }
        if (m_aActionControl.CurrStatus == ActionStatus.Death)
        {
            m_aActionControl.tree.ForceStopAllEffects();

            if (ActorType != (int)ECharaterType.EnumCharaterType.ET_CLONEMAN)
            {
                if (GroupType == (int)ECharaterType.EnumCharaterGroup.Angle)
                {
                    m_sSceneControl.RemoveFriend(SessionId);
                }
                else if (GroupType == (int)ECharaterType.EnumCharaterGroup.Demon || GroupType == (int)ECharaterType.EnumCharaterGroup.Passer_by)
                {
                    m_sSceneControl.RemoveEnemy(SessionId);
                }
                else
                {
                    m_sSceneControl.RemoveModelGo(SessionId);
                }
            }
            else
            {
                m_sSceneControl.RemoveCloneMan(SessionId);
            }

            // After removal, the mercenary relive check decides whether to show a relive countdown
            // or button.
            DoWhenMercenaryDeadInPVEOne();
        }
    }

    #region LifeOperation

    /// <summary>
    /// Assigning a non-null model refills life and old life to its maximum. Assigning null leaves
    /// life unchanged.
    /// </summary>
    public ModelPlayer Data
    {
        get
        {
            return m_mData;
        }
        set
        {
            m_mData = value;
            if (m_mData != null)
            {
                m_lLife = (int)Data.Life;
                m_lOldLife = m_lLife;
            }
        }
    }

    /// <summary>
    /// Plain int access to m_lLife, with no clamping, UI update or messages; MyMers and GetKillMer
    /// use it to write life directly.
    /// </summary>
    public int Life
    {
        get
        {
            return m_lLife;
        }
        set
        {
            m_lLife = value;
        }
    }

    /// <summary>
    /// Converts a percentage of max life into an amount, cut toward zero. Example: max 8000 gives
    /// −8000 for −100 and 2000 for 25; 33% of 1001 is 330.33, which becomes 330.
    /// </summary>
    public void AddLifePercent(int percent, int effectId, bool show_number, int type, DamageEffectType damageEffectType = DamageEffectType.Undefined, long attackerSessionId = 0)
    {
        if (Data != null)
        {
            AddLife((int)((float)percent / 100 * (int)Data.Life), effectId, show_number, type, damageEffectType, attackerSessionId);
        }
    }

    /// <summary>
    /// Local life change. It is ignored when dead or dead in mid-air, and losses are dropped while
    /// any protection is set. Gains and zero go through, so it is sent first and then applied.
    /// </summary>
    public void AddLife(int life, int effectId, bool show_number, int type, DamageEffectType damageEffectType = DamageEffectType.Undefined, long attackerSessionId = 0)
    {
        if (m_aActionControl.CurrStatus == ActionStatus.Death ||
                    m_aActionControl.IsDeadInUnderAttackFly)
        {
            return;
        }

        if (life < 0 && IsAnyProtecting)
        {
            return;
        }

        SendAddLife(life, effectId, show_number, type);

        AddLife_Impl(life, effectId, show_number, attackerSessionId, false, damageEffectType);
    }

    /// <summary>
    /// Server life change. The first message in FieldBoss, gang battle or PvpSeven seeds life from
    /// currentLife and stops there if that is zero or less. It is then applied as a server change,
    /// which raises no OnLifeChanged and never calls Death.
    /// </summary>
    public void AddLifeMsg(int addedLife, int effectId, bool needShowNum, int currentLife)
    {
        if (m_sSceneControl.SceneType == (int)EM_SceneType.PVE1V1_Offline && Client.CurrentScene.PveMoreType == (int)Swift.SwiftClass.PveMoreType.FieldBoss && !mHasInitedInFieldBoss)
        {
            m_lLife = m_lOldLife = currentLife;
            mHasInitedInFieldBoss = true;
            if (currentLife <= 0)
            {
                return;
            }
        }
        else if (m_sSceneControl.SceneType == (int)EM_SceneType.PVP7V7 && Client.CurrentScene.PvpType == (int)Swift.SwiftClass.PvpType.GangMeleeBattle && !mHasInitedInGangGvG)
        {
            m_lLife = m_lOldLife = currentLife;
            mHasInitedInGangGvG = true;
            if (currentLife <= 0)
            {
                return;
            }
        }
        else if (m_sSceneControl.SceneType == (int)EM_SceneType.PVP7V7 && Client.CurrentScene.PvpType == (int)Swift.SwiftClass.PvpType.PvpSeven && !mHasInitedInSevenPVP)
        {
            m_lLife = m_lOldLife = currentLife;
            mHasInitedInSevenPVP = true;
            if (currentLife <= 0)
            {
                return;
            }
        }

        AddLife_Impl(addedLife, effectId, needShowNum, 0, true, DamageEffectType.Undefined);
    }


    public void RefreshLifeUI()
    {
        // A zero change sends nothing and shows no number, but it sets old life to current life,
        // caps life at max and refreshes the bars, so they jump to the value without a drain.
        // Protection does not block it.
        AddLife(0, 0, false, 0);
    }

    private void SendAddLife(int addedLife, int effectId, bool needShowNum, int type)
    {
        // Zero changes are never sent.
        if (addedLife != 0)
        {
            if (NeedSendMsg)
            {
                // add lift percent use signed int (Life is int type , and can not convert to unsigned type(int -> uint) like in c++ directly 
                CClientSendMessage.SendAddLife(SessionId, addedLife, effectId, needShowNum, type, m_lLife);
            }

        }
    }

    private void AddLife_Impl(int deltaLife, int effectId, bool show_number, long attackerSessionId, bool isFromServer, DamageEffectType damageEffectType)
    {
        // Server changes to server-authoritative actors do not touch life; every other change
        // records the old value first.
        if (!isFromServer || !IsHandleDamageAsServer())
        {
            m_lOldLife = m_lLife;
            m_lLife = m_lLife + deltaLife;
        }

        if (effectId > 0)
        {
            // The scene reference is fetched again before the effect lookup.
            m_sSceneControl = global::SceneControl.mSelf;
            m_cAddLifeEffect = m_sSceneControl.GetCEffect(effectId);
            if (m_cAddLifeEffect != null)
            {
                m_cAddLifeEffect.EffectHeight = m_aActionControl.ObjectHeight;
                // The effect is drawn at the actor's feet and height, follows the actor in Update,
                // and clears its reference through PlayAddLifeEffectHandler when it ends.
                m_cAddLifeEffect.PlayEffect(effectId, 1, transform.position.x, transform.position.y, m_sRender.depth, new EffectControl.DHandler(PlayAddLifeEffectHandler));
            }
        }

        if (show_number)
        {
            PlayNumberEffect(deltaLife, damageEffectType);
        }

        if (deltaLife >= 0)
        {
            // Healing is capped at max life, but old life keeps its value from before the cap: 950
            // + 100 with max 1000 gives life 1000 and old life 950.
            if (m_lLife > (int)Data.Life)
            {
                m_lLife = (int)Data.Life;
            }
        }
        else if (m_lLife <= 0)
        {
            // Only a local change to an actor whose life this client owns may kill. The death
            // direction points away from the killer (a killer to the right gives −1), and life is
            // set to 0 first. Every other change that reaches zero or below is raised back to 1.
            if (!isFromServer && !IsHandleDamageAsServer())
            {
                m_lLife = 0;
                ModelGameObject tempMo = m_sSceneControl.GetModelGo(attackerSessionId);
                if (tempMo != null)
                {
                    if (tempMo.GObject.transform.position.x > transform.position.x)
                    {
                        m_iAttackDir = -1;
                    }
                    else
                    {
                        m_iAttackDir = 1;
                    }
                }
                Death(attackerSessionId);
            }
            else//if protected by relive, then keep health alive
            {
                m_lLife = Mathf.Max(m_lLife, 1);
            }
        }

        DisplayUIInfo();

        // Local changes tell siblings the amount lost, with the sign flipped so a 120 loss arrives
        // as 120, matching UnderAttack. Server changes stay silent.
        if (!isFromServer)
        {
            SendMessage("OnLifeChanged", -deltaLife, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Without a given type the style comes from the sign: a loss shows its absolute value as
    /// LoseMyLife for the local role or LoseOthersLife for others, and zero or a gain shows as
    /// AddLife. Example: −120 on the role shows 120 LoseMyLife. A given type always shows the
    /// absolute value.
    /// </summary>
    void PlayNumberEffect(int life, DamageEffectType effectType = DamageEffectType.Undefined)
    {
        if (m_sSceneControl.DamageEffect == null)
        {
            return;
        }
        if (effectType == DamageEffectType.Undefined)
        {
            if (life < 0)
            {
                life = -life;

                if (SessionId == Client.ClientRole.role_id)
                {
                    m_sSceneControl.DamageEffect.Play(life, gameObject, DamageEffectType.LoseMyLife);
                }
                else
                {
                    m_sSceneControl.DamageEffect.Play(life, gameObject, DamageEffectType.LoseOthersLife);
                }
            }
            else
            {
                m_sSceneControl.DamageEffect.Play(life, gameObject, DamageEffectType.AddLife);
            }
        }
        else
        {
            m_sSceneControl.DamageEffect.Play(Mathf.Abs(life), gameObject, effectType);
        }

    }

    #endregion

    public void PlayAddLifeEffectHandler(int effectId)
    {
        m_cAddLifeEffect = null;
    }

    /// <summary>
    /// Returns the life missing from the maximum: max 1000 with life 700 gives 300.
    /// </summary>
    public int GetRemainLife()
    {
        return ((int)m_mData.Life - (int)m_lLife);
    }

    void OnDisable()
    {
        // Disabling drops BaTi and any pending shared monster slot refresh for this actor.
        IsInBaTiState = false;
        mNeedRefreshMonsterUI = false;
    }

    void OnDestroy()
    {
        IsInBaTiState = false;
        if (m_sSceneControl != null)
        {
            // A boss destroyed during slow motion no longer has an Update to undo it, so TimeScale
            // is put back to 1 here.
            m_sSceneControl.TimeScale = 1;
        }
        m_bTimeScale = false;
    }


    /// <summary>
    /// initialize LifeField.
    /// </summary>
    public void InitLife()
    {
        // Only a model with a positive max refills life; otherwise life, old life and Attacked
        // stay as they are.
        if (Data != null && (int)Data.Life > 0)
        {
            m_lLife = (int)Data.Life;
            m_lOldLife = m_lLife;
            Attacked = false;
        }
    }

    /// <summary>
    /// Drops the references to the buffer and attack components.
    /// </summary>
    public void DestoryAll()
    {
        m_cBuffer = null;
        m_cComAttack = null;
    }

    #region HitShake
    public void UnderAttackShake(int bulletId)
    {
        // A non-positive bullet id means no shake. If the bullet is not in the cache, the shake
        // strength is 1.0.
        if (bulletId <= 0)
        {
            return;
        }
        long id = AttackGamObj != null ? AttackGamObj.SessionId : 0;
        ModelBullet bullet = m_sSceneControl.BattleCacheContainer.GetModelBullet(bulletId, id);
        float shakeValue = 1.0f;
        if (bullet != null)
        {
            shakeValue = bullet.HitShake;
        }
        m_aActionControl.HitShakeBegin((int)ECharaterType.EnumCharaterHitShakeType.UnderAttack, shakeValue);
    }

    #endregion

    #region DropDown

    public void PlayDropDownEffect()
    {
        // Plays the model's DropDownEffectId at the actor's feet, facing 1, at its render depth.
        EffectControl sEffectControl = m_sSceneControl.GetCEffect(Data.DropDownEffectId);
        if (sEffectControl != null)
        {
            sEffectControl.PlayEffect(Data.DropDownEffectId, 1, transform.position.x, transform.position.y, SpriteRender.depth);
        }
    }

    #endregion

    public void InitSounds()
    {
        // Previous clips are dropped on every call. Names come as a comma-separated list, and each
        // is loaded as Assets/Resources/<name>.wav from the bundle manager.
        mUnderAttackSoundList.Clear();
        if (!string.IsNullOrEmpty(Data.UnderAttackSound))
        {
            List<string> underAttackSoundNameList = StringParser.ParseCommaSymbol(Data.UnderAttackSound);
            for (int i = 0; i < underAttackSoundNameList.Count; i++)
            {
                mUnderAttackSoundList.Add(Singleton<Client>.Instance.BundleManager.GetAsset("Assets/Resources/" + underAttackSoundNameList[i] + ".wav") as AudioClip);
            }
            Data.UnderAttackSound = null;//cleared, and avoid repeat load
        }

        mDeadSoundClip = null;
        if (!string.IsNullOrEmpty(Data.DeadSound))
        {
            // The dead clip is loaded the same way and stays null when the model has no dead sound
            // name.
            mDeadSoundClip = Singleton<Client>.Instance.BundleManager.GetAsset("Assets/Resources/" + Data.DeadSound + ".wav") as AudioClip;
            Data.DeadSound = null;
        }
    }

    public void RefreshCloneMan()
    {
        // Refills a clone's life and resets its AI counters without changing position or
        // animation.
        InitLife();
        if (m_cEvent != null)
        {
            m_cEvent.m_lLife = GetHPPer();
            m_cEvent.m_iUnderAttackCount = 0;
            m_cEvent.m_iFellDown = 0;
        }
    }

    #region CurrentUnderAttackEffect

    private Vector2 GetUnderAttackEffectPoint()
    {
        // Point of the sprite bone named "xiong", used as the anchor for hit effects when there is
        // no attacker height.
        Vector2 controlPt = m_aActionControl.GetSpriteBonePos("xiong");
        return controlPt;
    }

    #endregion

    #region MyMercenaryRelive
    /// <summary>
    /// Revives whichever of the two own mercenary slots matches sessionId. When
    /// MercenaryBattleMgr.CanRelive is false, the relive buttons are hidden on both mercenary panel
    /// entries.
    /// </summary>
    public void ReliveMyMercenary(long sessionId)
    {
        Debug.Log("ReliveMyMercenary");
        if (Client.MercenaryMgr.CurBattleMercenary != null)
        {
            if (sessionId == m_sSceneControl.MercenaryBattleMgr.MyMercenarySessionId)
            {
                MyMers(m_sSceneControl.MercenaryBattleMgr.MyMercenarySessionId);
            }
            if (sessionId == m_sSceneControl.MercenaryBattleMgr.MyMercenarySessionId2)
            {
                MyMers(m_sSceneControl.MercenaryBattleMgr.MyMercenarySessionId2);
            }
        }
        #region hide must relive btn when bettle end
        if (!m_sSceneControl.MercenaryBattleMgr.CanRelive)
        {
            UIPlayerInfo theEnemyInfo = m_sSceneControl.UILPlayerPanel.GetPlayerInfo(m_sSceneControl.MercenaryBattleMgr.MyMercenarySessionId);
            UIPlayerInfo theEnemyInfo1 = m_sSceneControl.UILPlayerPanel.GetPlayerInfo(m_sSceneControl.MercenaryBattleMgr.MyMercenarySessionId2);
            if (theEnemyInfo != null)
            {
                UIMercenaryReliveComp com = theEnemyInfo.MercenaryContainer.GetComponent<UIMercenaryReliveComp>();
                if (com != null)
                {
                    com.reliveBtn.gameObject.SetActive(false);
                }

            }
            if (theEnemyInfo1 != null)
            {
                UIMercenaryReliveComp com1 = theEnemyInfo1.MercenaryContainer.GetComponent<UIMercenaryReliveComp>();
                if (com1 != null)
                {
                    com1.reliveBtn.gameObject.SetActive(false);
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Acts only if the mercenary exists and is dead. It appears at the role's position or, after a
    /// fake kill, at the cached position, and its cached life is restored. Its relive container is
    /// hidden and its name shown in green. In Pve_One CloneWar the relive is also sent.
    /// </summary>
    private void MyMers(long sessionID)
    {
        ModelGameObject MyMercenaryBattlePeard = global::SceneControl.mSelf.GetModelGo(sessionID);
        if (MyMercenaryBattlePeard != null && MyMercenaryBattlePeard.CAction.CurrStatus == ActionStatus.Death)
        {
            Vector3 position = Vector3.zero;
            if (!m_sSceneControl.MercenaryBattleMgr.IsFakeDead)
            {
                position = transform.position;
            }
            else
            {
                position = m_sSceneControl.MercenaryBattleMgr.FakeDeadCachePos;
            }

            MyMercenaryBattlePeard.CUnderAttack.Relive(m_aActionControl.CurrDir(), position);
            if (m_sSceneControl.MercenaryBattleMgr.IsFakeDead)
            {
                // Relive refilled life to max through InitLife, so the cached life has to be
                // written after it.
                MyMercenaryBattlePeard.CUnderAttack.Life = m_sSceneControl.MercenaryBattleMgr.FakeDeadCacheLife;
            }
            // The zero-delta refresh makes old life equal the restored life, so the bar jumps
            // straight to it.
            MyMercenaryBattlePeard.CUnderAttack.RefreshLifeUI();
            m_sSceneControl.MercenaryBattleMgr.IsFakeDead = false;
            UIPlayerInfo theEnemyInfo = m_sSceneControl.UILPlayerPanel.GetPlayerInfo(MyMercenaryBattlePeard.SessionId);
            if (theEnemyInfo != null)
            {
                theEnemyInfo.MercenaryContainer.SetActive(false);
            }
            global::SceneControl.mSelf.ShowMercenaryName(MyMercenaryBattlePeard, ColorOperation.GreenColor, MyMercenaryBattlePeard.Name);

            if (Client.CurrentScene.Type == (int)Swift.SwiftClass.SceneType.Pve_One && Client.CurrentScene.PveMoreType == (int)Swift.SwiftClass.PveMoreType.CloneWar)
            {
                int dir = 1;
                if (m_aActionControl.CurrDir().x < 0)
                {
                    dir = -1;
                }
                CClientSendMessage.SendRelive(sessionID, dir, position);
            }
        }
    }
    #endregion

    #region MercenaryFakeKill
    /// <summary>
    /// When the local role dies, its mercenaries die with it, and the enemy's mercenaries die with
    /// the enemy mercenary role. Offline CloneWar is exempt.
    /// </summary>
    private void CheckFakeKillMercenary()
    {

        //clone war mode does not kill mercenary
        if (m_sSceneControl.SceneType == (int)EM_SceneType.PVE1V1_Offline && Client.CurrentScene.PveMoreType == (int)Swift.SwiftClass.PveMoreType.CloneWar)
        {
            return;
        }
        if (SessionId == Client.ClientRole.role_id)
        {
            FakeKillMercenary(true);
        }
        else if (SessionId == m_sSceneControl.MercenaryBattleMgr.EnemyMercenaryRoleSessionId)
        {
            FakeKillMercenary(false);
        }
    }

    private void FakeKillMercenary(bool isMyMercenary)
    {
        // Both slots are handled; each GetKillMer call skips a session that has no model or is
        // already dead.
        long mercenarySessionId = isMyMercenary ? m_sSceneControl.MercenaryBattleMgr.MyMercenarySessionId : m_sSceneControl.MercenaryBattleMgr.EnemyMercenarySessionId;
        GetKillMer(mercenarySessionId, isMyMercenary);
        long mercenarySessionId2 = isMyMercenary ? m_sSceneControl.MercenaryBattleMgr.MyMercenarySessionId2 : m_sSceneControl.MercenaryBattleMgr.EnemyMercenarySessionId2;
        GetKillMer(mercenarySessionId2, isMyMercenary);
    }

    /// <summary>
    /// Kills a living mercenary by setting its life to 0 and running its full Death. For this
    /// client's own mercenaries, life and position are cached first for MyMers. With two living
    /// ones, the cache keeps the second one's values.
    /// </summary>
    private void GetKillMer(long sessionId, bool isMyMercenary)
    {
        ModelGameObject fakeKillMyBattlePeard = global::SceneControl.mSelf.GetModelGo(sessionId);
        if (fakeKillMyBattlePeard != null && fakeKillMyBattlePeard.CAction.CurrStatus != ActionStatus.Death)
        {
            if (isMyMercenary)
            {
                m_sSceneControl.MercenaryBattleMgr.IsFakeDead = true;
                m_sSceneControl.MercenaryBattleMgr.FakeDeadCacheLife = fakeKillMyBattlePeard.CUnderAttack.Life;
                m_sSceneControl.MercenaryBattleMgr.FakeDeadCachePos = fakeKillMyBattlePeard.GObject.transform.position;
            }
            fakeKillMyBattlePeard.CUnderAttack.Life = 0;
            fakeKillMyBattlePeard.CUnderAttack.Death();
        }
    }
    #endregion

    #region under attack fly convert to move
    /// <summary>
    /// Builds a new DropDown buffer from a launch buffer. Param_1 becomes 1, Param_2 the move
    /// speed, Param_4 the vertical speed, and Param_3 is flyYSpeed / DropDownAccelerate ×
    /// moveSpeed, cut to an int. Negative inputs count as 0. Example: speed 200, vertical 30,
    /// accelerate 10 gives time 600.
    /// </summary>
    private ModelBuffer ConvertBufferFlyToMove(ModelBuffer bufferParams)
    {
        ModelBuffer distBuffer = new ModelBuffer();
        int moveSpeed = Mathf.Max(bufferParams.Param_1, 0);
        int flyYSpeed = Mathf.Max(bufferParams.Param_2, 0);
        int time = (int)((flyYSpeed / Singleton<CPlayerConfig>.Instance.DropDownAccelerate) * moveSpeed);
        distBuffer.Id = (int)CInternalBuffer.EBufferTypes.DropDown;
        distBuffer.Param_1 = 1;
        distBuffer.Param_2 = moveSpeed;
        distBuffer.Param_3 = time;
        distBuffer.Param_4 = flyYSpeed;
        distBuffer.Param_5 = bufferParams.Param_5;
        distBuffer.Level = bufferParams.Level;
        distBuffer.IsFromServer = bufferParams.IsFromServer;
        return distBuffer;
    }
    #endregion

    #region UnderAttack and Death Color

    private void BeginUnderAttackColor()
    {
        // Every hit turns the sprite red and restarts the fade timer, so rapid hits keep it red.
        mIsTimingUnderAttackColor = true;
        mBeginUnderAttackColorTime = Time.time;
        SpriteRender.color = Color.red;
    }

    private void EndUnderAttackColor()
    {
        // Resets to white only while a fade is running; DeathEndHandler's call does nothing
        // otherwise.
        if (mIsTimingUnderAttackColor)
        {
            SpriteRender.color = Color.white;
            mIsTimingUnderAttackColor = false;
        }
    }

    private void UpdateUnderAttackColor()
    {
        if (mIsTimingUnderAttackColor)
        {
            float pastTime = Time.time - mBeginUnderAttackColorTime;
            if (pastTime > Singleton<CPlayerConfig>.Instance.UnderAttackColorTime)
            {
                EndUnderAttackColor();
            }
            else
            {//lerp and transit color from red to white
                // Linear fade: with UnderAttackColorTime 0.3 s, after 0.15 s the colour is halfway
                // between red and white.
                SpriteRender.color = Color.Lerp(Color.red, Color.white, pastTime / Singleton<CPlayerConfig>.Instance.UnderAttackColorTime);
            }
        }
    }

    #endregion

    #region Under attack sound

    private void RandomPlayUnderAttackSound()
    {
        if (m_aActionControl.CurrStatus != ActionStatus.Death)
        {
            if (mUnderAttackSoundList.Count > 0)
            {
                // Random.Range(1, 100) on ints gives 1 to 99, so 29 of 99 values pass and a sound
                // plays on about 29% of hits. The clip index runs from 0 to Count − 1.
                int randomValue = UnityEngine.Random.Range(1, 100);
                if (randomValue < 30)
                {
                    int audioClipIndex = UnityEngine.Random.Range(0, mUnderAttackSoundList.Count);
                    BackMusic.Instance.PlayShortSound(mUnderAttackSoundList[audioClipIndex]);
                }
            }
        }
    }

    private void PlayDeadSound()
    {
        // Plays the clip loaded by InitSounds, which is null when the model has no dead sound.
        BackMusic.Instance.PlayShortSound(mDeadSoundClip);
    }

    #endregion

    #region special processing for greater moster in scenerio: when under attack will only play expression effect rather than playing under attack animation

    private bool IsOnlyResponceUnderAttackExpression()
    {
        // True only in PVE1V1 FallingStarsActivity, for a boss hit by an attacker other than the
        // local role.
        if (global::SceneControl.mSelf.SceneType == (int)EM_SceneType.PVE1V1)
        {
            if (Client.CurrentScene.PveOne_Type == (int)EM_PveType.FallingStarsActivity)
            {
                if (AttackGamObj != null && AttackGamObj.SessionId != Client.ClientRole.role_id && ActorType == (int)ECharaterType.EnumCharaterType.ET_BOSS)
                {
                    return true;
                }
            }
        }

        return false;
    }

    #endregion

    #region relive process after mercenary's ship was attacked and fall down

    /// <summary>
    /// when player's role was dead and has related relive skill to mercenary
    /// </summary>
    void DoWhenMercenaryDeadInPVEOne()
    {
        Debug.Log("DoWhenMercenaryDeadInPVEOne");
        // The relive panel for a dead mercenary is shown when relive can be bought or a relive
        // skill is known; otherwise MersRelive scans every battle mercenary. The one-time scan
        // sets HasReliveSkill only after needCalcen... was computed, so it affects later deaths,
        // not this one.
        bool needCalcenToShowReliveLeftTimeOrBuyRelive = global::SceneControl.mSelf.MercenaryBattleMgr.CanRelive;
        canBuyRelive = needCalcenToShowReliveLeftTimeOrBuyRelive;
        if (Client.MercenaryMgr.HasReliveSkill)
        {
            needCalcenToShowReliveLeftTimeOrBuyRelive = true;
        }
        else if (!hasJudgeReliveSkill)
        {
            Mercenary cMercenary = Client.MercenaryMgr.GetMercenaryBySlotID(Client.MercenaryMgr.CurMercenarySlotId);
            if (cMercenary != null)
            {
                int MercenaryId = cMercenary.MercenaryID;
                int skillNum = cMercenary.GeniusSkill.Count;
                for (int i = 0; i < skillNum; ++i)
                {
                    int skillId = cMercenary.GeniusSkill[i].skill_id;
                    // Genius skill id 20100 is the id this code looks for, both here and in
                    // MersRelive.
                    if (skillId == 20100)
                    {
                        Client.MercenaryMgr.HasReliveSkill = true;
                        break;
                    }
                }
            }
            hasJudgeReliveSkill = true;
        }
        if (needCalcenToShowReliveLeftTimeOrBuyRelive)
        {
            // PVE1V1 outside ArenaBossChallengeWin, and offline CloneWar, show a relive countdown
            // on a dead mercenary's left panel entry, unless the death was a fake kill.
            if (m_sSceneControl.SceneType == (int)EM_SceneType.PVE1V1 && m_sSceneControl.MercenaryBattleMgr.IsMercenary(SessionId) && !m_sSceneControl.MercenaryBattleMgr.IsFakeDead && Client.CurrentScene.PveOne_Type != (int)EM_PveType.ArenaBossChallengeWin)
            {
                ///only process relive logic when our mercenary role is dead, and his sem died, and relive skill are exist
                UIPlayerInfo mercenaryPlayerInfo = m_sSceneControl.UILPlayerPanel.GetPlayerInfo(SessionId);
                if (mercenaryPlayerInfo != null)
                {
                    mercenaryPlayerInfo.MercenaryContainer.SetActive(true);
                    UIMercenaryReliveComp reliveComponent = mercenaryPlayerInfo.MercenaryContainer.GetComponent<UIMercenaryReliveComp>();
                    reliveComponent.MerSessionId = SessionId;
                    reliveComponent.StartShowAutoReliveCD = true;
                    reliveComponent.SetReliveBtnActive = canBuyRelive;
                }
            }
            else if (m_sSceneControl.SceneType == (int)EM_SceneType.PVE1V1_Offline && m_sSceneControl.MercenaryBattleMgr.IsMercenary(SessionId) && !m_sSceneControl.MercenaryBattleMgr.IsFakeDead && Client.CurrentScene.PveMoreType == (int)Swift.SwiftClass.PveMoreType.CloneWar)
            {
                ///only process relive logic when our mercenary role is dead, and his sem died, and relive skill are exist
                UIPlayerInfo mercenaryPlayerInfo = m_sSceneControl.UILPlayerPanel.GetPlayerInfo(SessionId);
                if (mercenaryPlayerInfo != null)
                {
                    mercenaryPlayerInfo.MercenaryContainer.SetActive(true);
                    UIMercenaryReliveComp reliveComponent = mercenaryPlayerInfo.MercenaryContainer.GetComponent<UIMercenaryReliveComp>();
                    reliveComponent.MerSessionId = SessionId;
                    reliveComponent.StartShowAutoReliveCD = true;
                    reliveComponent.SetReliveBtnActive = canBuyRelive;
                }
            }
        }
        else
        {
            MersRelive();
        }

    }
    /// <summary>
    /// For each battle mercenary that has skill 20100, shows the relive countdown on this actor's
    /// own left panel entry. The same entry is set again for every match.
    /// </summary>
    void MersRelive()
    {
        if (Client.MercenaryMgr.CurBattleMercenary == null)
        {
            return;
        }
        foreach (Mercenary cMercenary in Client.MercenaryMgr.CurBattleMercenary)
        {
            int skillNum = cMercenary.GeniusSkill.Count;
            for (int i = 0; i < skillNum; ++i)
            {
                int skillId = cMercenary.GeniusSkill[i].skill_id;
                if (skillId == 20100)
                {
                    UIPlayerInfo mercenaryPlayerInfo = m_sSceneControl.UILPlayerPanel.GetPlayerInfo(SessionId);
                    if (mercenaryPlayerInfo != null)
                    {
                        mercenaryPlayerInfo.MercenaryContainer.SetActive(true);
                        UIMercenaryReliveComp reliveComponent = mercenaryPlayerInfo.MercenaryContainer.GetComponent<UIMercenaryReliveComp>();
                        reliveComponent.MerSessionId = SessionId;
                        reliveComponent.StartShowAutoReliveCD = true;
                        reliveComponent.SetReliveBtnActive = canBuyRelive;
                    }
                }
            }
        }
    }

    #endregion

    /// <summary>
    /// Push-tower relive. It reads config entry 142 for the Angle battle group and 143 otherwise,
    /// whose Param2 has the form "x1,y1;x2,y2", and revives the role at a random point in that
    /// rectangle, facing right for Angle and left otherwise. Format errors are logged but parsing
    /// still goes on.
    /// </summary>
    void DoWhenRoleReliveInPushTower(ELoseOperateType type)
    {
        Debug.Log("push tower relive! ");
        if (type == ELoseOperateType.RELIVE && m_aActionControl != null)
        {
            PlayerAttr roleAttr = m_sSceneControl.GetBattlePlayer((long)Client.ClientRole.role_id);
            if (roleAttr == null)
            {//something wrong when reading battle info
                return;
            }
            int configIndex = roleAttr.battle_group == (int)Define.BATTLE_GROUP.ENUM_BATTLE_GROUP_ANGLE ? 142 : 143;
            string reliveRangeString = CDataMgr.GameConfig.GetData<string>(configIndex, WDB_GameConfig.Param2);
            List<string> splittedReliveRange = StringParser.ParseSemicolonSymbol(reliveRangeString);
            if (splittedReliveRange.Count != 2)
            {
                LKDebug.LogError("Error relive position format for Push Tower.");
            }
            Vector3 leftPoint = Vector3.zero, rightPoint = Vector3.zero;
            List<string> leftPointRange = StringParser.ParseCommaSymbol(splittedReliveRange[0]);
            if (leftPointRange.Count != 2)
            {
                LKDebug.LogError("Error relive position format for Push Tower.");
            }
            leftPoint.x = System.Convert.ToInt32(leftPointRange[0]);
            leftPoint.y = System.Convert.ToInt32(leftPointRange[1]);
            List<string> rightPointRange = StringParser.ParseCommaSymbol(splittedReliveRange[1]);
            if (rightPointRange.Count != 2)
            {
                LKDebug.LogError("Error relive position format for Push Tower.");
            }
            rightPoint.x = System.Convert.ToInt32(rightPointRange[0]);
            rightPoint.y = System.Convert.ToInt32(rightPointRange[1]);
            Vector3 randomDestPos = Vector3.zero;
            // Float Random.Range includes both ends. Example: "100,200;300,260" gives x in
            // [100,300] and y in [200,260].
            randomDestPos.x = UnityEngine.Random.Range(leftPoint.x, rightPoint.x);
            randomDestPos.y = UnityEngine.Random.Range(leftPoint.y, rightPoint.y);
            int selfInitDir = roleAttr.battle_group == (int)Define.BATTLE_GROUP.ENUM_BATTLE_GROUP_ANGLE ? 1 : -1;
            Relive(new Vector3(selfInitDir, 1, 0), randomDestPos);
            if (NeedSendMsg)
            {
                CClientSendMessage.SendRelive(SessionId, selfInitDir, randomDestPos);
            }
            if (global::SceneControl.mSelf.SceneCameraControl != null)
            {
                global::SceneControl.mSelf.SceneCameraControl.RedressCamera();
            }
        }
        // The scene starts running again whatever the player chose.
        m_sSceneControl.IsBegin = true;
    }

    public void DoWhenRoleReliveInGangGvG(ELoseOperateType type)
    {
        if (global::SceneControl.mSelf == null)
        {
            return;
        }
        if (type == ELoseOperateType.RELIVE && m_aActionControl != null)
        {
            // Gang battle relive uses config entry 256 or 257 by the role's battle group, only the
            // first point of Param2, and facing 1 on both sides.
            int configIndex = global::SceneControl.mSelf.GangGvGControl.RoleBattleGroup == (int)Define.BATTLE_GROUP.ENUM_BATTLE_GROUP_ANGLE ? 256 : 257;
            int selfFaceDir = global::SceneControl.mSelf.GangGvGControl.RoleBattleGroup == (int)Define.BATTLE_GROUP.ENUM_BATTLE_GROUP_ANGLE ? 1 : 1;
            List<string> relivePointArray = StringParser.ParseSemicolonSymbol(CDataMgr.GameConfig.GetData<string>(configIndex, WDB_GameConfig.Param2));
            if (relivePointArray.Count != 2)
            {
                LKDebug.LogError("Error format in FieldBossConfig's RelivePoint!");
            }
            List<string> relivePoint1Coordiante = StringParser.ParseCommaSymbol(relivePointArray[0]);
            Vector3 relivePoint1 = new Vector3(int.Parse(relivePoint1Coordiante[0]), int.Parse(relivePoint1Coordiante[1]), 0);
            if (global::SceneControl.mSelf.RoleModelGo != null)
            {
                // The role object is moved and its camera corrected before Relive, which places
                // this actor at the same point.
                global::SceneControl.mSelf.RoleModelGo.GObject.transform.position = relivePoint1;
                global::SceneControl.mSelf.RoleModelGo.CCamera.RedressCamera();
            }
            Relive(new Vector3(selfFaceDir, 1, 0), relivePoint1);
            // Sent whether or not NeedSendMsg is set.
            CClientSendMessage.SendRelive(SessionId, selfFaceDir, relivePoint1);

            if (global::SceneControl.mSelf.SceneCameraControl != null)
            {
                global::SceneControl.mSelf.SceneCameraControl.RedressCamera();
            }

            m_sSceneControl.GangGvGControl.DoWhenRelive();
        }
        m_sSceneControl.IsBegin = true;
    }

    public void DoWhenRoleReliveInFieldBoss(ELoseOperateType type)
    {
        if (type == ELoseOperateType.RELIVE && m_aActionControl != null)
        {
            // Field boss relive in place. The facing is chosen against middlePositionX, which is
            // half the width of the move range: with left 0 and right 2000 it is 1000, so x = 1400
            // faces −1.
            Vector3 selfRelivePoint = transform.position;
            float middlePositionX = (m_sSceneControl.CurrentOrderMoveRange.right - m_sSceneControl.CurrentOrderMoveRange.left) * 0.5f;
            int selfInitDir = (selfRelivePoint.x > middlePositionX ? -1 : 1);
            Relive(new Vector3(selfInitDir, 1, 0), selfRelivePoint);
            if (NeedSendMsg)
            {
                CClientSendMessage.SendRelive(SessionId, selfInitDir, selfRelivePoint);
            }
            if (global::SceneControl.mSelf.SceneCameraControl != null)
            {
                global::SceneControl.mSelf.SceneCameraControl.RedressCamera();
            }

            m_sSceneControl.SceneFieldBossControl.DoWhenRelive();
        }
        m_sSceneControl.IsBegin = true;
    }

    /// <summary>
    /// True when this client must not decide the actor's death: star actors in offline CloneWar or
    /// Sevenes, and the boss in offline FieldBoss. For these, local hits floor life at 1 and server
    /// changes leave life alone.
    /// </summary>
    private bool IsHandleDamageAsServer()
    {
        if (global::SceneControl.mSelf.SceneType == (int)EM_SceneType.PVE1V1_Offline)
        {
            if (Client.CurrentScene.PveMoreType == (int)Swift.SwiftClass.PveMoreType.CloneWar ||
                Client.CurrentScene.PveMoreType == (int)Swift.SwiftClass.PveMoreType.Sevenes)
            {
                if (ActorType == (int)ECharaterType.EnumCharaterType.ET_STARS ||
                    ActorType == (int)ECharaterType.EnumCharaterType.ET_BOOM_STARS)
                {
                    return true;
                }
            }
        }

        if (global::SceneControl.mSelf.SceneType == (int)EM_SceneType.PVE1V1_Offline &&
            Client.CurrentScene.PveMoreType == (int)Swift.SwiftClass.PveMoreType.FieldBoss &&
            ActorType == (int)ECharaterType.EnumCharaterType.ET_BOSS
            )
        {
            return true;
        }

        return false;
    }

    private int GetUnderAttackEffectId(BulletControl bulletControl, DamageEffectType damageType)
    {
        int underAttackEffectId = 0;
        // Fire, ice, light and dark damage use the element's hit effect id, or 0 when no element
        // entry is cached. Every other type uses the bullet's own hit effect id.
        switch (damageType)
        {
            case DamageEffectType.FireElement:
            case DamageEffectType.IceElement:
            case DamageEffectType.LightElement:
            case DamageEffectType.DarkElement:
                ModelElementEffect modelElementEffect = global::SceneControl.mSelf.BattleCacheContainer.GetModelElementEffect((int)damageType);
                if (modelElementEffect != null)
                {
                    underAttackEffectId = modelElementEffect.UnderAttackDamEffectId;
                }
                break;
            default:
                underAttackEffectId = bulletControl.m_iUAEffectId;
                break;
        }
        return underAttackEffectId;
    }

    void LateUpdate()
    {
        if (mNeedRefreshMonsterUI)
        {
            // The first marked actor whose refresh succeeds sets the shared done flag, so other
            // actors marked in the same round only clear their own flag.
            if (!mMonsterUIInfoHasRefreshedDone && DisplayMonsterUIInfo())
            {
                mMonsterUIInfoHasRefreshedDone = true;
            }
            mNeedRefreshMonsterUI = false;
        }

        // Every instance resets the shared counter, so the effect limit starts again after the
        // first LateUpdate of each frame.
        mUnderAttackEffectShownCountThisFrame = 0;
    }
}
