/*
 * Drives one actor's movement. Move records are loaded by id into a per-component cache and turned
 * into X/Y speeds: the record's base speed plus a stored bonus. Local moves of three kinds
 * (steady, run-and-pause, and hidden "flash") start through ActionControl and, when NeedSendMsg is
 * set, each sends a matching network message. Incoming messages instead correct the actor's
 * position with short double-speed catch-up moves or queued commands. Update advances the
 * run/pause cycle, fires the one-shot end callback once the actor leaves RUN/WALK, and checks the
 * castle-pass line. Awake must run first, because most methods use m_aActionControl,
 * mBufferControl or mCachedTrans without a null check.
 */
using UnityEngine;
using System.Collections.Generic;

public class MoveControl : ControlActionBase
{
    /// <summary>
    /// Receives the scene's ModelGameObject for this actor's SessionId when a move finishes; see
    /// MoveEndHandler.
    /// </summary>
    public delegate void DHandlerMove( ModelGameObject obj );

    void Awake()
    {
         Start();

         // Fetched only if still null, because the CheckRange accessor may already have looked it
         // up before Awake ran.
         if(m_aActionControl == null)
         {
             m_aActionControl = GetComponent<ActionControl>();
         }

         // Starts non-null so the first SetLocation or StopMoveMsg can overwrite its coordinates
         // in place.
         m_pStopPoint = new Point();
         mBufferControl = GetComponent<BufferControl>();
         mCachedTrans = transform;
    }

    /// <summary>
    /// Runs three independent checks each frame: the run/pause cycle, the pending end callback, and
    /// the castle-pass line.
    /// </summary>
    void Update()
    {
        if (m_bIntermission)
        {
            // A record whose Min_Time is not below its Max_Time never cycles; the flag is simply
            // dropped.
            if (m_lMinTime < m_lMaxTime)
            {
                // Leaving walk, run or city-walk status (for example by standing or being hit)
                // ends the cycle for good; only a new IntermissionMove restarts it.
                if (m_aActionControl.CurrStatus == STATUSTYPE.WALK || m_aActionControl.CurrStatus == STATUSTYPE.RUN || m_aActionControl.CurrStatus==STATUSTYPE.WALK_CITY)
                {
                    if (Time.time - m_fIntermissionBegin > m_fIntermissionTime)
                    {
                        // State 1 means a running phase has just ended, so the actor switches to
                        // the pause animation for a span drawn from the Wait_Min/Wait_Max range.
                        // Any other state means a pause has ended, so it runs again for a span
                        // drawn from Min/Max_Time.
                        if (m_iIntermissionState == 1)
                        {
                            m_iIntermissionState = 2;

                            m_aActionControl.Intermission(m_sIntermission, m_aActionControl.CurrDir());
                            // Ranges are in milliseconds: Wait_Min_Time 500 and Wait_Max_Time 1500
                            // give a whole-millisecond value from 500 to 1499, which is 0.5–1.499
                            // s.
                            m_fIntermissionTime = GetRamdom((int)m_fMinIntermissionTime, (int)m_fMaxIntermissionTime) / 1000.0f;
                        }
                        else
                        {
                            m_iIntermissionState = 1;
                            m_fIntermissionTime = GetRamdom((int)m_lMinTime, (int)m_lMaxTime) / 1000.0f;

                            m_aActionControl.Move(m_sRunAction, Speed_Xdir, Speed_Ydir, m_aActionControl.CurrDir(), m_pStopPoint, new AnimationTrigger(MoveEndHandler));
                        }
                        // The timer restarts after every phase switch, so each phase is timed from
                        // its own start.
                        m_fIntermissionBegin = Time.time;
                    }
                }
                else
                {
                    m_bIntermission = false;
                }
            }
            else
            {
                m_bIntermission = false;
            }
        }

        //!当ActionControl堵塞的时候,也需要回调处理逻辑.
        if (m_endHandler != null && m_aActionControl.CurrStatus != STATUSTYPE.RUN && m_aActionControl.CurrStatus != STATUSTYPE.WALK)
        {
            MoveEndHandler();
        }

        //!如果当前控制的是怪物，那么要检测是否通过了镜头的
        PassPveCastle();
    }

    /// <summary>
    /// Uses the integer overload of Random.Range, whose max is exclusive; equal bounds return min.
    /// </summary>
    public int  GetRamdom( int min, int max )
    {
        return Random.Range( min, max );
    }

    /// <summary>
    /// Effective speeds, equal to the record's base plus the bonus. AddSpeed and ResumeSpeed copy
    /// them into ActionControl, and every Move call here passes them.
    /// </summary>
    public float Speed_Xdir = 0.0f;
    public float Speed_Ydir = 0.0f;

	/// <summary>
	/// Animation name passed to every run-type Move and CanMove call; unlike the other action names
	/// it is writable.
	/// </summary>
	public string m_sRunAction="run";
	public  readonly string m_sStandAction="stand";
    public  readonly string m_sReadyAction = "ready";
    private readonly string m_sInterim="interim";
    private readonly string m_sIntermission="intermission";
    private readonly string m_sTreeRunState = "Run";

    /// <summary>
    /// Cache of loaded move records keyed by id; AddModel fills it and nothing here removes
    /// entries.
    /// </summary>
    private  Dictionary<int,ModelMove> mMoveList = new Dictionary<int, ModelMove>();

    /// <summary>
    /// Destination shared by local moves, SetLocation, SetSkillMoveLocation and StopMoveMsg. It is
    /// overwritten in place, or replaced by the caller's point in BeginMove, and may be null.
    /// </summary>
    private Point m_pStopPoint;
    /// <summary>
    /// Direction of the last BeginMoveMsg; SkillStopMoveMsg stands facing this rather than the
    /// direction in its own message.
    /// </summary>
    private Vector3 m_vCurrDir;
    private Vector3 m_vMoveDir;
    /// <summary>
    /// Start of the current run/pause phase and its length, both in seconds of Time.time.
    /// </summary>
    float m_fIntermissionBegin;
    float m_fIntermissionTime;

    /// <summary>
    /// Millisecond ranges copied from the move record by BeginMove for the run (Min/Max) and pause
    /// (Wait) phases.
    /// </summary>
    long m_lMinTime;
    long m_lMaxTime;
    float m_fMinIntermissionTime;
    float m_fMaxIntermissionTime;

    private bool m_bIntermission = false;
    /// <summary>
    /// 1 while running, 2 while pausing; 0 before the first IntermissionMove.
    /// </summary>
    private int m_iIntermissionState = 0;

    /// <summary>
    /// One-shot callback set by BeginMove and cleared by MoveEndHandler after it runs.
    /// </summary>
    private DHandlerMove m_endHandler = null;
    /// <summary>
    /// Fetched lazily from the animation tree's "Run" status by AddSpeed; ResumeSpeed and
    /// UpdateRunAnimSpeed only act once it is set.
    /// </summary>
    private AnimationStatusIns mRunStatusIns;

    /// <summary>
    /// Bonus in speed units added to the base by AddSpeed and BeginMove; it persists across moves
    /// until ResumeSpeed zeroes it.
    /// </summary>
    private int m_iXaddspeed = 0;
    private int m_iYaddspeed = 0;
    private int m_iCurrMoveType;
    /// <summary>
    /// Stays 0 until InitSpeedAndMoveId, AddSpeed, AddSpeedPercent or BeginMove sets it; with 0,
    /// GetModel returns null.
    /// </summary>
    private int m_currMoveId = 0;

    private BufferControl mBufferControl;
    private Transform mCachedTrans;

    /// <summary>
    /// Last animation multiplier, kept so UpdateRunAnimSpeed can reapply it without recomputing.
    /// </summary>
    private float mRunStatusCurrentSpeed = 1;

    /// <summary>
    /// Turns a fraction of the base speed into a whole-unit bonus. For example, MoveX_Speed 200 and
    /// percent 0.25 give 50 after the int cast. The bonus replaces any earlier one rather than
    /// adding to it, and with no record it becomes AddSpeed(0,0).
    /// </summary>
    public void AddSpeedPercent(float percent)
    {
        int addSpeedX = 0;
        int addSpeedY = 0;

        if (m_currMoveId <= 0)
        {
            // Falls back to the data's Move id when no move has been chosen yet.
            m_currMoveId = Data.Move;
        }

        if (m_currMoveId>0)
        {
            ModelMove move = GetModel(m_currMoveId);
            if (move!=null)
            {
                addSpeedX = (int)(move.MoveX_Speed * percent);
                addSpeedY = (int)(move.MoveY_Speed * percent);
        }
        }

        // Passes the computed amounts to AddSpeed, which recomputes the speeds and the animation
        // multiplier.
        AddSpeed(addSpeedX,addSpeedY);
    }

    /// <summary>
    /// 增加跑动速度
    /// </summary>
    /// <param name="xAddSpeed">X方向上加速像素</param>
    /// <param name="yAddSpeed">Y方向上加速像素</param>
    /// <returns>
    /// None.
    /// </returns>
    public void AddSpeed( int xAddSpeed, int yAddSpeed)
    {
        // Same fallback as AddSpeedPercent, so calling AddSpeed directly also works before any
        // move.
        if (m_currMoveId <= 0)
        {
            m_currMoveId = Data.Move;
        }

        float _Percent = 0;

        // Stored before the record lookup, so a later BeginMove still applies the bonus even if no
        // record is found now.
        m_iXaddspeed = xAddSpeed;
        m_iYaddspeed = yAddSpeed;

        if (m_currMoveId>0)
        {
            ModelMove move = GetModel(m_currMoveId);

            if (move!=null)
            {
                Speed_Xdir = move.MoveX_Speed + m_iXaddspeed;
                Speed_Ydir = move.MoveY_Speed + m_iYaddspeed;

                // The animation ratio is taken from the X bonus only; the Y bonus changes speed
                // but not the animation.
                _Percent = m_iXaddspeed / move.MoveX_Speed;
            }
        }

        //给动画增加速度
        if (mRunStatusIns == null)
        {
            //先从ActionControl获取动画对象，经过Actioncontrol获取动画对象，一定会先进行初始化动画，所以这个取不为null
            mRunStatusIns = m_aActionControl.tree.GetAnimStatusIns(m_sTreeRunState);
        }
        // If the tree has no "Run" status, only the movement speeds change.
        if (mRunStatusIns!=null)
        {
            // A ratio of 0.25 plays the run animation at 1.25× speed.
            mRunStatusCurrentSpeed = 1.0f + _Percent;
        mRunStatusIns.Speed = mRunStatusCurrentSpeed;
        }

        // Copied into ActionControl, which keeps its own speed fields.
        m_aActionControl.Speed_Xdir = Speed_Xdir;
        m_aActionControl.Speed_Ydir = Speed_Ydir;
    }

    /// <summary>
    /// Reapplies the stored multiplier to the cached run status, for callers that need it restored.
    /// </summary>
    public void UpdateRunAnimSpeed()
    {
        if (mRunStatusIns != null)
        {
            mRunStatusIns.Speed = mRunStatusCurrentSpeed;
        }
    }

    /// <summary>
    /// Disabling drops any bonus, so the actor is back at base speed when re-enabled.
    /// </summary>
    private void OnDisable()
    {
         ResumeSpeed();
    }

    /// <summary>
    /// Besides dropping the bonus, restores full alpha and alpha-blend rendering that YinShen may
    /// have switched to half alpha and additive.
    /// </summary>
    private void OnDestroy()
    {
        ResumeSpeed();

        if (m_aActionControl != null && m_aActionControl.tree != null)
        {
            m_aActionControl.tree.SetAlpha(1.0f);
            m_aActionControl.tree.SetRenderMode(RRenderModelAsset.RenderMode.m_AlphaBlend);
            m_aActionControl.tree.SetColored = false;
        }
    }

    /// <summary>
    /// With no move id, the speeds keep their current values but are still pushed to ActionControl.
    /// The animation multiplier resets only when an id exists.
    /// </summary>
    public void ResumeSpeed()
    {
        m_iXaddspeed = 0;
        m_iYaddspeed = 0;

        if (m_currMoveId>0)
        {
            ModelMove move = GetModel(m_currMoveId);
            if (move != null)
            {
                Speed_Xdir = move.MoveX_Speed;
                Speed_Ydir = move.MoveY_Speed;
            }

            if (mRunStatusIns!=null)
            {
                mRunStatusCurrentSpeed = 1;
                mRunStatusIns.Speed = mRunStatusCurrentSpeed;
            }
        }

        // Null-checked because this also runs from OnDisable and OnDestroy.
        if (m_aActionControl != null)
        {
        m_aActionControl.Speed_Xdir = Speed_Xdir;
        m_aActionControl.Speed_Ydir = Speed_Ydir;
        }
    }

    /// <summary>
    /// Sets base speeds without any bonus. The id is stored even when its record is missing,
    /// leaving the speeds unchanged.
    /// </summary>
    public void InitSpeedAndMoveId()
    {
        if (Data != null)
        {
            ModelMove move = GetModel(Data.Move);
            if (move != null)
            {
                Speed_Xdir = move.MoveX_Speed;
                Speed_Ydir = move.MoveY_Speed;
            }
            m_currMoveId = Data.Move;
        }
    }

    public Vector3 MoveDir
    {
        set { m_vMoveDir = value; }
        get { return m_vMoveDir; }
    }

    /// <summary>
    /// 客户端主动停下，并播放转身动作，转身动作播放完后宿主在继续移动
    /// </summary>
    /// <param name="vdir">方向</param>
    /// <param name="xSpeed">x轴上的移动速度</param>
    /// <param name="ySpeed">y轴上的移动速度</param>
    /// <param name="stopPoint">停止位置</param>
    /// <param name="endHandler">回调在继续移动或者停下的时候和产出内存申请</param>
    /// <returns></returns>
    public void Interim(Vector3 vdir, float xSpeed, float ySpeed, Point stopPoint, ActionControl.DHandler endHandler)
    {
        if (m_aActionControl != null)
        {
            m_aActionControl.Init(m_sInterim, vdir, xSpeed, ySpeed, stopPoint, endHandler);
            if (NeedSendMsg)
            {
                //发送转身的消息
                int dir = 1; //是否是负的方向
                if (m_aActionControl.CurrDir().x < 0) { dir = -1; }
                CClientSendMessage.SendInterim(SessionId, dir, 0, 0, null);
            }
        }
    }

    /// <summary>
    /// 服务端转向通知(服务端)
    /// </summary>
    /// <param name="dir">方向方向</param>
    /// <param name="xSpeed">x移动速度</param>
    /// <param name="ySpeed">y移动速度</param>
    /// <param name="stopPoint">停止位置</param>
    /// <returns></returns>
    public void InterimMsg(int dir, float xSpeed, float ySpeed, Point stopPoint)
    {
        // Builds the facing as (dir, 1, 0) from the server's sign. No end callback is passed, so a
        // remote turn never triggers one.
        if (m_aActionControl != null)
        {
            Vector3 direction = Vector3.zero;
            direction.y = 1;
            direction.x = dir;  //方向水平标志
            m_aActionControl.Init(m_sInterim, direction, xSpeed, ySpeed, stopPoint, null);
        }
    }

    /// <summary>
    /// 匀速移动（客户端调用）
    /// </summary>
    private void AverageMove()
    {
        // While a skill that allows movement is running, the skill's own move record supplies the
        // speeds instead of Speed_Xdir/Ydir. The method then returns even when that record is
        // missing, so a plain move never starts during such a skill.
        if (!Working)
            return;

        if (m_aActionControl.CurrStatus == STATUSTYPE.SKILL && m_aActionControl.CanSkillMove)
        {
            ModelMove move = GetModel(m_aActionControl.SkillMoveType);
            if (move != null)
            {
                m_aActionControl.SkillMove(move.MoveX_Speed, move.MoveY_Speed, m_vMoveDir, m_pStopPoint);
                if (NeedSendMsg)
                {
                    CClientSendMessage.SendSkillWalk(SessionId, transform.position, m_vMoveDir, move.MoveX_Speed, move.MoveY_Speed, ActionControl.ObjectHeight);
                }
            }
            return;
        }

        if (m_aActionControl.CanMove(m_sRunAction, Speed_Xdir, Speed_Ydir, m_vMoveDir))
        {
			// No animation trigger is passed, so a pending end callback is reached only through
			// the status check in Update.
			m_aActionControl.Move(m_sRunAction, Speed_Xdir, Speed_Ydir, m_vMoveDir,  m_pStopPoint, null);

            if (NeedSendMsg)
            {
                // z = 1 tells the receiver a stop point exists; an all-zero vector means none. The
                // last literal differs per kind: 1 here, 2 in IntermissionMove, 3 in FlashMove.
                Vector3 stopPos = Vector3.zero;
                if (m_pStopPoint != null)
                {
                    stopPos.x = m_pStopPoint.x;
                    stopPos.y = m_pStopPoint.y;
                    stopPos.z = 1;
                }
                CClientSendMessage.SendWalk(SessionId, transform.position, m_vMoveDir, Speed_Xdir, Speed_Ydir, stopPos, 1, ActionControl.ObjectHeight);
            }
        }
    }

    /// <summary>
    /// 移动结束之后相应的操作（客户端调用）
    /// </summary>
    public void MoveEndHandler()
    {
        // Clears the handler after calling it, so each callback stored by BeginMove runs at most
        // once.
        if (m_endHandler != null && m_sSceneControl != null)
        {
            m_endHandler( m_sSceneControl.GetModelGo( SessionId ) );
            m_endHandler=null;
        }
    }

    /// <summary>
    /// 闪烁（客户端调用）
    /// </summary>
    private void FlashMove()
    {
        if (!Working)
            return;
        if (m_aActionControl.CanMove(m_sRunAction, Speed_Xdir, Speed_Ydir, m_vMoveDir))
        {
            // The actor is hidden before the move begins, so it travels while hidden; nothing here
            // calls Display again.
            YinShen();
            m_aActionControl.Move(m_sRunAction, Speed_Xdir, Speed_Ydir, m_vMoveDir,   m_pStopPoint , new AnimationTrigger( MoveEndHandler ));

            if (NeedSendMsg)
            {
                Vector3 stopPos = Vector3.zero;
                if (m_pStopPoint != null)
                {
                    stopPos.x = m_pStopPoint.x;
                    stopPos.y = m_pStopPoint.y;
                    stopPos.z = 1;
                }
                CClientSendMessage.SendWalk(SessionId, transform.position, m_vMoveDir, Speed_Xdir, Speed_Ydir, stopPos, 3, ActionControl.ObjectHeight);
            }
        }
    }

    private bool m_bYinShen = false;
    /// <summary>
    /// Set by YinShen and read by Display to skip re-showing an actor that was never hidden.
    /// </summary>
    public bool IsYinShen
    {
        get { return m_bYinShen; }
        set { m_bYinShen = value; }
    }

    /// <summary>
    /// 隐身
    /// </summary>
    public void YinShen()
    {
        /// 隐藏光环
        mBufferControl.HideBufferEffects();

        ModelGameObject go = m_sSceneControl.GetModelGo( SessionId );
        if (go != null)
        {
            go.ShowGameObject(false, false);
            IsYinShen = true;        
            // The local player's own actor stays visible at half alpha with additive, tinted
            // rendering. Any other actor is hidden along with its name label.
            if (SessionId == Client.ClientRole.role_id)
            {
                if (m_aActionControl.SpriteRender != null)
                {
                    m_aActionControl.tree.SetAlpha(0.5f);
                    m_aActionControl.tree.SetRenderMode(RRenderModelAsset.RenderMode.m_Additive);
                    m_aActionControl.tree.SetColored = true;

                    m_aActionControl.SpriteRender.visible = true;
                }

            }
            else
            {
                if (go.CName != null)
                {
                   go.CName.visiable = false;
                }
               
            }
        }

    }

    /// <summary>
    /// 现身
    /// </summary>
    public void Display()
    {
        // Returns early when not hidden, so repeated calls do not re-show or reset the render
        // mode.
        if (!IsYinShen)
            return;

        ModelGameObject go = m_sSceneControl.GetModelGo(SessionId);
        if (go != null)
        {
            go.ShowGameObject(true, true);
            IsYinShen = false;

           if (SessionId == Client.ClientRole.role_id)
            {
               m_aActionControl.tree.SetAlpha(1);
               m_aActionControl.tree.SetRenderMode(RRenderModelAsset.RenderMode.m_AlphaBlend);
               m_aActionControl.tree.SetColored = false;
            }
            else
            {
                if (go.CName != null)
                {
                   go.CName.visiable = true;
                }
            }
        }

        // Buffer effects are shown again even when the scene object lookup failed.
        mBufferControl.ShowBufferEffects();
    }

   /// <summary>
   /// An id of 0 or less falls back to the data's Move id. A missing record or E_NOTMOVE leaves
   /// everything unchanged, including the previous end callback. Otherwise the new callback
   /// replaces any pending one without calling it, and types other than the three cases store state
   /// but start no move.
   /// </summary>
   public void BeginMove( int id,Point stopPoint, Vector3 vdir, DHandlerMove endHandler, bool bCancleY = false)
    {
        if (!Working)
            return;

        ModelMove move = null;
        if (id > 0)
        {
            move = GetModel(id);
        }
        else
        {
            move = GetModel(Data.Move);
        }

        if (move != null && move.Type!= EMoveModeType.E_NOTMOVE)
        {
            m_currMoveId = move.Id;

            // The stored bonus is added here, so a speed-up set earlier carries into every new
            // move.
            Speed_Xdir = move.MoveX_Speed + m_iXaddspeed;
            
            // bCancleY forces purely horizontal travel by zeroing the Y speed rather than adding
            // the Y bonus.
            if (bCancleY)
            {
                Speed_Ydir = 0;
            }
            else
            {
                Speed_Ydir = move.MoveY_Speed + m_iYaddspeed ;
            }

            // The caller's Point is kept by reference, so later in-place writes by SetLocation
            // change the caller's object too.
            m_pStopPoint = stopPoint;

            m_vMoveDir = vdir;
            m_endHandler = endHandler;
            m_iCurrMoveType = move.Type;

            switch (move.Type)
            {
                case EMoveModeType.E_AVERAGE_MOVE:
                    AverageMove();
                    break;
                case EMoveModeType.E_INTERMISSION:
                    // Copied before IntermissionMove, which draws the first run length from these
                    // values; Update reads them afterwards.
                    m_lMinTime = move.Min_Time;
                    m_lMaxTime = move.Max_Time;
                    m_fMinIntermissionTime = move.Wait_Min_Time;
                    m_fMaxIntermissionTime = move.Wait_Max_Time;
                    IntermissionMove();
                    break;
                case EMoveModeType.E_FLASH:
                    FlashMove();
                    break;
            }
        }
    }

    //! 记录当前移动类型
    public int CurrMoveType
    {
        get{ return m_iCurrMoveType; }
    }

    /// <summary>
    /// 发送隐身位置消息（客户端调用）
    /// </summary>
    public void flashMoveMsg()
    {
        YinShen();
    }

    /// <summary>
    /// 间歇移动（客户端调用）
    /// </summary>
    private void IntermissionMove()
    {
        if (!Working)
            return;

        // A zero speed on both axes starts nothing, so no cycle begins.
        if (Speed_Xdir > 0 || Speed_Ydir > 0)
        {
            if (m_aActionControl.CanMove(m_sRunAction, Speed_Xdir, Speed_Ydir, m_vMoveDir))
            {
                Vector3 stopPos = Vector3.zero;
                if (m_pStopPoint != null)
                {
                    stopPos.x = m_pStopPoint.x;
                    stopPos.y = m_pStopPoint.y;
                    stopPos.z = 1;
                }

                m_bIntermission = true;
                m_fIntermissionBegin = Time.time;
                m_fIntermissionTime = GetRamdom((int)m_lMinTime, (int)m_lMaxTime) / 1000.0f;
                // Starts in the running state; Update switches to the pause once
                // m_fIntermissionTime has passed.
                m_iIntermissionState = 1;

                if (NeedSendMsg)
                {
                    // Sent before Move, so the message carries the position from before this
                    // frame's movement.
                    CClientSendMessage.SendWalk(SessionId, transform.position, m_aActionControl.CurrDir(), Speed_Xdir, Speed_Ydir, stopPos, 2, ActionControl.ObjectHeight);
                }

                // Moves along the current facing rather than m_vMoveDir, which this path does not
                // use.
                m_aActionControl.Move(m_sRunAction, Speed_Xdir, Speed_Ydir, m_aActionControl.CurrDir(), m_pStopPoint, new AnimationTrigger(MoveEndHandler));
            }
        }
    }

    /// <summary>
    /// Counts frames of active pulling; every 30 triggers a position sync.
    /// </summary>
    private int mAdsorbTiming = 0;

    /// <summary>
    /// Pulls the actor straight toward a point at speed units per second, ignoring z. It does
    /// nothing at a speed of about zero or within 1.0 unit of the target. Each step is clamped by
    /// ClampPosInCurOrder, then kept from overshooting on each axis. For example, from (0,0) toward
    /// (10,0) at speed 300 with deltaTime 0.05, the step reaches x = 15, which is set back to 10.
    /// </summary>
    public void AdsorbMove(float speed, Vector3 destination, bool needSendMsg)
    {
        var move = GetCurrentMoveModel();
        if (!Working || move == null || move.Type == EMoveModeType.E_NOTMOVE)
            return;

        if (!Mathf.Approximately(speed, 0))
        {
            Vector3 pos = new Vector3(mCachedTrans.position.x, mCachedTrans.position.y, 0);
            destination.z = 0;
            if (Vector3.Distance(pos, destination) > 1.0f)
            {
                ++mAdsorbTiming;
                var dir = (destination - pos).normalized;
                var offset = dir * speed * Time.deltaTime;
                var newPos = pos + offset;
                ActionControl.ClampPosInCurOrder(ref newPos.x, ref newPos.y);
                if ((dir.x > 0 && newPos.x > destination.x) || (dir.x < 0 && newPos.x < destination.x))
                {
                    newPos.x = destination.x;
                }
                if ((dir.y > 0 && newPos.y > destination.y) || (dir.y < 0 && newPos.y < destination.y))
                {
                    newPos.y = destination.y;
                }
                mCachedTrans.position = newPos;
                ActionControl.UpdateDepth();
                // Clears ActionControl's stop point so no destination stays set while the pull
                // moves the transform.
                ActionControl.StopPoint = null;

                // At 30 counted frames a sync is sent only when both the caller's flag and
                // NeedSendMsg allow it; the counter resets either way.
                if (mAdsorbTiming >= 30)
                {
                    if (needSendMsg && NeedSendMsg)
                    {
                        CClientSendMessage.SendSyncAdsorbPosition(SessionId, mCachedTrans.position, ActionControl.ObjectHeight);
                    }
                    mAdsorbTiming = 0;
                }
            }
        }
    }

    /// <summary>
    /// Applies a remote pull position directly, then corrects height and depth, with no
    /// interpolation.
    /// </summary>
    public void AdsorbMoveMsg(Vector3 pos, float height)
    {
        mCachedTrans.position = pos;
        ActionControl.CorrectHeight( height );
        ActionControl.UpdateDepth();
    }

    /// <summary>
    /// 开始移动（城市模式）
    /// </summary>
    /// <param name="stopPoint">移动终点</param>
     public void BeginCityMove(Point stopPoint)
    {
        if (!Working)
            return;

        float dis_x = stopPoint.x - this.gameObject.transform.position.x;
        float dis_y = stopPoint.y - this.gameObject.transform.position.y;

        //距离太小就不走了
        float dis = dis_x*dis_x + dis_y*dis_y;
        if (dis < 0.01f)
            return;
       
	    Speed_Ydir= Speed_Xdir;
        if (m_aActionControl.CanMove())
        {
            if (Speed_Xdir > 0 || Speed_Ydir > 0)
            {
                Vector3 pos = Vector3.zero;
                pos.x = stopPoint.x;
                pos.y = stopPoint.y;
                pos.z = 1;

                //!位置矫正 到不了目的地的时候 宿主被禁止移动
                pos = m_aActionControl.SetStopRange(pos);
                stopPoint.x = pos.x;
                stopPoint.y = pos.y;

                if (NeedSendMsg)
                {
                    CClientSendMessage.SendCityWalk(SessionId, transform.position, m_aActionControl.CurrDir(), Speed_Xdir, Speed_Ydir, pos);
                }
                m_aActionControl.Move(m_sRunAction, Speed_Xdir, Speed_Ydir, m_aActionControl.CurrDir(),stopPoint, new AnimationTrigger(MoveEndHandler));
                // Records the target in Client.ClientPos with z = 2.0.
                Client.ClientPos.Set(stopPoint.x, stopPoint.y, 2.0f);
            }
        }
    }

     /// <summary>
     /// Same as BeginCityMove but with no minimum distance and no Y = X speed step. It also updates
     /// only the x and y of Client.ClientPos.
     /// </summary>
     public void BeginGangBattleMove(Point stopPoint)
     {
         if (!Working)
             return;                
         if (m_aActionControl.CanMove())
         {
             if (Speed_Xdir > 0 || Speed_Ydir > 0)
             {
                 Vector3 pos = Vector3.zero;
                 pos.x = stopPoint.x;
                 pos.y = stopPoint.y;
                 pos.z = 1;

                 //!位置矫正 到不了目的地的时候 宿主被禁止移动
                 pos = m_aActionControl.SetStopRange(pos);
                 stopPoint.x = pos.x;
                 stopPoint.y = pos.y;

                 if (NeedSendMsg)
                 {
                     CClientSendMessage.SendGangBattleCityWalk(SessionId, transform.position, m_aActionControl.CurrDir(), Speed_Xdir, Speed_Ydir, pos);
                 }
                 m_aActionControl.Move(m_sRunAction, Speed_Xdir, Speed_Ydir, m_aActionControl.CurrDir(), stopPoint, new AnimationTrigger(MoveEndHandler));
                 Client.ClientPos.x = stopPoint.x;
                 Client.ClientPos.y = stopPoint.y;
             }
         }
     }
    //! 记录移动是否超出范围(客户端)
     public bool CheckRange
     {
         set           
         {
             if (m_aActionControl == null)
                 m_aActionControl = GetComponent<ActionControl>();
             m_aActionControl.m_bCheckRange = value; 

         }
         get
         {
             if (m_aActionControl == null)
                 m_aActionControl = GetComponent<ActionControl>();

             return m_aActionControl.m_bCheckRange; 

         }
     }

    /// <summary>
    /// 停止移动（客户端调用）
    /// </summary>
    /// <returns></returns>
    public void StopMove()
    {
        if (!Working)
            return;

        if (m_aActionControl.CurrStatus == STATUSTYPE.SKILL && m_aActionControl.CanSkillMove)
        {
                if (NeedSendMsg)
                {
                    CClientSendMessage.SendSkillWalkStop(SessionId, transform.position, m_aActionControl.CurrDir(), ActionControl.ObjectHeight);
                }
                m_aActionControl.SkillStand(m_aActionControl.CurrDir());
            return;
        }

        if (m_aActionControl.CanMove() && m_aActionControl.CurrStatus != STATUSTYPE.NORMAL )
        {
            if (NeedSendMsg)
            {
                CClientSendMessage.SendWalkStop(SessionId, transform.position, m_aActionControl.CurrDir(), CurrMoveType, ActionControl.ObjectHeight);
            }

            m_aActionControl.Stand(m_sStandAction, m_aActionControl.CurrDir());
        }
    }

    //打开技能对话框的时候，只停止移动不停止施法。
    public void StopAll()
    {
        if (!Working)
            return;

        if (m_aActionControl.CurrStatus != STATUSTYPE.NORMAL && m_aActionControl.CurrStatus != STATUSTYPE.ATTACK
            && m_aActionControl.CurrStatus != STATUSTYPE.CAST && m_aActionControl.CurrStatus != STATUSTYPE.HOLD)
        {
            if (NeedSendMsg)
            {
                CClientSendMessage.SendWalkStop(SessionId, transform.position, m_aActionControl.CurrDir(), CurrMoveType, ActionControl.ObjectHeight);
            }

            m_aActionControl.Stand(m_sStandAction, m_aActionControl.CurrDir());
        }
    }

    /// <summary>
    /// Same status filter as StopAll, but only the message is sent and the local actor keeps its
    /// state.
    /// </summary>
    public void StopAllOnlySendMsg()
    {
        if (!Working)
            return;

        if (NeedSendMsg && m_aActionControl.CurrStatus != STATUSTYPE.NORMAL && m_aActionControl.CurrStatus != STATUSTYPE.ATTACK
            && m_aActionControl.CurrStatus != STATUSTYPE.CAST && m_aActionControl.CurrStatus != STATUSTYPE.HOLD)
        {
            CClientSendMessage.SendWalkStop(SessionId, transform.position, m_aActionControl.CurrDir(), CurrMoveType, ActionControl.ObjectHeight);
        }
    }

    /// <summary>
    /// Always stands with the city default action; the message is sent only when the actor could
    /// move and was not NORMAL.
    /// </summary>
    public void CityStand()
    {
        if (!Working)
            return;

        if (m_aActionControl.CanMove() && m_aActionControl.CurrStatus != STATUSTYPE.NORMAL)
        {
            if (NeedSendMsg)
            {
                CClientSendMessage.SendWalkStop(SessionId, transform.position, m_aActionControl.CurrDir(), CurrMoveType, ActionControl.ObjectHeight);
            }
        }

        m_aActionControl.Stand(m_aActionControl.CityDefaultAction, m_aActionControl.CurrDir());
    }

    /// <summary>
    /// 停止移动并制定方向（客户端调用 主要给吸附阵法使用）
    /// </summary>
    /// <returns></returns>
    public void StopMove(Vector3 dir)
    {
        if (!Working)
            return;

        if (m_aActionControl.CanMove() )
        {
            if (NeedSendMsg)
            {
                CClientSendMessage.SendWalkStop(SessionId, transform.position, m_aActionControl.CurrDir(), CurrMoveType, ActionControl.ObjectHeight);
            }
         
            m_aActionControl.Stand(m_sStandAction,dir);
        }
    }

    /// <summary>
    /// 被击退到执政官身边时调用
    /// </summary>
    public void ForceStopMove()
    {
        SetLocation(transform.position, m_aActionControl.CurrDir(), 1);
        m_aActionControl.ForceStand(m_sStandAction, m_aActionControl.CurrDir());
    }

   /// <summary>
    /// 处理开始移动的消息
    /// </summary>
    /// <param name="vdir">方向</param>
    /// <param name="position">当前位置</param>
    /// <param name="stopPoint">停止位置</param>
    /// <param name="moveType">移动类型</param>
    /// <param name="selfHeight">身高</param>
    /// <returns></returns>
    public void BeginMoveMsg(Vector3 vdir, Vector3 position, Vector3 stopPoint, int moveType, float selfHeight)
    {
        if (!Working)
            return;

        if (m_aActionControl.CurrStatus == STATUSTYPE.ATTACK)
        return;

        //如果正在被击、施法、被卡死等状态移动，则过滤掉这些状态下的移动消息
        if (m_aActionControl.CurrStatus == STATUSTYPE.HURT || m_aActionControl.CurrStatus == STATUSTYPE.HOLD
            || m_aActionControl.CurrStatus == STATUSTYPE.SKILL || m_aActionControl.CurrStatus == STATUSTYPE.CAST)
            return;

        m_aActionControl.CorrectHeight(selfHeight);

        Point pos = null;
        if (stopPoint.x != 0 || stopPoint.y != 0)
        {
            pos = new Point();
            pos.x = stopPoint.x;
            pos.y = stopPoint.y;
        }

        //如果位置和方向不符合 强制对齐客户端当前位置,每移动一次位置才矫正一次
        //每次都矫正可能会造成卡顿
       if ((vdir.x > 0 && this.gameObject.transform.position.x < stopPoint.x) ||
           (vdir.x < 0 && this.gameObject.transform.position.x > stopPoint.x) ||
           (vdir.x != m_aActionControl.CurrDir().x))
        {
            bool isFlash = SetLocation(position, vdir, moveType);
            if (isFlash)
            {
                m_aActionControl.AddMoveCommand(m_sRunAction, Speed_Xdir, Speed_Ydir, vdir, pos, moveType);
                return;
            }
        }

        // A flash move hides the actor before moving it.
        if (moveType == EMoveModeType.E_FLASH)
        {
            flashMoveMsg();
        }

        m_aActionControl.Move(m_sRunAction, Speed_Xdir, Speed_Ydir, vdir, pos, new AnimationTrigger(MoveEndHandler));
        m_vCurrDir = vdir;
    }

    /// <summary>
    /// 处理技能移动开始的消息
    /// </summary>
    /// <param name="vdir">方向</param>
    /// <param name="xSpeed">x轴上的移动速度</param>
    /// <param name="ySpeed">y轴上的移动速度</param>
    /// <param name="stopPoint">停止位置</param>
    /// <param name="selfHeight">身高</param>
    /// <returns></returns>
    public void BeginSkillMoveMsg(float xSpeed, float ySpeed, Vector3 vdir,Vector3 stopPoint, float selfHeight)
    {
        if (!Working)
            return;

        if (m_aActionControl.CurrStatus == STATUSTYPE.ATTACK)
            return;

        if (m_aActionControl.CurrStatus == STATUSTYPE.SKILL && m_aActionControl.CanSkillMove)
        {
            m_aActionControl.CorrectHeight(selfHeight);

            //如果位置和方向不符合 强制对齐客户端当前位置
            if ((vdir.x > 0 && this.gameObject.transform.position.x < stopPoint.x) ||
               (vdir.x < 0 && this.gameObject.transform.position.x > stopPoint.x))
            {
                bool isFlash = SetSkillMoveLocation(stopPoint, vdir, xSpeed * 2.5f, ySpeed * 2.5f);
                if (isFlash)
                {
                    m_aActionControl.AddSkillMoveCommand(xSpeed, ySpeed, vdir, null);
                    return;
                }
            }
            
            m_aActionControl.SkillMove(xSpeed, ySpeed, vdir, null);
        }
    }

    /// <summary>
    /// 处理停止移动的消息
    /// </summary>
    /// <param name="position">位置</param>
    /// <param name="selfHeight">身高</param>
    /// <returns></returns>
    public void StopMoveMsg(Vector3 position, Vector3 vdir, int moveType,float selfHeight)
    {
        if (!Working)
            return;

        m_aActionControl.CorrectHeight(selfHeight);

        if (m_aActionControl.CurrStatus == STATUSTYPE.HURT || m_aActionControl.CurrStatus == STATUSTYPE.HOLD
            || m_aActionControl.CurrStatus == STATUSTYPE.SKILL || m_aActionControl.CurrStatus == STATUSTYPE.CAST)
        {
            if (m_pStopPoint == null)
                m_pStopPoint = new Point();

            m_pStopPoint.x = position.x;
            m_pStopPoint.y = position.y;

            m_aActionControl.AddMoveCommand(m_sRunAction, Speed_Xdir * 2, Speed_Ydir * 2, vdir, m_pStopPoint, moveType);
            return;
        }

        // Exact float comparison, so any difference in x or y goes through SetLocation. A catch-up
        // move queues the stand behind it; a small gap is snapped and the stand happens at once.
        if ((position.x != transform.position.x || position.y != transform.position.y))
        {
            bool isFlash = SetLocation(position, vdir);
            if (isFlash)
            {
                m_aActionControl.AddStopCommand(m_sStandAction,vdir);
                return;
            }
        }

        // Skipped when already NORMAL, so no stand animation is replayed.
        if (m_aActionControl.CurrStatus != STATUSTYPE.NORMAL)
        {
            m_aActionControl.Stand(m_sStandAction, vdir);
        }
    }

    /// <summary>
    /// 处理停止技能移动的消息
    /// </summary>
    /// <param name="position">位置</param>
    /// <param name="selfHeight">身高</param>
    /// <returns></returns>
    public void SkillStopMoveMsg(Vector3 position, Vector3 vdir, float selfHeight)
    {
        if (!Working)
            return;

        if (m_aActionControl.CurrStatus == STATUSTYPE.ATTACK)
            return;

        if (m_aActionControl.CurrStatus == STATUSTYPE.SKILL && m_aActionControl.CanSkillMove)
        {
            m_aActionControl.CorrectHeight(selfHeight);

            if ((position.x != transform.position.x || position.y != transform.position.y))
            {
                bool isFlash = SetSkillMoveLocation(position, vdir, Speed_Xdir * 2, Speed_Ydir * 2);
                if (isFlash)
                {
                    m_aActionControl.AddSkillStopCommand(m_vCurrDir);
                    return;
                }
            }

            m_aActionControl.SkillStand(m_vCurrDir);
        }
    }

    /// <summary>
    /// 设置目标位置，如果路途过远直接设置
    /// </summary>
    /// <param name="vLocation"></param>
    /// <returns></returns>
    public bool SetLocation(Vector3 vLocation, Vector3 dir, int moveType = EMoveModeType.E_AVERAGE_MOVE)
    {
        if (vLocation.x != 0 || vLocation.y != 0 || vLocation.z != 0)
        {
            float dist = AreaMath.GetDis(vLocation, transform.position);
            float op_x = Speed_Xdir * Time.deltaTime * 2;
            float op_y = Speed_Ydir * Time.deltaTime * 2;

            if (dist <= Mathf.Sqrt(op_x * op_x + op_y * op_y))
            { 
                m_aActionControl.CorrectLocation(vLocation);
                return false;
            }

            if (m_pStopPoint == null)
                m_pStopPoint = new Point();

            m_pStopPoint.x = vLocation.x;
            m_pStopPoint.y = vLocation.y;

            m_aActionControl.Move(m_sRunAction, Speed_Xdir * 2, Speed_Ydir * 2, dir, m_pStopPoint, new AnimationTrigger(MoveEndHandler));
            return true;
        }
        return false;
    }

    /// <summary>
    /// 设置技能移动目标位置，如果路途过远直接设置
    /// </summary>
    /// <param name="vLocation"></param>
    /// <returns></returns>
    public bool SetSkillMoveLocation(Vector3 vLocation,Vector3 vdir ,float xSpeed,float ySpeed)
    {
            float dist = AreaMath.GetDis(vLocation, transform.position);
            float op_x = xSpeed * Time.deltaTime ;
            float op_y = ySpeed * Time.deltaTime ;

            if (dist < Mathf.Sqrt(op_x * op_x + op_y * op_y)) 
            {
                m_aActionControl.CorrectLocation(vLocation);
                return false;
            }

            if (m_pStopPoint == null)
                m_pStopPoint = new Point();

            m_pStopPoint.x = vLocation.x;
            m_pStopPoint.y = vLocation.y;

            m_aActionControl.SkillMove(xSpeed,ySpeed, vdir, m_pStopPoint);
            return true;
    }

    /// <summary>
    /// Null while m_currMoveId is 0 or its record cannot be loaded.
    /// </summary>
    public ModelMove GetCurrentMoveModel()
    {
        return GetModel(m_currMoveId);
    }

    /// <summary>
    /// Ids of 0 or less return null without any lookup; a cache miss loads the record through
    /// AddModel.
    /// </summary>
    private ModelMove GetModel(int id)
    {
        ModelMove model = null;

        if (id > 0 && !mMoveList.TryGetValue(id, out model))
        {
            model = AddModel(id);
        }

        return model;
    }

    /// <summary>
    /// Returns null for an id already cached, so callers that want a record should use GetModel.
    /// Ids missing from the table are not cached, so each later request looks them up and logs
    /// again.
    /// </summary>
    public ModelMove AddModel(int id)
    {
        ModelMove model = null;

        if (id > 0 && !mMoveList.ContainsKey(id) && CDataMgr.MMove != null)
        {
            WDBSheetLine sheetLine = CDataMgr.MMove.GetData(id);
            if (sheetLine != null)
            {
                model = new ModelMove();
                model.LoadConfig(CDataMgr.MMove, sheetLine);
                mMoveList.Add(id, model);
            }
            else
            {
                Debug.Log("The Move ID " + id + " can not find! Check it!");
            }
        }

        return model;
    }

#region 占城战相关

    /// <summary>
    /// Castle-pass line; null disables the check in PassPveCastle.
    /// </summary>
    private Point mCastleStopPos;

    /// <summary>
    /// 设置占城战为宿主设置位置点，一旦这个怪物的剔除位置已经超过这个位置点的时候，那么需要发送消息怪物已经被剔除
    /// </summary>
    /// <param name="sx"></param>
    /// <param name="sy"></param>
    public void SetPassMonsterPos(float sx, float sy)
    {
        if (mCastleStopPos == null)
        {
            mCastleStopPos = new Point();
        }

        mCastleStopPos.x = sx;
        mCastleStopPos.y = sy;
    }

    /// <summary>
    /// Runs every frame from Update. Once x is at or left of the line, for example line x = -5 and
    /// actor x = -6, PassMonster is called every frame until ClearCastlePos removes the line.
    /// </summary>
    private void PassPveCastle()
    {
        if (Client.CurrentScene.PveMoreType == EPveMoreType.E_PVE_MORE_CASTLE)//占城战
        {
            if (mCastleStopPos != null)
            {
                if (transform.position.x <= mCastleStopPos.x)
                {
                    Client.PveCastle.PassMonster(SessionId);
                }
            }
        }
    }

    /// <summary>
    /// Writes NORMAL status directly without playing a stand action, and turns off the pass check.
    /// </summary>
    public void ClearCastlePos()
    {
        m_aActionControl.m_iCurrStatus = STATUSTYPE.NORMAL;
        mCastleStopPos = null;
    }

#endregion

    /// <summary>
    /// False when no stop point is set; otherwise equality is decided by Point.IsEqual.
    /// </summary>
    public bool IsEqualCurStopPoint(Point newStopPoint)
    {
        return m_pStopPoint != null && m_pStopPoint.IsEqual(newStopPoint);
    }

    /// <summary>
    /// Exact float comparison, so (100, 50.0001) does not match (100, 50).
    /// </summary>
    public bool IsEqualCurStopPoint(float newPointX,float newPointY)
    {
        return m_pStopPoint != null && m_pStopPoint.x == newPointX && m_pStopPoint.y == newPointY;
    }

    //清理数据
    public void DestoryAll()
    {
        if (m_pStopPoint != null)
            m_pStopPoint = null;
        if (mCastleStopPos != null)
            mCastleStopPos = null;
    }
}
