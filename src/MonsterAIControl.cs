/*
 * Runs a monster's per-frame AI: when nothing is running, Update rolls a weighted random entry
 * from mModelAIList and starts it (stand, walk round the target, keep distance, flee, castle walk,
 * normal or skill attack, in-place skill) through MoveControl, ComAttackControl and SkillControl.
 * mIsProcessing stays true until that behaviour's end condition holds, and only then is the next
 * entry rolled. m_iCurrState, m_iAttackState, m_mAttackObject and m_lBeginTime are shared by all
 * these steps; m_lBeginTime dates the last finished attack and gates the next one. LoadAIConfig
 * must fill and sort the list before any roll can return an entry. A monster placed with
 * InitWaiting waits in the AWAKE state until Waiting sees a hostile, then plays an interim move
 * whose callback drops it into a short stand. External events come in through EventPross.
 */
using System.Collections.Generic;
using UnityEngine;

public class MonsterAIControl : ControlActionBase
{
    /// <summary>
    /// AI entries built by LoadAIConfig and sorted by ProbabilityListSort in ascending Probability,
    /// so GetRandomAIState can walk cumulative sums; DestoryAll sets it to null.
    /// </summary>
    private List<ModelMonsterAI> mModelAIList;
    /// <summary>
    /// When false, Update still finishes a running behaviour and still talks, but it never rolls a
    /// new entry or runs the start walk, and it skips the AWAKE-state scan in Waiting.
    /// </summary>
    private bool mIsMainClientAi = true;

    /// <summary>
    /// Sum of Probability over mModelAIList, reset to 0 in LoadAIConfig and built up in
    /// ProbabilityListSort; it bounds the roll in GetRandomAIState.
    /// </summary>
    private int m_iFenMu;
    /// <summary>
    /// Stand duration in whole seconds, set by Stand and compared in Update's STAND case.
    /// </summary>
    private float m_fStandTime;
    private float m_fBeginTime;
    /// <summary>
    /// MonsterMoveState value stored as int; while it is 0 or below, Update returns at once.
    /// </summary>
    public int m_iCurrState;
    /// <summary>
    /// Hits made in the current attack run; AttackCom and AttackSkill end the run once it reaches
    /// m_iAttackMaxCount.
    /// </summary>
    private int m_iAttackCount;
    private int m_iAttackMaxCount = 1;
    private ModelGameObject m_mAttackObject;
    /// <summary>
    /// AttackFlag value: ATT_BEGIN asks Update to call AttackBegin again, MOVE means the monster is
    /// walking to an attack point, END_ALL ends the attack run.
    /// </summary>
    private int m_iAttackState;
    public int m_iPlayerId = 1;

    /// <summary>
    /// Animation name handed to the action control when InitWaiting puts the monster into its
    /// waiting pose.
    /// </summary>
    private string m_sInit = "enter";

    /// <summary>
    /// True while a started behaviour is still running; Update rolls the next AI entry only when it
    /// is false, so each behaviour must clear it when it ends or fails.
    /// </summary>
    private bool mIsProcessing;

    /// <summary>
    /// Destination reused by Walk, Flee, SkillMove and SetCastleStopPos; GetRandomPoint and
    /// GetKeepPoint may set it to null, and Walk then does nothing.
    /// </summary>
    private Point m_pStopPoint;
    /// <summary>
    /// Time of the last finished attack or cast. CheckAttack and CheckAttackTime measure the attack
    /// interval from it, and other components can reset it through AttackCheckBeginTime.
    /// </summary>
    private float m_lBeginTime;

    private EasyMotion2D.Camera2D m_Camera2D;

    /// <summary>
    /// Talk lines without the skill type, sorted by LoadSpeeks; m_iSpeekFenMu is their weight total
    /// as returned by ProbabilitySpeekListSort.
    /// </summary>
    private List<ModelSpeek> m_lSpeeks;
    private float m_iSpeekFenMu;

    /// <summary>
    /// Lines of type TYPE_TALK_SKILL only, filled by LoadSkillSpeeks and spoken after a successful
    /// AttackSkill.
    /// </summary>
    private List<ModelSpeek> m_lSkillSpeeks;

    /// <summary>
    /// Master switch for both kinds of talk; Update, AttackSkill and SpeekDisvisible do nothing
    /// speech-related while it is false.
    /// </summary>
    public bool m_bStartSpeek;
    /// <summary>
    /// Id returned by the speak panel; it is passed back on the next Speek call and used by
    /// UnVisible to hide the bubble.
    /// </summary>
    private int m_iSpeekId;
    /// <summary>
    /// Earliest time for the next idle talk, pushed 10 seconds ahead on each RandomSpeek of that
    /// type; m_SkillSpeekTime does the same for skill talk.
    /// </summary>
    private float m_SpeekTime;
    private float m_SkillSpeekTime;
    /// <summary>
    /// Life of the current bubble and the time it was shown; SpeekId compares them to decide
    /// whether the bubble still counts.
    /// </summary>
    private float m_fLife = 0;
    private float m_fSpeekBeginTime = 0;

    /// <summary>
    /// Skill chosen by AttackBegin for a KEEP_SKILL_ATTACK run. ProcessNextAI clears it, and while
    /// it is set EventPross will not take a new event.
    /// </summary>
    private ModelSkill m_SkillModel;
    /// <summary>
    /// AI entry picked for the event being handled; cleared on each ProcessNextAI roll or when the
    /// event behaviour does not start.
    /// </summary>
    private ModelMonsterAI m_EventAIModel;
    /// <summary>
    /// Move id of the current AI entry, passed to every BeginMove so MoveControl uses the movement
    /// registered for that entry in LoadAIConfig.
    /// </summary>
    private int m_iCurrMoveId;

    /// <summary>
    /// Created on first use by AddEvent, either found on the same GameObject or added to it.
    /// </summary>
    AIEventControl m_CEvent;

    /// <summary>
    /// Time of the last event that passed the m_fSkillTime gate in EventPross.
    /// </summary>
    private float m_fBeginSkillTime = 0.0f;
    /// <summary>
    /// Time the current target was chosen; ProcessNextAI picks a new target once
    /// m_fAttackTargetTime has passed.
    /// </summary>
    private float m_fAttackTargetBeginTime = 0.0f;


    public int StartState;

    /// <summary>
    /// Castle stop position set by SetCastleStopPos; while it is null CastleWalk returns false and
    /// does nothing.
    /// </summary>
    private Point mCastleStopPos;

    /// <summary>
    /// True while the castle message shown by DisPlaySkillMsg is visible; Update hides it after
    /// mShowSkillMsgTime seconds.
    /// </summary>
    private bool bShowSkillMsg;

    private float mShowSkillMsgBeginTime;
    /// <summary>
    /// While the monster walks toward a moving target, its attack point is recomputed at most this
    /// often; mTimingRefreshAttackPos collects the frame deltas.
    /// </summary>
    private static readonly float mRefreshAttackPosTime = 0.5f;
    private float mTimingRefreshAttackPos = 0f;

    #region Refactoring
    // Timing
    private float mCheckAttackIntervalTime        = 5.0f;

    /// <summary>
    /// Minimum seconds between two events handled by EventPross, also checked by CanProssEvent.
    /// mCheckAttackIntervalTime above is replaced by Check_Time whenever Data is set.
    /// </summary>
    private float m_fSkillTime    = 0.8f;
    /// <summary>
    /// Seconds a target is kept before ProcessNextAI picks again, even if it is still valid.
    /// </summary>
    private float m_fAttackTargetTime    = 3.0f;
    /// <summary>
    /// Seconds a castle skill message stays up before Update hides it.
    /// </summary>
    private float mShowSkillMsgTime         = 2.0f;
    // ControlBase
    private MoveControl m_CMove;
    private ComAttackControl m_CComAttack;
    private UnderAttackControl m_CUnderAttack;
    private SkillControl m_CSkill;
    #endregion Refactoring

    // Accessor
    public List<ModelMonsterAI> ModelAIList
    {
        get
        {
            return mModelAIList;
        }
    }

    public int AttackState
    {
        get
        {
            return m_iAttackState;
        }
    }

    /// <summary>
    /// Write-only hook: other components set this to restart the attack interval that CheckAttack
    /// and CheckAttackTime measure.
    /// </summary>
    public float AttackCheckBeginTime
    {
        set
        {
            m_lBeginTime = value;
        }
    }

    public ModelGameObject AttackModelGo
    {
        get
        {
            return m_mAttackObject;
        }
    }

    private void Awake()
    {
        // Start is called from here, before the sibling components are looked up below.
        Start();

        m_CMove = GetComponent<MoveControl>();
        m_CComAttack = GetComponent<ComAttackControl>();
        m_CSkill = GetComponent<SkillControl>();
        m_CUnderAttack = GetComponent<UnderAttackControl>();

        // SceneControl.mSelf must already exist when this component awakes, since the camera is
        // read from it here and never looked up again.
        m_Camera2D = SceneControl.mSelf.SceneCamera2D;

        // A new monster starts as standing; m_iCurrState must stay above 0 or Update does nothing.
        m_iCurrState = (int)MonsterMoveState.MOVE_STATE_STAND;
    }

    private void Update()
    {
        // A stopped component, or state 0 (as set for a moment in InterimHandler), freezes the AI
        // completely.
        if (!Working || m_iCurrState <= 0)
        {
            return;
        }

        // Hides the castle skill message once mShowSkillMsgTime (2 s) has passed since
        // DisPlaySkillMsg showed it.
        if (bShowSkillMsg)
        {
            if ((Time.time - mShowSkillMsgBeginTime) >= mShowSkillMsgTime)
            {
                DisPlaySkillMsg(string.Empty, false);
            }
        }

        // Idle talk fires only after m_SpeekTime and never while flying; RandomSpeek moves
        // m_SpeekTime 10 s ahead, so this runs at most once per 10 s unless death or the speech
        // setting stops RandomSpeek early.
        if (m_bStartSpeek && m_sSceneControl != null && Time.time > m_SpeekTime && m_aActionControl.CurrStatus != (int)Status.PLAYER_FLY_STATUS)
        {
            RandomSpeek(ModelSpeek.TYPE_TALK_SPEEK);
        }

        // In the AWAKE state the main client looks for an enemy every frame through Waiting and
        // does nothing else until Waiting switches the state.
        if (mIsMainClientAi && m_iCurrState == (int)MonsterMoveState.MOVE_STATE_AWAKE && m_aActionControl.CurrStatus == (int)Status.PLAYER_AWAKE_STATUS)
        {
            Waiting();
            return;
        }
        // After Waiting has started the interim move, the AI waits while the awake status plays
        // out; InterimHandler moves it on.
        if (m_iCurrState == (int)MonsterMoveState.MOVE_STATE_SKIP_PLANES && m_aActionControl != null && (int)Status.PLAYER_AWAKE_STATUS == m_aActionControl.CurrStatus)
        {
            return;
        }

        // While fleeing, flying, dead, knocked back, skilling or still waking, no behaviour
        // advances; only SkillMove may chase the target during a movable skill.
        if (m_aActionControl.CurrStatus == (int)Status.PLAYER_FLEE_STATUS || 
               m_aActionControl.CurrStatus == (int)Status.PLAYER_AWAKE_STATUS || 
                   m_aActionControl.CurrStatus == (int)Status.PLAYER_FLY_STATUS || 
                       m_aActionControl.CurrStatus == (int)Status.PLAYER_DEATH_STATUS || 
                           m_aActionControl.CurrStatus == (int)Status.PLAYER_KNOCKBACK_STATUS || 
                               m_aActionControl.CurrStatus == (int)Status.PLAYER_SKILL_STATUS)
        {
            SkillMove();
            return;
        }

        if (mIsProcessing)
        {
            // Once the attack interval has passed, a stand or walk is cut short: CheckAttack
            // switches to NORMAL_ATTACK, one hit is tried, and END_ALL then makes the default case
            // below clear mIsProcessing, so a new entry is rolled later in this same frame.
            if(CheckAttack())
            {
                AttackCom();
                m_iAttackCount = 0;
                m_iAttackState = (int)AttackFlag.ATTACK_FLAG_END_ALL;
            }

            switch (m_iCurrState)
            {
                // AWAKE and SKIP_PLANES hold nothing to wait for here, so they end at once.
                case (int)MonsterMoveState.MOVE_STATE_AWAKE:
                    mIsProcessing = false;
                    break;
                case (int)MonsterMoveState.MOVE_STATE_SKIP_PLANES:
                    mIsProcessing = false;
                    break;
                case (int)MonsterMoveState.MOVE_STATE_WALK:
                {
                    // A walk ends when the action control has left every walking status, whether
                    // the walk finished or was interrupted.
                    if (m_aActionControl.CurrStatus != (int)Status.PLAYER_WALK_STATUS 
                            && m_aActionControl.CurrStatus != (int)Status.PLAYER_SCURRY_STATUS 
                                && m_aActionControl.CurrStatus != (int)Status.PLAYER_WALK_INYINSHEN_STATUS)
                    {
                        mIsProcessing = false;
                    }
                }
                break;
                case (int)MonsterMoveState.MOVE_STATE_STAND:
                {
                    // Example: Stand at time 10.0 with m_fStandTime 2 ends on the first frame at
                    // or after 12.0; a stand time of 0 ends on the next processed frame.
                    if ((Time.time - m_fBeginTime) >= m_fStandTime)
                    {
                        mIsProcessing = false;

                    }
                }
                break;
                case (int)MonsterMoveState.MOVE_STATE_FLEE:
                {
                    // Fleeing lasts until the action control stops moving.
                    if (!m_aActionControl.Moving)
                    {
                        mIsProcessing = false;
                    }
                }
                break;
                case (int)MonsterMoveState.MOVE_STATE_INYINSHEN:
                {
                    // The castle walk ends only when movement has stopped, the action status has
                    // left PLAYER_WALK_INYINSHEN_STATUS and MoveControl no longer reports
                    // IsYinShen.
                    if (!m_aActionControl.Moving 
                            && m_aActionControl.m_iCurrStatus != (int)Status.PLAYER_WALK_INYINSHEN_STATUS 
                                && !m_CMove.IsYinShen)
                    {
                        mIsProcessing = false;
                    }
                }
                break;
                default:
                    // ATT_BEGIN is left by AttackCom or AttackSkill when hits remain (count below
                    // max), so the next hit of the run is started here.
                    if (m_iAttackState == (int)AttackFlag.ATTACK_FLAG_ATT_BEGIN)
                    {
                        AttackBegin();
                    }

                    if (m_iAttackState == (int)AttackFlag.ATTACK_FLAG_MOVE)
                    {
                        // A monster with Move of 0 or less cannot walk to an attack point; it
                        // re-picks a target and ends the run instead.
                        if (Data.Move > 0)
                        {
                            // Arrived at the attack point: try the hit or skill, and if the target
                            // is still out of reach, AttackBegin picks a fresh point and walks
                            // again.
                            if (!m_aActionControl.Moving)
                            {
                                if (m_iCurrState == (int)MonsterMoveState.MOVE_STATE_NORMAL_ATTACK || m_iCurrState == (int)MonsterMoveState.MOVE_STATE_KEEP_NORMAL_ATTACK)
                                {
                                    if (!AttackCom())//还击
                                    {
                                        AttackBegin();
                                    }
                                }
                                if (m_iCurrState == (int)MonsterMoveState.MOVE_STATE_KEEP_SKILL_ATTACK)
                                {
                                    if (!AttackSkill())
                                    {
                                        AttackBegin();
                                    }
                                }
                            }
                            else
                            {
                                if (m_mAttackObject != null && m_mAttackObject.CAction.Moving)
                                {
                                    // Example: at 60 fps (deltaTime about 0.0167) the timer passes
                                    // 0.5 after about 30 frames, so the destination follows a
                                    // moving target about twice a second rather than every frame.
                                    if ((mTimingRefreshAttackPos += Time.deltaTime) > mRefreshAttackPosTime)
                                    {
                                        AttackBegin();                
                                        mTimingRefreshAttackPos = 0f;
                                    }
                                }
                            }
                        }
                        else
                        {
                            SetAttackObject(false);
                            m_iAttackState = (int)AttackFlag.ATTACK_FLAG_END_ALL;
                        }
                    }
                    // Any path above that reached END_ALL ends the behaviour, so the roll below
                    // can run this frame.
                    if (m_iAttackState == (int)AttackFlag.ATTACK_FLAG_END_ALL)
                    {
                        m_iAttackCount = 0;
                        mIsProcessing = false;
                    }
                break;
            }
        }

        if (IsMainClientAi && !mIsProcessing)
        {
            // StartWalk calls Walk, which sets mIsProcessing, so on the frame the start walk
            // begins the ProcessNextAI call below is skipped.
            ProcessStartState();
        }

        if (IsMainClientAi && !mIsProcessing)
        {
            ProcessNextAI();
        }
    }

    public int SpeekId
    {
        get
        {
            // Example: a line with Duration 3 shown at time 10 gives its id until just before 13
            // and 0 from then on.
            if (Time.time - m_fSpeekBeginTime < m_fLife)
            {
                return m_iSpeekId;
            }
            else
            {
                return 0;
            }
        }
    }

    private void RandomSpeek(int type)
    {

        // A dead monster stays silent, and m_SpeekTime is not pushed forward here, so the check is
        // repeated every frame.
        if (m_aActionControl.CurrStatus == (int)Status.PLAYER_DEATH_STATUS)
        {
            return;
        }
        // With monster speech turned off in PerformanceManager, no line is shown and the talk
        // timer is not advanced.
        if (!Client.PerformanceManager.OpenMonsterSpeek) { return; }

        ModelSpeek model = GetRandomSpeek(type);
        if (model != null)
        {
            m_fLife = model.Duration;

            // The previous id is passed in and the returned id kept; the monster's current facing
            // x is also passed.
            m_iSpeekId = m_sSceneControl.CSpeekPanel.Speek(m_iSpeekId, model.Talk, model.Duration, m_CMove, m_aActionControl.CurrDir().x);
            m_fSpeekBeginTime = Time.time;
        }

        // The next-talk time is pushed 10 s ahead even when GetRandomSpeek found no line, so a
        // missed roll also waits 10 s.
        if (type == ModelSpeek.TYPE_TALK_SKILL)
        {
            m_SkillSpeekTime = Time.time + 10.0f;
        }
        else
        {
            m_SpeekTime = Time.time + 10.0f;
        }
    }

    public void SpeekDisvisible()
    {
        // Only hides the bubble; m_iSpeekId and the talk timers are left unchanged.
        if (m_bStartSpeek && m_sSceneControl != null)
        {
            m_sSceneControl.CSpeekPanel.UnVisible(m_iSpeekId);
        }
    }

    public void ProcessStartState()
    {
        // Only the walk start state does anything; StartWalk switches StartState to ALREADY, so it
        // runs once per monster.
        if (StartState == (int)SpriteStartState.SPRITE_START_STATE_WALK)
        {
            StartWalk();
        }
    }

    public int CurrState
    {
        get
        {
            return m_iCurrState;
        }
    }
  
    public void Waiting()
    {
        // With no target yet, it picks the first valid hostile human in the current order as the
        // monster's first target.
        if (m_mAttackObject == null)
        {
            SetAttackObject(true);
        }

        Dictionary<long, ModelGameObject>.Enumerator enumerator = SceneControl.mSelf.ModelGoDicEnumerator;
        while (enumerator.MoveNext())
        {
            ModelGameObject model = enumerator.Current.Value;
            if ((SceneControl.IsHostility(model.GroupType, GroupType)))
            {
                // && binds before ||, so either test is enough: an enemy whose x is at least own x
                // minus View while this monster's order is the current attack order, or this
                // monster was attacked during the current order. Example: own x 500, View 300, so
                // any hostile at x 200 or more counts.
                if (model != null && ((model.GObject.transform.position.x) >= (transform.position.x - m_CMove.Data.View) && m_CUnderAttack.CurrOrderId == m_sSceneControl.CurrAttackOrder) || 
                    ((m_CUnderAttack.Attacked && (m_CUnderAttack.CurrOrderId == m_sSceneControl.GetCurrOrder()))))
                {
                    // Waking happens once: the state leaves AWAKE, so Update stops calling
                    // Waiting.
                    NotifyMonsterAwake();

                    // InterimHandler is the callback of this move and brings the state out of
                    // SKIP_PLANES.
                    m_CMove.Interim(this.m_aActionControl.CurrDir(), 0f, 0f, null, InterimHandler);
                    m_iCurrState = (int)MonsterMoveState.MOVE_STATE_SKIP_PLANES;
                    return;
                }
            }
        }
    }
    // 客户端的墙体（出神状态的mosnter）初始化，用户本User是看不到这个状态的，
    public void InitWaiting(int dir, float left, float bottom, float cellWidth, float cellHeight, int row, int column, float zoom)
    {
        // Places the monster at the centre of a grid cell, rows and columns counted from 1.
        // Example: left 0, cellWidth 100, column 3 gives x = 0 + 2*100 + 50 = 250.
        Vector3 position = transform.position;
        position.x = left + (column - 1) * cellWidth + cellWidth / 2;
        position.y = bottom + (row - 1) * cellHeight + cellHeight / 2;

        InitWaiting(dir, position, zoom);
    }

    public void InterimHandler()
    {
        // Stand(100, 200) treats its bounds as milliseconds: a random 100 to 200 becomes 0.1 to
        // 0.2 s and is floored to 0, so the stand ends on the next processed frame and a normal AI
        // roll follows. AdjustInitSkillsCD then runs on SkillControl.
        m_iCurrState = 0;
        Stand(100f, 200f);
        m_CSkill.AdjustInitSkillsCD();
    }

    public void InitWaiting(int dir, Vector3 postition, float zoom)
    {
        // The position is set even when the action control is missing, but the pose and the AWAKE
        // state are set only when it exists.
        transform.position = postition;

        if (m_aActionControl != null)
        {
            // A zoom of 0 or less keeps the current scale.
            if (zoom > 0)
            {
                m_aActionControl.Scale = zoom;
            }

            Vector3 direction = Vector3.zero;
            direction.x = dir;
            direction.y = 0;

            m_aActionControl.InitWaiting(m_sInit, direction);

            m_iCurrState = (int)MonsterMoveState.MOVE_STATE_AWAKE;
        }
    }

    public ModelPlayer Data
    {
        get
        {
            return base.Data;
        }
        set
        {
            // A non-null value also copies its Check_Time into the attack interval; setting null
            // keeps the old interval.
            base.Data = value;
            if (value != null)
            {
                mCheckAttackIntervalTime = base.Data.Check_Time;
            }
        }
    }


    private bool CheckAttack()
    {
        // Only a stand or a walk can be interrupted, only once the interval has passed, never in a
        // castle PVE scene, only in statuses that allow acting, and only with a valid target.
        if ((Time.time - m_lBeginTime) >= mCheckAttackIntervalTime)
        {
            if (m_iCurrState == (int)MonsterMoveState.MOVE_STATE_STAND || m_iCurrState ==(int)MonsterMoveState.MOVE_STATE_WALK)
            {
                if (Client.CurrentScene.PveMoreType != EPveMoreType.E_PVE_MORE_CASTLE)
                {
                    if (m_aActionControl.CurrStatus != (int)Status.PLAYER_FLEE_STATUS
                        && m_aActionControl.CurrStatus != (int)Status.PLAYER_FLY_STATUS 
                        && m_aActionControl.CurrStatus != (int)Status.PLAYER_DEATH_STATUS
                        && m_aActionControl.CurrStatus != (int)Status.PLAYER_KNOCKBACK_STATUS
                        && m_aActionControl.CurrStatus != (int)Status.PLAYER_SKILL_STATUS)
                    {
                        if (JudgeIsCanAttack())
                        {
                            // The interrupting attack is a single hit: the max count is set to 1
                            // and the count to 0.
                            m_iCurrState = (int)MonsterMoveState.MOVE_STATE_NORMAL_ATTACK;
                            m_iAttackState = (int)AttackFlag.ATTACK_FLAG_ATT_BEGIN;
                            m_iAttackMaxCount = 1;
                            m_iAttackCount = 0;
                            return true;
                        }
                    }           
                }
            }
        }
        return false;
    }

    private bool CheckAttackTime(ModelMonsterAI model)
    {
        // Example: interval 5 s and ExCheckTime 2 s mean an attack entry may start only 7 s after
        // the last finished attack.
        if ((Time.time - m_lBeginTime) >= (mCheckAttackIntervalTime + model.ExCheckTime))
        {
            return true;
        }
        return false;
    }

    private bool CheckAttackBegin()
    {
        // Needs a status that allows acting and a target that passes JudgeIsCanAttack.
        if (m_aActionControl.CurrStatus != (int)Status.PLAYER_FLEE_STATUS && m_aActionControl.CurrStatus != (int)Status.PLAYER_FLY_STATUS && m_aActionControl.CurrStatus != (int)Status.PLAYER_DEATH_STATUS && m_aActionControl.CurrStatus != (int)Status.PLAYER_KNOCKBACK_STATUS && m_aActionControl.CurrStatus != (int)Status.PLAYER_SKILL_STATUS)
        {
            if (JudgeIsCanAttack())
            {
                return true;
            }
        }

        return false;
    }

    private bool CheckAssiolAttack()
    {
        // Same status test as CheckAttackBegin without the target test, for skills cast in place.
        if (m_aActionControl.CurrStatus != (int)Status.PLAYER_FLEE_STATUS && m_aActionControl.CurrStatus != (int)Status.PLAYER_FLY_STATUS && m_aActionControl.CurrStatus != (int)Status.PLAYER_DEATH_STATUS && m_aActionControl.CurrStatus != (int)Status.PLAYER_KNOCKBACK_STATUS && m_aActionControl.CurrStatus != (int)Status.PLAYER_SKILL_STATUS)
        {
            return true;
        }

        return false;
    }

    public void SetAttackObject(bool onlyFindPlayer,bool removeLastTarget = false)
    {
        // Clearing first means that if nothing qualifies below, the monster ends with no target
        // instead of the old one.
        if (removeLastTarget) m_mAttackObject = null;

        // Targets are only picked while this monster's order is the current attack order;
        // otherwise the target stays as it was.
        if (m_sSceneControl.CurrAttackOrder != m_CUnderAttack.CurrOrderId)
        {
            return;
        }
        // A monster with Move of 0 or less only considers enemies within View on the x axis, since
        // it cannot walk to them.
        bool bFindInRange = m_CMove.Data.Move > 0 ? false : true; 

        if ((SceneControl.mSelf.SceneType == (int)SceneType.SCENE_PVE) && Client.CurrentScene.PveMoreType == (int)PveMoreType.PVE_MORE_TYPE_OBELISK)
        {
            onlyFindPlayer = true;
        }

        if ((SceneControl.mSelf.SceneType == (int)SceneType.SCENE_PVE) && Client.CurrentScene.PveMoreType == (int)PveMoreType.PVE_MORE_TYPE_SAFEGUARD)
        {
            onlyFindPlayer = false;
        }

        Dictionary<long, ModelGameObject>.Enumerator enumerator = SceneControl.mSelf.ModelGoDicEnumerator;

        bool bFindProtecter = false;
        // In shadow PVE, enemies that are protecting something are never picked.
        if ((SceneControl.mSelf.SceneType == (int)SceneType.SCENE_PVE) && Client.CurrentScene.PveMoreType == (int)PveMoreType.PVE_MORE_TYPE_SHADOW)
        {
            bFindProtecter = true;
        }

        if (!onlyFindPlayer)
        {
            // First pass counts the candidates, second pass takes the candidate whose position in
            // the same filter order equals the roll; both passes must use the identical filter or
            // the index would point to a different model.
            int count = 0;
            while (enumerator.MoveNext())
            {
                ModelGameObject model = enumerator.Current.Value;
                if ((SceneControl.IsHostility(model.GroupType, GroupType)))
                {
                    bool bSkip = bFindProtecter && model.CUnderAttack.IsAnyProtecting;
                    if (!model.Valid || !m_sSceneControl.IsBelongToCurrentOrder(model) 
                            || (bFindInRange && Mathf.Abs(model.GObject.transform.position.x - this.transform.position.x) > m_CMove.Data.View) 
                                || bSkip)
                    {
                        continue;
                    }

                    count++;
                }
            }

            if (count > 0)
            {
                // Example: 3 candidates give a roll of 0, 1 or 2 (the integer max is excluded),
                // and the second pass returns the candidate at that position.
                int random = UnityEngine.Random.Range(0, count);
                int i = 0;

                // A fresh enumerator is needed because the first pass has used up the old one.
                enumerator = SceneControl.mSelf.ModelGoDicEnumerator;
                while (enumerator.MoveNext())
                {
                    ModelGameObject model = enumerator.Current.Value;
                    if ((SceneControl.IsHostility(model.GroupType, GroupType)))
                    {
                        bool bSkip = bFindProtecter && model.CUnderAttack.IsAnyProtecting;
                        if (!model.Valid || !m_sSceneControl.IsBelongToCurrentOrder(model) 
                                || (bFindInRange && Mathf.Abs(model.GObject.transform.position.x - this.transform.position.x) > m_CMove.Data.View) 
                                    || bSkip)
                        {
                            continue;
                        }

                        if (i == random)
                        {
                            m_mAttackObject = model;
                            m_fAttackTargetBeginTime = Time.time;
                            return;
                        }
                        i++;
                    }
                }
            }
        }
        else
        {
            // Player-only mode takes the first valid human in dictionary order, with no random
            // choice.
            while (enumerator.MoveNext())
            {
                ModelGameObject model = enumerator.Current.Value;
                if ((SceneControl.IsHostility(model.GroupType, GroupType)))
                {
                    bool bSkip = bFindProtecter && model.CUnderAttack.IsAnyProtecting;
                    if (!model.Valid || model.ActorType != ((int)ActorTypes.Human) 
                            || !m_sSceneControl.IsBelongToCurrentOrder(model) 
                                || (bFindInRange && Mathf.Abs(model.GObject.transform.position.x - this.transform.position.x) > m_CMove.Data.View) 
                                    || bSkip)
                    {
                        continue;
                    }
                    m_mAttackObject = model;
                    
                    m_fAttackTargetBeginTime = Time.time;
                    return;
                }
            }
        }
    }
    
    public ModelGameObject GetAttackObject()
    {
        return m_mAttackObject;
    }

    /// <summary>
    /// 清除攻击目标
    /// </summary>
    public void ClearAttackObject()
    {
        m_mAttackObject = null;
    }

    private void ProbabilityListSort()
    {
        // Selection sort, ascending by Probability, adding each placed weight to m_iFenMu.
        // Example: 50, 20, 30 become 20, 30, 50 and m_iFenMu rises by 100. m_iFenMu is not reset
        // here, which LoadAIConfig does before calling it.
        if (mModelAIList != null)
        {
            int j = 0;
            ModelMonsterAI model;
            for (int i = 0; i < mModelAIList.Count; i++)
            {
                j = i;
                model = mModelAIList[j];
                for (int m = (i + 1); m < mModelAIList.Count; m++)
                {
                    if (model.Probability > mModelAIList[m].Probability)
                    {
                        model = mModelAIList[m];
                        j = m;
                    }
                }
                if (j != i)
                {
                    mModelAIList[j] = mModelAIList[i];
                    mModelAIList[i] = model;
                }

                m_iFenMu += mModelAIList[i].Probability;
            }
        }
    }


    private float ProbabilitySpeekListSort(List<ModelSpeek> speeksList)
    {
        // Same ascending sort as ProbabilityListSort, but the total is returned. A null list
        // returns 0.
        float fMu = 0.0f;
        if (speeksList != null)
        {
            int j = 0;
            ModelSpeek model;
            for (int i = 0; i < speeksList.Count; i++)
            {
                j = i;
                model = speeksList[j];
                for (int m = (i + 1); m < speeksList.Count; m++)
                {
                    if (model.Probability > speeksList[m].Probability)
                    {
                        model = speeksList[m];
                        j = m;
                    }
                }
                if (j != i)
                {
                    speeksList[j] = speeksList[i];
                    speeksList[i] = model;
                }

                fMu += speeksList[i].Probability;
            }

            // Raising the total to MAX_FENMU means that when the weights add up to less, rolls
            // above their sum match no line and GetRandomSpeek returns null, so no talk happens
            // that time.
            if (fMu < ModelSpeek.MAX_FENMU)
            {
                fMu = (float)ModelSpeek.MAX_FENMU;
            }
        }


        return fMu;
    }
    private ModelMonsterAI GetRandomAIState()
    {
        // Unity's integer Random.Range excludes its max, so the roll runs from 1 to m_iFenMu - 1.
        if (mModelAIList != null)
        {
            int current = UnityEngine.Random.Range(1, m_iFenMu);
            int sum = 0;
            // Example with weights 20, 30, 50: a roll of 35 passes 20, reaches 50 at the second
            // entry and returns it. An entry whose Event is not the default type is passed over
            // even when the roll lands on it, and the walk moves on to the next one.
            foreach (ModelMonsterAI model in mModelAIList)
            {
                sum += model.Probability;
                if (current <= sum && model.Event == ModelMonsterAI.AI_DEFINE_TYPE_DEFAULT)
                {
                    return model;
                }
            }
        }

        return null;
    }

    private ModelSpeek GetRandomSpeek(int type)
    {
        float fMu = m_iSpeekFenMu;

        List<ModelSpeek> list = m_lSpeeks;

        if (type == ModelSpeek.TYPE_TALK_SKILL)
        {
            list = m_lSkillSpeeks;
        }

        if (list != null)
        {
            // Float roll from 0 to the talk weight total; the first line whose running sum reaches
            // it is chosen, or null if none does.
            float current = UnityEngine.Random.Range(0f, fMu);
            float sum = 0.0f;
            foreach (ModelSpeek model in list)
            {
                sum += model.Probability;
                if (current <= sum)
                {
                    return model;
                }
            }
        }

        return null;
    }


    private void ProcessNextAI()
    {
        // Without a behaviour tree on the action control the monster never rolls AI entries.
        if (m_aActionControl.tree == null)
        {
            return;
        }

        // Any skill or event in progress is dropped before a new roll, which also lets EventPross
        // accept events again.
        m_SkillModel = null;
        m_EventAIModel = null;

        ModelMonsterAI model = GetRandomAIState();
        ProcessNextAI(model);
    }

    private bool ProcessNextAI(ModelMonsterAI model)
    {
        // Nothing happens while the monster cannot act or when no entry was rolled; the method
        // still returns true then.
        if (m_aActionControl.CurrStatus != (int)Status.PLAYER_AWAKE_STATUS 
                && m_aActionControl.CurrStatus != (int)Status.PLAYER_FLEE_STATUS 
                    && m_aActionControl.CurrStatus != (int)Status.PLAYER_FLY_STATUS 
                        && m_aActionControl.CurrStatus != (int)Status.PLAYER_DEATH_STATUS 
                            && m_aActionControl.CurrStatus != (int)Status.PLAYER_KNOCKBACK_STATUS 
                                    && m_aActionControl.CurrStatus != (int)Status.PLAYER_SKILL_STATUS 
                                        && model != null) 
        {
            // The target is replaced when it is missing, invalid, dead, or was picked more than
            // m_fAttackTargetTime (3 s) ago.
            if (m_mAttackObject == null || !m_mAttackObject.Valid || m_mAttackObject.CAction.CurrStatus == (int)Status.PLAYER_DEATH_STATUS || (Time.time-m_fAttackTargetBeginTime) > m_fAttackTargetTime)
            {
                SetAttackObject(false);
            }
            m_iCurrState = model.Type;
            m_iCurrMoveId = model.Move;
            // State, move id and attack flag are set before the switch, so a refused attack entry
            // still leaves m_iCurrState set with mIsProcessing false, and a new roll follows next
            // frame.
            m_iAttackState = (int)AttackFlag.ATTACK_FLAG_END_ALL;
            switch (m_iCurrState)
            {
                case (int)MonsterMoveState.MOVE_STATE_WALK:
                    {
                        // Execution_Times equal to AI_DEFINE_TYPE_DEFAULT means unlimited;
                        // otherwise AiEnforceCount counts successful starts until it reaches the
                        // limit, and each counted start is reported with SendRefreshMonsterAi when
                        // mNeedSendMsg is set.
                        if (model.Execution_Times == ModelMonsterAI.AI_DEFINE_TYPE_DEFAULT || model.AiEnforceCount < model.Execution_Times)
                        {
                            if (WalkRound(model) && model.Execution_Times != ModelMonsterAI.AI_DEFINE_TYPE_DEFAULT)
                            {
                                model.AiEnforceCount++;
                                if (mNeedSendMsg)
                                {
                                    CClientSendMessage.SendRefreshMonsterAi(SessionId, model.Id, model.AiEnforceCount);
                                }
                            }
                        }
                    }
                    break;
                case (int)MonsterMoveState.MOVE_STATE_STAND:
                    {
                        if (model.Execution_Times == ModelMonsterAI.AI_DEFINE_TYPE_DEFAULT || model.AiEnforceCount < model.Execution_Times)
                        {
                            if (Stand(model.MinTime, model.MaxTime) && model.Execution_Times != ModelMonsterAI.AI_DEFINE_TYPE_DEFAULT)
                            {
                                model.AiEnforceCount++;
                                if (mNeedSendMsg)
                                {
                                    CClientSendMessage.SendRefreshMonsterAi(SessionId, model.Id, model.AiEnforceCount);
                                }
                            }
                            
                        }
                       
                    }
                    break;
                case (int)MonsterMoveState.MOVE_STATE_NORMAL_ATTACK:
                    {
                        // Attack entries return false while their interval since m_lBeginTime has
                        // not passed; EventPross then does not reset the interval.
                        if (!CheckAttackTime(model))
                        {
                            return false;
                        }
                        if (model.Execution_Times == ModelMonsterAI.AI_DEFINE_TYPE_DEFAULT || model.AiEnforceCount < model.Execution_Times)
                        {
                            // The entry's AttackCount decides how many hits the run makes before
                            // END_ALL.
                            m_iAttackMaxCount = model.AttackCount;
                            if (AttackBegin() && model.Execution_Times != ModelMonsterAI.AI_DEFINE_TYPE_DEFAULT)
                            {
                                model.AiEnforceCount++;
                                if (mNeedSendMsg)
                                {
                                    CClientSendMessage.SendRefreshMonsterAi(SessionId, model.Id, model.AiEnforceCount);
                                }
                            }
                        }

                    }
                    break;
                case (int)MonsterMoveState.MOVE_STATE_KEEP_NORMAL_ATTACK:
                    {
                        if (!CheckAttackTime(model))
                        {
                            return false;
                        }
                        if (model.Execution_Times == ModelMonsterAI.AI_DEFINE_TYPE_DEFAULT || model.AiEnforceCount < model.Execution_Times)
                        {
                            m_iAttackMaxCount = model.AttackCount;
                            if (AttackBegin() && model.Execution_Times != ModelMonsterAI.AI_DEFINE_TYPE_DEFAULT)
                            {
                                model.AiEnforceCount++;
                                if (mNeedSendMsg)
                                {
                                    CClientSendMessage.SendRefreshMonsterAi(SessionId, model.Id, model.AiEnforceCount);
                                }
                            }
                        }
                    }
                    break;
                case (int)MonsterMoveState.MOVE_STATE_KEEP_SKILL_ATTACK:
                    {
                        if (!CheckAttackTime(model))
                        {
                            return false;
                        }
                        if (model.Execution_Times == ModelMonsterAI.AI_DEFINE_TYPE_DEFAULT || model.AiEnforceCount < model.Execution_Times)
                        {
                            // A skill run is one cast; AttackBegin may still fall back to a normal
                            // attack when no skill is off cooldown.
                            m_iAttackMaxCount = 1;
                            if (AttackBegin() && model.Execution_Times != ModelMonsterAI.AI_DEFINE_TYPE_DEFAULT)
                            {
                                model.AiEnforceCount++;
                                if (mNeedSendMsg)
                                {
                                    CClientSendMessage.SendRefreshMonsterAi(SessionId, model.Id, model.AiEnforceCount);
                                }
                            }
                        }
                    }
                    break;
                case (int)MonsterMoveState.MOVE_STATE_FLEE:
                    {
                        if (model.Execution_Times == ModelMonsterAI.AI_DEFINE_TYPE_DEFAULT || model.AiEnforceCount < model.Execution_Times)
                        {
                            if (Flee() && model.Execution_Times != ModelMonsterAI.AI_DEFINE_TYPE_DEFAULT)
                            {
                                model.AiEnforceCount++;
                                if (mNeedSendMsg)
                                {
                                    CClientSendMessage.SendRefreshMonsterAi(SessionId, model.Id, model.AiEnforceCount);
                                }
                            }
                        }

                    }
                    break;
                case (int)MonsterMoveState.MOVE_STATE_KEEP_DIS:
                    {
                        if (model.Execution_Times == ModelMonsterAI.AI_DEFINE_TYPE_DEFAULT || model.AiEnforceCount < model.Execution_Times)
                        {
                            if (KeepDis() && model.Execution_Times != ModelMonsterAI.AI_DEFINE_TYPE_DEFAULT)
                            {
                                model.AiEnforceCount++;
                                if (mNeedSendMsg)
                                {
                                    CClientSendMessage.SendRefreshMonsterAi(SessionId, model.Id, model.AiEnforceCount);
                                }
                            }
                        }
                    }
                    break;
                #region 防御状态城墙上的召唤兽移动

                case (int)MonsterMoveState.MOVE_STATE_INYINSHEN:
                    {
                        // Castle walking only succeeds after SetCastleStopPos has given a stop
                        // position.
                        if (model.Execution_Times == ModelMonsterAI.AI_DEFINE_TYPE_DEFAULT || model.AiEnforceCount < model.Execution_Times)
                        {
                            if (CastleWalk() && model.Execution_Times != ModelMonsterAI.AI_DEFINE_TYPE_DEFAULT)
                            {
                                model.AiEnforceCount++;
                                if (mNeedSendMsg)
                                {
                                    CClientSendMessage.SendRefreshMonsterAi(SessionId, model.Id, model.AiEnforceCount);
                                }
                            }
                        }
                    }
                    break;
                #endregion
                case (int)MonsterMoveState.MOVE_STATE_ASSIOL_SKILL:
                    {
                        if (!CheckAttackTime(model))
                        {
                            return false;
                        }
                        if (model.Execution_Times == ModelMonsterAI.AI_DEFINE_TYPE_DEFAULT || model.AiEnforceCount < model.Execution_Times)
                        {
                            // AssiolSkill casts in place and leaves mIsProcessing false, so the
                            // next entry is rolled on the following frame.
                            if (AssiolSkill())
                            {
                                if (mNeedSendMsg)
                                {
                                    model.AiEnforceCount++;
                                    CClientSendMessage.SendRefreshMonsterAi(SessionId, model.Id, model.AiEnforceCount);

                                }
                            }
                        }
                    }
                    break;
                case (int)MonsterMoveState.MOVE_STATE_ATTACKVIEW_SKILL:
                    {
                        if (!CheckAttackTime(model))
                        {
                            return false;
                        }
                        if (model.Execution_Times == ModelMonsterAI.AI_DEFINE_TYPE_DEFAULT || model.AiEnforceCount < model.Execution_Times)
                        {
                            // Casts only if some enemy stands where the skill would reach;
                            // mIsProcessing also stays false here.
                            if (SkillInAttackView())
                            {
                                if (mNeedSendMsg)
                                {
                                    model.AiEnforceCount++;
                                    CClientSendMessage.SendRefreshMonsterAi(SessionId, model.Id, model.AiEnforceCount);
                                }
                            }
                        }
                    }
                    break;
                default: break;
            }
        }

        return true;
    }

    private bool Stand(float minTime, float maxTime)
    {
        // A stand is refused while dead, knocked back, fleeing or flying, and processing is
        // cleared so a new roll can happen.
        if (m_aActionControl.CurrStatus == (int)Status.PLAYER_DEATH_STATUS || m_aActionControl.CurrStatus == (int)Status.PLAYER_KNOCKBACK_STATUS || m_aActionControl.CurrStatus == (int)Status.PLAYER_FLEE_STATUS || m_aActionControl.CurrStatus == (int)Status.PLAYER_FLY_STATUS  )
        {
            mIsProcessing = false;
            return false;
        }

        m_iCurrState = (int)MonsterMoveState.MOVE_STATE_STAND;
        m_fBeginTime = Time.time;

        // minTime and maxTime are in milliseconds and the result is floored to whole seconds.
        // Example: a roll of 2700 gives 2.7, floored to 2 s; any range below 1000 gives 0.
        m_fStandTime = Mathf.Floor(UnityEngine.Random.Range(minTime, maxTime) / 1000.0f);

        if (m_CMove == null)
        {
            m_CMove = GetComponent<MoveControl>();
        }

        // Stops facing Direction, which is toward the current target when there is one.
        m_CMove.StopMove(Direction);
        mIsProcessing = true;

        return true;
    }

    private Point GetRandomPoint(ModelMonsterAI model)
    {
        // Without a target there is no point, so WalkRound's Walk call returns false.
        if (m_mAttackObject == null)
        {
            return null;
        }

        Vector3 sp = m_mAttackObject.GObject.transform.position;
        // The default side is the monster's own side of the target: target to the right gives -1,
        // a point left of the target.
        float side = (sp.x > transform.position.x) ? -1.0f : 1.0f;
        float dis = model.RoundXOffset + model.RoundXDistance;
        // Near a range edge the side flips so the point does not land outside. Example: target x
        // 900, dis 300, right edge minus shifting 1000: 1200 is past it, so the point goes left.
        if (sp.x + dis  > m_aActionControl.m_Range.right - Singleton<CPlayerConfig>.Instance.OrderCheckRangeShifting)
        {
            side = -1.0f;
        }
        else if (sp.x - dis < m_aActionControl.m_Range.left + Singleton<CPlayerConfig>.Instance.OrderCheckRangeShifting)
        {
            side = 1.0f;
        }

        // Example: RoundXOffset 100 and RoundXDistance 200 give an x offset of 100 to 300 from the
        // target on the chosen side; y varies by up to half of RoundYDistance either way.
        float x = (model.RoundXOffset + UnityEngine.Random.Range(0f, 1f) * model.RoundXDistance) * side;
        float y = UnityEngine.Random.Range(-1f, 1f) * model.RoundYDistance * 0.5f;

        Point p = new Point();
        p.x = m_mAttackObject.GObject.transform.position.x + x;
        p.y = m_mAttackObject.GObject.transform.position.y + y;

        // The point is then clamped into the current order's area by the action control.
        m_aActionControl.ClampPosInCurOrder(ref p.x , ref p.y);

        return p;
    }




    private void StartWalk()
    {
        Vector3 cameraPos = m_Camera2D.transform.position;
        // Walks in from the monster's side of the camera: to the right it aims 200 to 300 units
        // right of the camera centre, to the left 200 to 300 units left.
        if (transform.position.x >= cameraPos.x)
        {
            cameraPos.x = UnityEngine.Random.Range(m_Camera2D.transform.position.x + 200.0f, m_Camera2D.transform.position.x + 300.0f);
        }
        else
        {
            cameraPos.x = UnityEngine.Random.Range(m_Camera2D.transform.position.x - 300.0f, m_Camera2D.transform.position.x - 200.0f);
        }

        // Height is random within the action control's movement range.
        cameraPos.y = UnityEngine.Random.Range(m_aActionControl.m_Range.bottom, m_aActionControl.m_Range.top);

        if (m_pStopPoint == null)
        {
            m_pStopPoint = new Point();
        }

        m_pStopPoint.x = cameraPos.x;
        m_pStopPoint.y = cameraPos.y;

        Walk();

        // Marks the start walk as done so ProcessStartState does not repeat it.
        StartState = (int)SpriteStartState.SPRITE_START_STATE_ALREADY;
    }

    private bool WalkRound(ModelMonsterAI model)
    {

        if (m_aActionControl.CurrStatus == (int)Status.PLAYER_DEATH_STATUS || m_aActionControl.CurrStatus == (int)Status.PLAYER_KNOCKBACK_STATUS || m_aActionControl.CurrStatus == (int)Status.PLAYER_FLEE_STATUS || m_aActionControl.CurrStatus == (int)Status.PLAYER_FLY_STATUS  )
        {
            mIsProcessing = false;
            return false;
        }

        // GetRandomPoint returns null without a target, and Walk then fails.
        m_pStopPoint = GetRandomPoint(model);
        return Walk();
    }

    private bool CastleWalk()
    {
        if (m_aActionControl.CurrStatus == (int)Status.PLAYER_DEATH_STATUS ||
            m_aActionControl.CurrStatus == (int)Status.PLAYER_KNOCKBACK_STATUS ||
            m_aActionControl.CurrStatus == (int)Status.PLAYER_FLEE_STATUS ||
            m_aActionControl.CurrStatus == (int)Status.PLAYER_FLY_STATUS) 
        {
            mIsProcessing = false;
            return false;
        }

        if (mCastleStopPos != null)
        {
            // The stop x follows Client.PveCastle.PveCastleStopX, which can change after
            // SetCastleStopPos; the stored y is kept.
            if (mCastleStopPos.x != Client.PveCastle.PveCastleStopX)
            {
                mCastleStopPos.x = Client.PveCastle.PveCastleStopX;

            }

            if (m_CMove == null)
            {
                m_CMove = GetComponent<MoveControl>();
            }

            // Pending actions are stopped before the new move; the pass position is handed to
            // MoveControl before BeginMove.
            m_CMove.StopAllOnlySendMsg();
            m_CMove.SetPassMonsterPos(mCastleStopPos.x, mCastleStopPos.y);
            m_CMove.BeginMove(m_iCurrMoveId, mCastleStopPos, Vector3.zero, null, true);
            mIsProcessing = true;

            return true;
        }

        return false;
    }


    private bool KeepDis()
    {

        if (m_aActionControl.CurrStatus == (int)Status.PLAYER_DEATH_STATUS || m_aActionControl.CurrStatus == (int)Status.PLAYER_KNOCKBACK_STATUS || m_aActionControl.CurrStatus == (int)Status.PLAYER_FLEE_STATUS || m_aActionControl.CurrStatus == (int)Status.PLAYER_FLY_STATUS  )
        {
            mIsProcessing = false;
            return false;
        }

        // GetKeepPoint returns null without a target or without a far attack model, and Walk then
        // fails.
        m_pStopPoint = GetKeepPoint();
        return Walk();
    }

    private bool Walk()
    {        
        if (m_pStopPoint != null)
        {
            if (m_CMove == null)
            {
                m_CMove = GetComponent<MoveControl>();
            }

            // Current actions are stopped before the new move so the walk replaces them.
            m_CMove.StopAllOnlySendMsg();
            m_CMove.BeginMove(m_iCurrMoveId, m_pStopPoint, Vector3.zero, null, false);
            mIsProcessing = true;
            return true;
        }
        return false;
    }


    private bool AttackBegin()
    {
        // Picks a target first if none is set; CheckAttackBegin fails when none could be found.
        if (m_mAttackObject == null)
        {
            SetAttackObject(false);
        }

        if (CheckAttackBegin())
        {
            Point p = null;
            switch (m_iCurrState)
            {
                case (int)MonsterMoveState.MOVE_STATE_NORMAL_ATTACK:
                    {
                        // Hits at once when the target is in reach; otherwise it walks to a point
                        // from GetAttackPoint.
                        if (!AttackCom())
                        {
                            m_iAttackState = (int)AttackFlag.ATTACK_FLAG_MOVE;
                            p = GetAttackPoint();
                        }
                    }
                    break;
                case (int)MonsterMoveState.MOVE_STATE_KEEP_NORMAL_ATTACK:
                    {
                        // This only hits from behind: the target faces right and the monster is at
                        // or left of it, or it faces left and the monster is at or right of it.
                        // The target is non-null here because CheckAttackBegin required it.
                        if (((m_mAttackObject.CAction.CurrDir().x > 0 && transform.position.x <= m_mAttackObject.CAction.transform.position.x) ||
                            (m_mAttackObject.CAction.CurrDir().x < 0 && transform.position.x >= m_mAttackObject.CAction.transform.position.x)))
                        {
                            if (!AttackCom())
                            {
                                m_iAttackState = (int)AttackFlag.ATTACK_FLAG_MOVE;
                            }
                        }
                        else
                        {
                            m_iAttackState = (int)AttackFlag.ATTACK_FLAG_MOVE;
                        }

                        if (m_iAttackState == (int)AttackFlag.ATTACK_FLAG_MOVE)
                        {
                            p = GetBackAttackPoint();
                        }
                    }
                    break;
                case (int)MonsterMoveState.MOVE_STATE_KEEP_SKILL_ATTACK:
                    {
                        // Uses a skill that is off cooldown; if none is ready the run becomes a
                        // one-hit normal attack.
                        m_SkillModel = GetValidSkill();
                        if (m_SkillModel != null)
                        {
                            if (!AttackSkill())
                            {
                                m_iAttackState = (int)AttackFlag.ATTACK_FLAG_MOVE;
                                p = GetSkillPoint();
                            }
                        }
                        else
                        {
                            m_iCurrState = (int)MonsterMoveState.MOVE_STATE_NORMAL_ATTACK;
                            m_iAttackMaxCount = 1;
                            if (!AttackCom())
                            {
                                m_iAttackState = (int)AttackFlag.ATTACK_FLAG_MOVE;
                                p = GetAttackPoint();
                            }
                        }
                    }
                    break;
                default:
                    break;
            }

            if (m_iAttackState == (int)AttackFlag.ATTACK_FLAG_MOVE)
            {
                // A move with no reachable point ends the run instead of leaving it in MOVE.
                if (p != null)
                {
                    m_CMove.BeginMove(m_iCurrMoveId, p, Vector3.zero, null, false);
                    mIsProcessing = true;
                }
                else
                {
                    m_iAttackState = (int)AttackFlag.ATTACK_FLAG_END_ALL;
                }
            }

            if (m_iAttackState == (int)AttackFlag.ATTACK_FLAG_END_ALL)
            {
                m_iAttackCount = 0;
                mIsProcessing = false;
            }

            // True only means the attack checks passed; the run may already be over with
            // mIsProcessing false.
            return true;
        }
        else
        {
            // Target or status check failed: the run is dropped and a new entry can be rolled.
            m_iAttackCount = 0;
            mIsProcessing = false;
        }

        return false;
    }

    private Point GetAttackPoint()
    {
        if (m_mAttackObject == null)
        {
            return null;
        }

        // -99999 marks a missing far attack model; if any field still holds it, no point is
        // returned.
        float xMin = -99999.0f;
        float width = -99999.0f;
        float height = -99999.0f;
        ModelAttack model = m_CComAttack.GetAttackFarModel();
        if (model != null)
        {
            xMin = model.X_Dis;
            width = model.Attack_Width;
            height = model.Attack_Height;
        }

        if (xMin != -99999.0f && width != -99999.0f && height != -99999.0f)
        {
            Point p = new Point();
            // Distance from the target is random between X_Dis and X_Dis + Attack_Width; y stays
            // within half of Attack_Height of the target, on the monster's side vertically.
            float x = UnityEngine.Random.Range(xMin, xMin + width);
            p.x = m_mAttackObject.GObject.transform.position.x;
            if (m_mAttackObject.GObject.transform.position.y > transform.position.y)
            {
                p.y = UnityEngine.Random.Range(m_mAttackObject.GObject.transform.position.y - height / 2.0f, m_mAttackObject.GObject.transform.position.y);
            }
            else
            {
                p.y = UnityEngine.Random.Range(m_mAttackObject.GObject.transform.position.y, m_mAttackObject.GObject.transform.position.y + height / 2.0f);
            }

            if (m_mAttackObject.GObject.transform.position.x >= transform.position.x)
            {
                // If the spot in front of the target would fall left of the range, the point is
                // mirrored past the target. Example: target 60, monster 40, distance 80: 60 - 80 =
                // -20 is out, so x = 60 + 80 + (60 - 40) * 2 = 180.
                if (p.x - x >= m_aActionControl.m_Range.left)
                {
                    p.x -= x;
                }
                else
                {
                    p.x += x + (m_mAttackObject.GObject.transform.position.x - transform.position.x) * 2.0f;
                }
            }
            else
            {
                if (p.x + x <= m_aActionControl.m_Range.right)
                {
                    p.x += x;
                }
                else
                {
                    p.x -= x + (m_mAttackObject.GObject.transform.position.x - transform.position.x) * 2.0f;
                }
            }
            return p;
        }

        return null;
    }

    private Point GetKeepPoint()
    {
        if (m_mAttackObject == null)
        {
            return null;
        }

        float xMin = -99999.0f;
        float width = -99999.0f;
        float height = -99999.0f;
        ModelAttack model = m_CComAttack.GetAttackFarModel();
        if (model != null)
        {
            xMin = model.X_Dis;
            width = model.Attack_Width;
            height = model.Attack_Height;
        }

        if (xMin != -99999.0f && width != -99999.0f && height != -99999.0f)
        {
            Point p = new Point();
            // Keeps a fixed distance of X_Dis + Attack_Width - 50. Example: X_Dis 100 and width
            // 200 keep 250 units from the target on the monster's side; range edges are not
            // checked here.
            float x = xMin + width - 50;
            p.x = m_mAttackObject.GObject.transform.position.x;
            if (m_mAttackObject.GObject.transform.position.y > transform.position.y)
            {
                p.y = UnityEngine.Random.Range(m_mAttackObject.GObject.transform.position.y - height / 2.0f, m_mAttackObject.GObject.transform.position.y);
            }
            else
            {
                p.y = UnityEngine.Random.Range(m_mAttackObject.GObject.transform.position.y, m_mAttackObject.GObject.transform.position.y + height / 2.0f);
            }

            if (m_mAttackObject.GObject.transform.position.x >= transform.position.x)
            {
                p.x -= x;
            }
            else
            {
                p.x += x;
            }
            return p;
        }

        return null;
    }

    private Point GetSkillPoint()
    {
        if (m_mAttackObject == null)
        {
            return null;
        }

        float xMin = -99999.0f;
        float width = -99999.0f;
        float height = -99999.0f;
        // Same placement as GetAttackPoint, but the reach comes from the chosen skill
        // m_SkillModel.
        if (m_CSkill != null && m_SkillModel != null)
        {
            xMin = m_SkillModel.X_Dis;
            width = m_SkillModel.Attack_Width;
            height = m_SkillModel.Attack_Height;
        }

        if (xMin != -99999.0f && width != -99999.0f && height != -99999.0f)
        {
            Point p = new Point();
            float x = UnityEngine.Random.Range(xMin, xMin + width);
            p.x = m_mAttackObject.GObject.transform.position.x;
            if (m_mAttackObject.GObject.transform.position.y > transform.position.y)
            {
                p.y = UnityEngine.Random.Range(m_mAttackObject.GObject.transform.position.y - height / 2.0f, m_mAttackObject.GObject.transform.position.y);
            }
            else
            {
                p.y = UnityEngine.Random.Range(m_mAttackObject.GObject.transform.position.y, m_mAttackObject.GObject.transform.position.y + height / 2.0f);
            }

            if (m_mAttackObject.GObject.transform.position.x >= transform.position.x)
            {
                if (p.x - x >= m_aActionControl.m_Range.left)
                {
                    p.x -= x;
                }
                else
                {
                    p.x += x + (m_mAttackObject.GObject.transform.position.x - transform.position.x) * 2.0f;
                }
            }
            else
            {
                if (p.x + x <= m_aActionControl.m_Range.right)
                {
                    p.x += x;
                }
                else
                {
                    p.x -= x + (m_mAttackObject.GObject.transform.position.x - transform.position.x) * 2.0f;
                }
            }
            return p;
        }

        return null;
    }

    private Point GetBackAttackPoint()
    {
        if (m_mAttackObject == null)
        {
            return null;
        }

        float xMin = -99999.0f;
        float width = -99999.0f;
        float height = -99999.0f;
        ModelAttack model = m_CComAttack.GetAttackFarModel();
        if (model != null)
        {
            xMin = model.X_Dis;
            width = model.Attack_Width;
            height = model.Attack_Height;
        }

        if (xMin != -99999.0f && width != -99999.0f && height != -99999.0f)
        {
            Point p = new Point();
            // Point for a back attack, using the far attack model's reach like GetAttackPoint.
            float x = UnityEngine.Random.Range(xMin, xMin + width);
            p.x = m_mAttackObject.GObject.transform.position.x;
            if (m_mAttackObject.GObject.transform.position.y > transform.position.y)
            {
                p.y = UnityEngine.Random.Range(m_mAttackObject.GObject.transform.position.y - height / 2.0f, m_mAttackObject.GObject.transform.position.y);
            }
            else
            {
                p.y = UnityEngine.Random.Range(m_mAttackObject.GObject.transform.position.y, m_mAttackObject.GObject.transform.position.y + height / 2.0f);
            }

            // When the target plus its full reach is not inside the camera width, the monster
            // approaches from its own side; otherwise it goes behind the target's facing (facing
            // right, or x of 0, puts the point to the left).
            if (!JudgeInCameraX(m_mAttackObject.GObject.transform.position, xMin + width))
            {
                if (m_mAttackObject.GObject.transform.position.x >= transform.position.x)
                {
                    p.x -= x;
                }
                else
                {
                    p.x += x;
                }
            }
            else
            {
                if (m_mAttackObject.CAction.CurrDir().x >= 0)
                {
                    p.x -= x;
                }
                else
                {
                    p.x += x;
                }
            }
            return p;
        }

        return null;
    }



    /// <summary>
    /// 判断攻击目标是否有效
    /// </summary>
    /// <returns></returns>
    public bool JudgeIsCanAttack()
    {
        // A target counts only when it is set, valid, visible, displayed and not dead.
        if (m_mAttackObject != null && m_mAttackObject.Valid && m_mAttackObject.Visible && m_mAttackObject.Display && !m_mAttackObject.IsDead)
        {
            return true;
        }

        return false;
    }

    private Point GetRandomPoint(Vector3 minPoint, Vector3 maxPoint)
    {
        Point p = new Point();
        // Both axes are drawn independently; Unity's float Range accepts min above max, which
        // GetFleePoint relies on.
        p.x = UnityEngine.Random.Range(minPoint.x, maxPoint.x);
        p.y = UnityEngine.Random.Range(minPoint.y, maxPoint.y);
        return p;
    }

    public Point GetFleePoint()
    {
        float gapX = 100.0f;
        float gapY = 100.0f;
        Vector3 minPoint = Vector3.zero;
        Vector3 maxPoint = Vector3.zero;
        // Flees to the opposite horizontal half of the screen. Example: camera x 0, screen width
        // 1000, monster at -200: x between 100 and 400. From the right half the bounds come
        // reversed, which Random.Range still handles.
        if (transform.position.x < m_Camera2D.transform.position.x)
        {
            minPoint.x = m_Camera2D.transform.position.x + gapX;
            maxPoint.x = m_Camera2D.transform.position.x + m_Camera2D.screenWidth / 2.0f - gapY;
        }
        else
        {
            minPoint.x = m_Camera2D.transform.position.x - gapX;
            maxPoint.x = m_Camera2D.transform.position.x - m_Camera2D.screenWidth / 2.0f + gapY;
        }
		
        // Vertically it flees into the opposite half of the screen as well; the result is never
        // null.
        if (transform.position.y <  m_Camera2D.transform.position.y)
        {
            minPoint.y = m_Camera2D.transform.position.y;
            maxPoint.y = m_Camera2D.transform.position.y + m_Camera2D.screenHeight / 2.0f;
        }
        else
        {
            minPoint.y = m_Camera2D.transform.position.y - m_Camera2D.screenHeight / 2.0f;
            maxPoint.y = m_Camera2D.transform.position.y;
        }

        return GetRandomPoint(minPoint, maxPoint); 
    }

    private bool Flee()
    {

        // Fleeing is refused while dead, knocked back, already fleeing or flying.
        if (m_aActionControl.CurrStatus == (int)Status.PLAYER_DEATH_STATUS || m_aActionControl.CurrStatus == (int)Status.PLAYER_KNOCKBACK_STATUS || m_aActionControl.CurrStatus == (int)Status.PLAYER_FLEE_STATUS || m_aActionControl.CurrStatus == (int)Status.PLAYER_FLY_STATUS  )
        {
            mIsProcessing = false;
            return false;
        }   

        m_pStopPoint = GetFleePoint();
        if (m_pStopPoint != null)
        {
            if (m_CMove == null)
            {
                m_CMove = GetComponent<MoveControl>();
            }

            m_CMove.BeginMove(m_iCurrMoveId, m_pStopPoint, Vector3.zero, null, false);
            // The state is set to FLEE here so Update's FLEE case waits for the movement to stop.
            m_iCurrState = (int)MonsterMoveState.MOVE_STATE_FLEE;
            mIsProcessing = true;
            return true;
        }
        return false;
    }

    private bool JudgeInCameraX(Vector3 position, float dis)
    {
        if (m_Camera2D != null)
        {
            Vector3 cameraPosition = m_Camera2D.transform.position;
            // True when both x - dis and x + dis are on screen. Example: camera x 0, width 1000,
            // position 300, dis 150: 150 to 450 lies within -500 to 500. Without a camera it is
            // false.
            if (position.x - dis >= cameraPosition.x - m_Camera2D.screenWidth / 2.0f && position.x + dis <= cameraPosition.x + m_Camera2D.screenWidth / 2.0f)
            {
                return true;
            }
        }

        return false;
    }

    // 执行普通攻击
    private bool AttackCom()
    {
        // A hit starts only when ComAttackControl returns an attack model for the target's
        // position and CommonAttackBegin accepts it. Example with m_iAttackMaxCount 3: hits 1 and
        // 2 set ATT_BEGIN for another hit, hit 3 sets END_ALL and restarts the interval clock.
        if (m_CComAttack != null && m_mAttackObject != null)
        {
            ModelAttack model = m_CComAttack.GetValidModel(m_mAttackObject.GObject.transform.position);
            if (model != null)
            {
                if (m_CComAttack == null)
                {
                    m_CComAttack = GetComponent<ComAttackControl>();
                }

                if (m_CComAttack.CommonAttackBegin(model, m_mAttackObject.GObject.transform.position))
                {
                    m_iAttackCount++;

                    if (m_iAttackCount >= m_iAttackMaxCount)
                    {
                        m_lBeginTime = Time.time;
                        m_iAttackState = (int)AttackFlag.ATTACK_FLAG_END_ALL;
                    }
                    else
                    {
                        m_iAttackState = (int)AttackFlag.ATTACK_FLAG_ATT_BEGIN;
                    }
                    return true;
                }
            }
        }

        return false;
    }

    // “有效技能”获得
    private ModelSkill GetValidSkill()
    {
        // SkillControl is looked up again if it was missing; the skill comes from its cooldown
        // check.
        if (m_CSkill == null)
        {
            m_CSkill = GetComponent<SkillControl>();
        }
        if (m_CSkill != null)
        {
            return m_CSkill.GetValidCDSkill();
        }

        return null;
    }

    // 执行技能攻击
    private bool AttackSkill()
    {
        // Casts m_SkillModel at the target only if JudgeSkillPosAttach places the target in reach;
        // a length above 0 from BeginSkillForAI counts as a successful cast.
        if (m_CSkill == null)
        {
            m_CSkill = GetComponent<SkillControl>();
        }

        if (m_CSkill != null)
        {
            if (m_mAttackObject == null)
            {
                SetAttackObject(false);
            }
            if (m_mAttackObject != null && m_SkillModel != null && m_CSkill.JudgeSkillPosAttach(m_SkillModel, m_mAttackObject.GObject.transform.position))
            {
                float len = m_CSkill.BeginSkillForAI(m_SkillModel, m_mAttackObject.GObject.transform.position, false);
                if (len > 0)
                {
                    // Skill talk uses its own 10 s timer, so a fast caster speaks at most once per
                    // 10 s.
                    if (m_bStartSpeek && m_sSceneControl != null && Time.time > m_SkillSpeekTime)
                    {
                        RandomSpeek(ModelSpeek.TYPE_TALK_SKILL);
                    }

                    // Counting works as in AttackCom; a finished cast also raises a notice for
                    // skills with Warn text.
                    m_iAttackCount++;
                    if (m_iAttackCount >= m_iAttackMaxCount)
                    {
                        m_lBeginTime = Time.time;
                        m_iAttackState = (int)AttackFlag.ATTACK_FLAG_END_ALL;
                    }
                    else
                    {
                        m_iAttackState = (int)AttackFlag.ATTACK_FLAG_ATT_BEGIN;
                    }

                    NotifySkillAttack(m_SkillModel);
                    return true;
                }
            }
        }

        return false;
    }

    // 返回是否可以处理事件
    public bool CanProssEvent()
    {
        // Same gates as the start of EventPross: the m_fSkillTime gap has passed, and this
        // monster's order is the current attack order.
        return (Time.time - m_fBeginSkillTime > m_fSkillTime && m_CUnderAttack != null && m_CUnderAttack.CurrOrderId == m_sSceneControl.CurrAttackOrder);
    }

    // 处理传进来的事件事件
    // 开放的接口
    public void EventPross(int eventId)
    {
        // Events are accepted only with a positive id, in the current attack order, and at least
        // m_fSkillTime (0.8 s) after the last accepted one.
        if (m_CUnderAttack != null && m_CUnderAttack.CurrOrderId == m_sSceneControl.CurrAttackOrder && eventId > 0)
        {
            if (Time.time - m_fBeginSkillTime > m_fSkillTime)
            {
                // An event is ignored while a skill or another event entry is in progress or while
                // a behaviour runs; m_fBeginSkillTime below still advances.
                if (m_SkillModel == null && m_EventAIModel == null)
                {
                    m_EventAIModel = GetAIModelByEvent(eventId);
                    if (m_EventAIModel != null && !mIsProcessing)
                    {
                        if (ProcessNextAI(m_EventAIModel))
                        {
                            // The attack interval restarts only when the entry was not refused by
                            // its own interval check.
                            m_lBeginTime = Time.time;
                        }

                        // An event use is consumed only if the entry's behaviour really started;
                        // otherwise the entry is dropped so the next event can be tried.
                        if (m_iCurrState == m_EventAIModel.Type && mIsProcessing && m_EventAIModel.ProcessedEventCount != ModelMonsterAI.AI_DEFINE_TYPE_DEFAULT)
                        {
                            m_EventAIModel.ProcessedEventCount--;
                        }
                        else
                        {
                            m_EventAIModel = null;
                        }
                    }
                }
                m_fBeginSkillTime = Time.time;
            }
        }
    }

    private int IntDir
    {
        get
        {
            // Facing as a sign: -1 when Direction points left, else 1.
            int intDir = 1;
            if (Direction.x < 0)
            {
                intDir = -1;
            }

            return intDir;
        }
    }

    public bool IsMainClientAi
    {
        get
        {
            return mIsMainClientAi;
        }
        set
        {
            mIsMainClientAi = value;
        }
    }

    // 判断本模型是否有属于事件攻击状态
    public bool JudgeHaveEvent()
    {
        // True if any loaded entry reacts to an event id above 0.
        if (mModelAIList != null)
        {
            foreach (ModelMonsterAI model in mModelAIList)
            {
                if (model != null && (model.Event > 0))
                {
                    return true;
                }
            }
        }

        return false;
    }

    private ModelMonsterAI GetAIModelByEvent(int eventId)
    {
        // Only the first entry with this event id and remaining uses, or unlimited uses, is tried.
        // The roll is 1 to 9999, so Event_Probability 2500 wins about a quarter of the time; a
        // miss falls back to a normal weighted roll.
        if (eventId > 0 && mModelAIList != null)
        {
            foreach (ModelMonsterAI model in mModelAIList)
            {
                if (model != null && model.Event == eventId)
                {
                    if (model.ProcessedEventCount > 0 || model.ProcessedEventCount == ModelMonsterAI.AI_DEFINE_TYPE_DEFAULT)
                    {
                        int r = UnityEngine.Random.Range(1, 10000);
                        if (r <= model.Event_Probability)
                        {
                            return model;
                        }
                        return GetRandomAIState();
                    }
                }
            }
        }
        return null;
    }

    public Vector3 Direction
    {
        get
        {
            // Faces the target when there is one, otherwise keeps the current facing.
            if (m_mAttackObject != null)
            {
                if (m_mAttackObject.GObject.transform.position.x >= transform.position.x)
                {
                    return m_aActionControl.RightDir;
                }
                else
                {
                    return m_aActionControl.LeftDir;
                }
            }
            else
            {
                return m_aActionControl.CurrDir();
            }
        }
    }

    public void InitEvent()
    {
        // Restores every entry's remaining event uses to its Event_Count.
        if (mModelAIList != null)
        {
            foreach (ModelMonsterAI model in mModelAIList)
            {
                if (model != null)
                {
                    model.ProcessedEventCount = model.Event_Count;
                }
            }
        }
    }

    public static void AnalyseAIstr(string ais, List<int> aiIds, List<int> pros)
    {
        // Expected input is id,probability pairs separated by semicolons. Example: "101,30;102,70"
        // adds 101 and 102 to aiIds and 30 and 70 to pros. Entries without exactly two parts are
        // skipped, int.Parse throws on non-numbers, and the lists are appended to, not cleared.
        if (string.IsNullOrEmpty(ais))
        {
            return;
        }

        string[] entries = ais.Split(';');
        if (entries != null && entries.Length > 0)
        {
            for (int i = 0; i < entries.Length; i++)
            {
                string[] parts = entries[i].Split(',');
                if (parts != null && parts.Length == 2)
                {
                    aiIds.Add(int.Parse(parts[0]));
                    pros.Add(int.Parse(parts[1]));
                }
            }
        }
    }

    #region LoadData

    public void LoadAIConfig(string ais)
    {
        // The weight total is reset first, since ProbabilityListSort only adds to it.
        m_iFenMu = 0;
        if (string.IsNullOrEmpty(ais))
        {
            return;
        }

        List<int> ids = new List<int>();
        List<int> probabilitys = new List<int>(); 

        // ids and probabilitys are filled in pairs, so index i matches in both.
        AnalyseAIstr(ais, ids, probabilitys);
        if (ids != null && ids.Count <= 0)
        {
            return;
        }
        if (CDataMgr.MonsterAIs == null)
        {
            return;

        }
        if (mModelAIList != null)
        {
            mModelAIList.Clear();
        }
        if (mModelAIList == null)
        {
            mModelAIList = new List<ModelMonsterAI>();
        }

        if (m_CMove == null)
        {
            m_CMove = GetComponent<MoveControl>();
        }

        for (int i = 0; i < ids.Count; i++)
        {
            // Ids with no row in the MonsterAIs sheet are skipped.
            WDBSheetLine data = CDataMgr.MonsterAIs.GetData(ids[i]);
            if (data == null)
            {
                continue;
            }

            ModelMonsterAI model = new ModelMonsterAI();
            model.LoadConfig(CDataMgr.MonsterAIs, data);
            model.Probability = probabilitys[i];
            // Entries tied to an event get their limited uses here; InitEvent restores them later.
            if (model.Event > 0)
            {
                model.ProcessedEventCount = model.Event_Count;
            }
            mModelAIList.Add(model);
            // Each entry's event id and move id are registered with the event component and
            // MoveControl.
            AddEvent(model.Event);

            if (m_CMove != null)
            {
                m_CMove.AddModel(model.Move);
            }
        }
        ProbabilityListSort();
    }
    //怪物的对话
    public void LoadSpeeks(string speeks)
    {
        // With monster speech off, the list is left as it was.
        if (Client.PerformanceManager.OpenMonsterSpeek)
        {
            if (m_lSpeeks != null)
            {
                m_lSpeeks.Clear();
            }

            if (speeks != null && speeks != string.Empty)
            {
                // StrInts turns the id string into ints; an empty result leaves the cleared list
                // empty.
                int[] ids = StrInts(speeks);
                if (ids == null || ids.Length <= 0)
                {
                    return;
                }
                if (CDataMgr.MonsterSpeeks == null)
                {
                    return;
                }
                if (m_lSpeeks == null)
                {
                    m_lSpeeks = new List<ModelSpeek>();
                }

                foreach (int id in ids)
                {
                    WDBSheetLine data = CDataMgr.MonsterSpeeks.GetData(id);
                    if (data == null)
                    {
                        continue;
                    }

                    ModelSpeek model = new ModelSpeek();
                    model.LoadConfig(CDataMgr.MonsterSpeeks, data);

                    // Skill-type lines are kept out of the idle list; LoadSkillSpeeks loads them.
                    if (model.Type != ModelSpeek.TYPE_TALK_SKILL)
                    {
                        m_lSpeeks.Add(model);
                    }
                }

                // Sorts the lines and stores their weight total, raised to at least MAX_FENMU.
                m_iSpeekFenMu = ProbabilitySpeekListSort(m_lSpeeks);
            }
        }
    }

    public void AddEvent(int id)
    {
        // Ids below 1 mean no event and are not registered.
        if (id < 1)
        {
            return;
        }

        //如果对象为空，就创建一个
        if (m_CEvent == null)
        {
            m_CEvent = gameObject.GetComponent<AIEventControl>();
            if (m_CEvent == null)
            {
                m_CEvent = gameObject.AddComponent<AIEventControl>();
            }
        }

        if (m_CEvent != null)
        {
            m_CEvent.AddEvent(id);
        }
    }

    //技能怪物的释放技能对话
    public void LoadSkillSpeeks(string speeks)
    {
        // Like LoadSpeeks, but keeps only TYPE_TALK_SKILL lines and does not sort them.
        if (Client.PerformanceManager.OpenMonsterSpeek)
        {

            if (m_lSkillSpeeks != null)
            {
                m_lSkillSpeeks.Clear();
            }

            if (speeks != null && speeks != string.Empty)
            {
                int[] ids = StrInts(speeks);
                if (ids == null || ids.Length <= 0)
                {
                    return;
                }
                if (CDataMgr.MonsterSpeeks == null)
                {
                    return;
                }
                if (m_lSkillSpeeks == null)
                {
                    m_lSkillSpeeks = new List<ModelSpeek>();
                }

                foreach (int id in ids)
                {
                    WDBSheetLine data = CDataMgr.MonsterSpeeks.GetData(id);
                    if (data == null)
                    {
                        continue;
                    }

                    ModelSpeek model = new ModelSpeek();
                    model.LoadConfig(CDataMgr.MonsterSpeeks, data);
                    if (model.Type == ModelSpeek.TYPE_TALK_SKILL)
                    {
                        m_lSkillSpeeks.Add(model);
                    }
                }
            }
        }
    }
    #endregion LoadData

    public void DestoryAll()
    {
        // Hides any castle message still shown before releasing the AI data.
        if (bShowSkillMsg)
        {
            DisPlaySkillMsg(string.Empty, false);
        }
        if (mModelAIList != null)
        {
            for (int i = 0; i < mModelAIList.Count; i++ )
            {
                // Entries are set to null before the list is cleared and dropped.
                mModelAIList[i] = null;
            }
            mModelAIList.Clear();
            mModelAIList = null;
        }
        if (mCastleStopPos != null)
        {
            mCastleStopPos = null;
        }
        m_pStopPoint = null;
    }

    public long GetAttackObjectSession()
    {
        // 0 when there is no target.
        long sessionId = 0;
        if (m_mAttackObject != null)
        {
            sessionId = m_mAttackObject.SessionId;
        }

        return sessionId;
    }

    public void SetCastleStopPos(float sx, float sy)
    {
        // Sets both the walk destination and the castle stop position to the given point, then
        // forces the monster into STAND with idle status so the AI rolls its next entry from a
        // standing start.
        if (m_pStopPoint == null)
        {
            m_pStopPoint = new Point();
        }

        m_pStopPoint.x = sx;
        m_pStopPoint.y = sy;

        if (mCastleStopPos == null)
        {
            mCastleStopPos = new Point();
        }

        mCastleStopPos.x = sx;
        mCastleStopPos.y = sy;

        m_iCurrState = (int)MonsterMoveState.MOVE_STATE_STAND;
        m_aActionControl.m_iCurrStatus = (int)Status.PLAYER_IDLE_STATUS;
    }

    private bool AssiolSkill()
    {
        // Processing is cleared first, so whether or not the cast happens, the next entry is
        // rolled next frame.
        mIsProcessing = false;

        if (m_CSkill == null)
        {
            m_CSkill = GetComponent<SkillControl>();
        }

        if (CheckAssiolAttack() && m_CSkill != null)
        {
            ModelSkill model = GetValidSkill();
            if (model != null)
            {
                // Cast toward the current facing as 1 or -1, with no target position.
                float len = m_CSkill.BeginSkillForAI(model, (m_aActionControl.CurrDir().x > 0) ? 1 : -1, false);
                if (len > 0)
                {
                    if (mNeedSendMsg)
                    {
                        CClientSendMessage.SendSkillAttackMsg(SessionId, model.Id);
                    }

                    NotifySkillAttack(model);

                    // A successful cast restarts the attack interval.
                    m_lBeginTime = Time.time;
                    return true;
                }
            }
        }

        return false;
    }

    // 释放技能，并且需要锁定范围内有英雄，才释放
    private bool SkillInAttackView()
    {
        // Processing is cleared first, as in AssiolSkill.
        mIsProcessing = false;

        if (m_CSkill == null)
        {
            m_CSkill = GetComponent<SkillControl>();
        }

        if (CheckAssiolAttack() && m_CSkill != null)
        {
            ModelSkill model = GetValidSkill();
            if (model != null)
            {
                Dictionary<long, ModelGameObject>.Enumerator enumerator = SceneControl.mSelf.ModelGoDicEnumerator;
                while (enumerator.MoveNext())
                {
                    ModelGameObject m = enumerator.Current.Value;
                    if ((SceneControl.IsHostility(m.GroupType, GroupType)))
                    {
                        // Casts once the first hostile model within the skill's reach is found;
                        // models after it are not checked.
                        if (m_CSkill.JudgeSkillPosAttach(model, m.GObject.transform.position))
                        {
                            float len = m_CSkill.BeginSkillForAI(model, (m_aActionControl.CurrDir().x > 0) ? 1 : -1, false);
                            if (len > 0)
                            {
                                // The notice and the server message go out only for skills with
                                // Warn text; the interval restarts either way.
                                if(!string.IsNullOrEmpty(model.Warn))
                                {
                                    NotifySkillAttack(model);
                                    if (mNeedSendMsg)
                                    {
                                        CClientSendMessage.SendSkillAttackMsg(SessionId, model.Id);
                                    }
                                }

                                m_lBeginTime = Time.time;
                                return true;
                            }
                        }
                    }
                }
            }
        }

        return false;
    }

    public void DisPlaySkillMsg(string text, bool bActive)
    {
        // Records when the message was shown so Update can hide it after mShowSkillMsgTime.
        bShowSkillMsg       = bActive;
        mShowSkillMsgBeginTime  = Time.time;

        m_sSceneControl.ShowPveCastleMsg(text, bActive);
    }

    // 技能位移，强制刷新到固定位置
    private bool SkillMove()
    {
        // During a skill that allows movement, the monster follows the target's position using the
        // action control's SkillMoveType.
        if (m_aActionControl.CurrStatus == (int)Status.PLAYER_SKILL_STATUS && m_aActionControl.CanSkillMove && (m_mAttackObject != null))
        {
            Vector3 sp = m_mAttackObject.GObject.transform.position;
            
            // A new move is started only when the target's position differs from MoveControl's
            // current stop point, so a still target does not restart the move every frame.
            if (!m_CMove.IsEqualCurStopPoint(sp.x, sp.y))
            {
                if (m_pStopPoint == null)
                {
                    m_pStopPoint = new Point();
                }

                m_pStopPoint.x = sp.x;
                m_pStopPoint.y = sp.y;

                m_CMove.BeginMove(m_aActionControl.SkillMoveType, m_pStopPoint, Vector3.zero, null, false);
                return true;
            }
        }
        
        return false;
    }

    public bool Working
    {
        get
        {
            return base.Working;
        }
        set
        {
            base.Working = value;
            // Stopping the component also drops the target, so a fresh one is picked after it
            // works again.
            if (!value)
            {
                m_mAttackObject = null;
            }
        }
    }

    private void OnStandUpFromDropDown() {
        // Ending processing lets the next Update roll a new AI entry.
        mIsProcessing = false;
    }

    private void NotifyMonsterAwake()
    {
        // Looks up this monster's own model by SessionId and hands it to the client's wake notice.
        ModelGameObject mgo = m_sSceneControl.GetModelGo(SessionId);
        Client.DoNotifyMonsterAwake(mgo);
    }

    private void NotifySkillAttack(ModelSkill skill)
    {
        // Only skills with Warn text raise the skill-playing notice.
        if(!string.IsNullOrEmpty(skill.Warn))
        {
            ModelGameObject mgo = m_sSceneControl.GetModelGo(SessionId);
            Client.DoNotifySkillPlaying(mgo, skill);                
        }
    }
}
