/*
 * Drives a companion sprite that trails a followed ActionControl character, keeping a set offset
 * from it and idling when it stops. Settings come from row 1 of GhostConfig in the constructor and
 * from LoadConfig, which reads stand, run and action asset paths from the Actor table;
 * LoadAllAsset then loads those clips and starts following. Each frame, Update calls FollowMove
 * while the target is moving or fighting; FollowMove gets a stop point from GetVStopPoint and,
 * through Move, starts an accelerating walk toward it. When a walk ends, StandStatus or
 * ActionStatus start a timed idle, and m_bProcessing blocks any new idle choice until that time
 * passes on the server clock. Nothing runs until Working or Visible sets the working flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EasyMotion2D;

/// <summary>
/// 自动寻路英雄灵魂控制类
/// </summary>
public class PlayerSoulControl : MonoBehaviour
{
    private int m_iId;
    private string m_sName;
    private string m_sColor;
    private float m_fAlpha;
    /// <summary>
    /// Top speed in units per second; the constructor replaces this default with the GhostConfig
    /// value.
    /// </summary>
    private float m_fSpeed = 200;
    /// <summary>
    /// Acceleration added to m_fCurrSpeed each second while walking; the constructor also replaces
    /// this default.
    /// </summary>
    private float m_fAdd_Speed = 50;
    /// <summary>
    /// Current walking speed, reset to zero when standing or when the target has passed the stop
    /// point, so each walk ramps up from rest.
    /// </summary>
    protected float m_fCurrSpeed;
    protected string m_sRun = string.Empty;
    protected string m_sStand = string.Empty;
    protected string m_sAction = string.Empty;
    private int m_iMin_Time;
    private int m_iMax_Time;
    private float m_fRadius;
    /// <summary>
    /// Offset kept from the target: Dis_X horizontally, on the side opposite its facing, and Dis_Y
    /// added to its y.
    /// </summary>
    private float m_fDis_X;
    private float m_fDis_Y;
    protected ActionControl m_CTargetAction;              //所跟随的角色
    private int m_iCurrStatus;  //0：一般状态 1：站立状态 2：行走状态 3：动作播放状态
    /// <summary>
    /// Renderer scales for facing left and right; only the sign of x differs.
    /// </summary>
    private Vector2 m_v2Left = new Vector2(-1, 1);
    private Vector2 m_v2Right = new Vector2(1, 1);
    private char[] m_cSpilt;
    private SpriteAnimation m_sAnimation;
    protected SpriteRenderer m_sRender;
    private SpriteAnimationState m_SpriteAnimationState;
    /// <summary>
    /// Gate for Update, set through Working or Visible.
    /// </summary>
    private bool m_bWorking;
    /// <summary>
    /// Length of the current stand or action state in milliseconds, measured against server time
    /// since m_lBeginTime.
    /// </summary>
    private float m_fTime;
    private long m_lBeginTime;
    /// <summary>
    /// True while walking toward m_vStopPoint; cleared once the remaining step is zero on both
    /// axes.
    /// </summary>
    private bool m_bMove;
    /// <summary>
    /// Unit direction of the current walk, set by Move; StandStatus and ActionStatus overwrite the
    /// x part to set facing.
    /// </summary>
    private float m_fDirX;
    private float m_fDirY;
    protected MoveRange m_Range;
    /// <summary>
    /// Last stop point sent to Move, which FollowMove uses to ignore target shifts under 10 units.
    /// </summary>
    private float m_fOldX;
    private float m_fOldY;
    private Vector3 m_vStopPoint = Vector3.zero;
    /// <summary>
    /// Asset path of the clip now playing; PlayAction compares against it so the same clip is not
    /// restarted.
    /// </summary>
    private string m_sCurrAction;
    /// <summary>
    /// True while a stand or action state is timed or a walk is running; while true, Update picks
    /// no new idle state.
    /// </summary>
    private bool m_bProcessing;

    /// <summary>
    /// Right limit for the stop point when LimitMax is set; Start sets it to 400 units left of the
    /// move range's right edge.
    /// </summary>
    protected float m_MaxX;
    public bool LimitMax;

    /// <summary>
    /// 构造函数，如果没有xml加载类型时重置默认值
    /// </summary>
    public PlayerSoulControl()
    {
        // Color "0" has length 1, so SetColor applies no tint unless a six-digit hex value is set
        // later.
        this.Color = "0";
        this.Alpha = 1;
        int index = 0;
        // Each column index is looked up by name and read from row 1, so these table values
        // replace the field defaults for speed, acceleration and offsets.
        CDataMgr.GhostConfig.GetFieldByName("Add_Speed", out index);
        this.Add_Speed = CDataMgr.GhostConfig.GetData<int>(1, index);

        CDataMgr.GhostConfig.GetFieldByName("Speed", out index);
        this.Speed = CDataMgr.GhostConfig.GetData<int>(1, index);

        CDataMgr.GhostConfig.GetFieldByName("Dis_X", out index);
        this.Dis_X = CDataMgr.GhostConfig.GetData<int>(1, index);

        CDataMgr.GhostConfig.GetFieldByName("Dis_Y", out index);
        this.Dis_Y = CDataMgr.GhostConfig.GetData<int>(1, index);

        // The idle stand lasts between these many seconds; StandStatus multiplies both by 1000.
        this.Min_Time = 4;
        this.Max_Time = 8;


    }

    /// <summary>
    /// 跟随目标
    /// </summary>
    public ActionControl ActionControl
    {
        get { return m_CTargetAction; }
        set { m_CTargetAction = value; }
    }

    public bool Working
    {
        set { m_bWorking = value; }
    }

    public bool Visible
    {
        // Showing or hiding also toggles the GameObject and the working flag, so a hidden soul
        // skips Update entirely.
        set
        {
            if (m_sRender == null) m_sRender = this.GetComponent<SpriteRenderer>();
            m_sRender.visible = value;
            this.gameObject.active = value;
            m_bWorking = value;
        }
    }

    /// <summary>
    /// 灵魂ID
    /// </summary>
    public int Id
    {
        get { return m_iId; }
        set { m_iId = value; }
    }

    /// <summary>
    /// 灵魂名称
    /// </summary>
    public string Name
    {
        get { return m_sName; }
        set { m_sName = value; }
    }

    /// <summary>
    /// 灵魂颜色
    /// </summary>
    public string Color
    {
        get { return m_sColor; }
        set { m_sColor = value; }
    }

    /// <summary>
    /// 灵魂透明度
    /// </summary>
    public float Alpha
    {
        get { return m_fAlpha; }
        set { m_fAlpha = value; }
    }

    /// <summary>
    /// 灵魂移动速度
    /// </summary>
    public float Speed
    {
        get { return m_fSpeed; }
        set { m_fSpeed = value; }
    }

    /// <summary>
    /// 灵魂加速度
    /// </summary>
    public float Add_Speed
    {
        get { return m_fAdd_Speed; }
        set { m_fAdd_Speed = value; }
    }

    /// <summary>
    /// 灵魂资源名称(跑)
    /// </summary>
    public string Run
    {
        get { return m_sRun; }
        set { m_sRun = value; }
    }

    /// <summary>
    /// 灵魂资源名称(静站)
    /// </summary>
    public string Stand
    {
        get { return m_sStand; }
        set { m_sStand = value; }
    }

    /// <summary>
    /// 灵魂资源名称(动作)
    /// </summary>
    public string Action
    {
        get { return m_sAction; }
        set { m_sAction = value; }
    }

    /// <summary>
    /// 最小站立时间
    /// </summary>
    public int Min_Time
    {
        get { return m_iMin_Time; }
        set { m_iMin_Time = value; }
    }


    public int Max_Time
    {
        get { return m_iMax_Time; }
        set { m_iMax_Time = value; }
    }

    public float Radius
    {
        get { return m_fRadius; }
        set { m_fRadius = value; }
    }

    public float Dis_X
    {
        get { return m_fDis_X; }
        set { m_fDis_X = value; }
    }

    public float Dis_Y
    {
        get { return m_fDis_Y; }
        set { m_fDis_Y = value; }
    }

    private void Start()
    {
        // Components are fetched here only if an earlier setter has not already cached them.
        if (m_sAnimation == null) m_sAnimation = this.GetComponent<SpriteAnimation>();
        if (m_sRender == null) m_sRender = this.GetComponent<SpriteRenderer>();
        m_Range = LevelMgr.gMoveRange;//查找设置的活动范围

        // With a right edge of 2000, m_MaxX is 1600.
        m_MaxX = m_Range.right - 400f;
    }

    // Update is called once per frame
    private void Update()
    {
        if (!m_bWorking)
        {
            return;
        }
        if (m_CTargetAction != null)
        {
            // Only these target states drive following; while the target stands, the soul finishes
            // its current walk and then idles.
            if (m_CTargetAction.CurrStatus == ActionControl.STATE_ATTACK ||
                m_CTargetAction.CurrStatus == ActionControl.STATE_DROPMOVE ||
                m_CTargetAction.CurrStatus == ActionControl.STATE_UNDERATTACK ||
                m_CTargetAction.CurrStatus == ActionControl.STATE_BACKRUN ||
                m_CTargetAction.CurrStatus == ActionControl.STATE_SKILL ||
                m_CTargetAction.CurrStatus == ActionControl.STATE_RUN)
            {
                FollowMove();
            }
        }
        if (m_bMove)
        {
            float x = 0;
            float y = 0;
            float time = Time.deltaTime;
            // Speed grows by acceleration times frame time, up to m_fSpeed; Add_Speed 50 and a
            // 0.02 s frame add 1 unit per second each frame.
            m_fCurrSpeed += time * m_fAdd_Speed;
            if (m_fCurrSpeed > m_fSpeed) m_fCurrSpeed = m_fSpeed;
            x = m_fDirX * m_fCurrSpeed * time;
            y = m_fDirY * m_fCurrSpeed * time;
            // Each axis is clamped so the step ends on the stop point instead of passing it; with
            // x at 95, a stop at 100 and a step of 8, the step becomes 5.
            if (m_fDirX >= 0)
            {
                if (((this.transform.position.x + x) > m_vStopPoint.x))
                {
                    x = m_vStopPoint.x - this.transform.position.x;
                }
            }
            else
            {
                if ((this.transform.position.x + x) < m_vStopPoint.x)
                {
                    x = m_vStopPoint.x - this.transform.position.x;
                }
            }

            if (m_fDirY >= 0)
            {
                if (((this.transform.position.y + y) > m_vStopPoint.y))
                {
                    y = m_vStopPoint.y - this.transform.position.y;
                }
            }
            else
            {
                if ((this.transform.position.y + y) < m_vStopPoint.y)
                {
                    y = m_vStopPoint.y - this.transform.position.y;
                }
            }

            // A zero step on both axes means the stop point has been reached, which ends the walk
            // and frees the idle logic.
            if (Mathf.Approximately(x, 0) && Mathf.Approximately(y, 0))
            {
                m_bMove = false;
                m_bProcessing = false;
            }
            if (m_bMove)
            {
                // While the target runs, a soul already past the stop point in the target's facing
                // direction holds still this frame and loses its speed, instead of walking back.
                if (m_CTargetAction.CurrStatus == ActionControl.STATE_BACKRUN || m_CTargetAction.CurrStatus == ActionControl.STATE_RUN)
                {
                    if (m_CTargetAction.CurrDir().x > 0)
                    {
                        if (this.transform.position.x > m_vStopPoint.x)
                        {
                            x = 0;
                            y = 0;
                            m_fCurrSpeed = 0;
                        }
                    }
                    else if (m_CTargetAction.CurrDir().x < 0)
                    {
                        if (this.transform.position.x < m_vStopPoint.x)
                        {
                            x = 0;
                            y = 0;
                            m_fCurrSpeed = 0;
                        }
                    }
                }
            }


            // A finished walk switches straight into a timed stand.
            if (m_bMove) WalkStep(x, y);
            else StandStatus();


        }
        //判断处理状态
        if (m_bProcessing)
        {
            // Only stand (1) and action (3) states expire by time; a walk (2) stays in progress
            // until the stop point is reached.
            if (m_iCurrStatus == 1 || m_iCurrStatus == 3)
            {
                // Both values are server-time milliseconds; a state begun at 10000 with m_fTime
                // 5000 ends once the clock reads 15000.
                if (Client.GetServerTimeMills() - m_lBeginTime >= m_fTime) m_bProcessing = false;
            }
        }
        // A new idle state is chosen only when nothing is in progress and the target is standing.
        if (!m_bProcessing && m_CTargetAction.CurrStatus == ActionControl.STATE_STAND) Process();

    }

    /// <summary>
    /// Runs Start's setup on demand, fetching components and the move range before the first frame.
    /// </summary>
    public void Init()
    {
        Start();
    }

    /// <summary>
    /// 根据ghost配置表加载配置
    /// </summary>
    /// <param name="data"></param>
    public void LoadConfig(WDBData data, WDBSheetLine line)
    {
        // Null data or a null line leaves every setting unchanged.
        if (data == null || line == null) return;
        int index = 0;
        //加载actor表配置
        if (data.GetFieldByName("Actor", out index))
        {
            string asset = string.Empty;
            // The ghost row's Actor column holds an id into the Actor table, whose Stand, Run and
            // Action columns give asset paths; a missing actor row keeps the previous paths.
            int actorid = line.GetData<int>(index);
            WDBSheetLine actorLine = CDataMgr.Actor.GetData(actorid);
            if (actorLine != null)
            {
                if (CDataMgr.Actor.GetFieldByName("Stand", out index))
                {
                    asset = actorLine.GetData<string>(index);
                    this.Stand = asset;
                }
                if (CDataMgr.Actor.GetFieldByName("Run", out index))
                {
                    asset = actorLine.GetData<string>(index);
                    this.Run = asset;
                }
                if (CDataMgr.Actor.GetFieldByName("Action", out index))
                {
                    asset = actorLine.GetData<string>(index);
                    this.Action = asset;
                }
            }
            // With a target already set, the soul jumps to its stop point instead of walking in
            // from elsewhere, and FollowMove then records that point as the last one issued.
            if (m_CTargetAction != null)
            {

                this.transform.position = GetVStopPoint();
                FollowMove();
            }
            // The tint is applied only on this path, after the Actor column is found.
            SetColor(Color);            //设置灵魂颜色
        }
    }

    /// <summary>
    /// 加载所有资源
    /// </summary>
    public void LoadAllAsset()
    {
        // Each non-empty path is loaded and registered as a clip under its last path segment.
        if (!string.IsNullOrEmpty(m_sStand)) LoadAsset(m_sStand);
        if (!string.IsNullOrEmpty(m_sRun)) LoadAsset(m_sRun);
        if (!string.IsNullOrEmpty(m_sAction)) LoadAsset(m_sAction);
        // Clearing the current action forces PlayAction to start the stand clip even if it was
        // already recorded as playing.
        m_sCurrAction = string.Empty;
        PlayAction(m_sStand);
        ParticleEffectController pController = new ParticleEffectController(m_sAnimation);
        // MonsterID comes from the Ghost table row for this Id, and SoulControl maps it to the
        // actor id used for particle effects.
        int MonsterID = CDataMgr.Ghost.GetData<int>(this.Id, WDB_GhostField.MonsterID);
        pController.SetActorId(SoulControl.GetSoulActorId(MonsterID), null);
        FollowMove();
        UpdateDepth();
    }

    /// <summary>
    /// 玩家灵魂处理
    /// </summary>
    public void Process()
    {
        int index = UnityEngine.Random.Range(1, 2);
        switch (index)
        {
            case 1:
                StandStatus();
                break;
            case 2:
                ActionStatus();
                break;
        }
    }

    /// <summary>
    /// 站立状态
    /// </summary>
    public void StandStatus()
    {
        // Requires the animation and a stand path; otherwise nothing changes and m_bProcessing
        // stays false, so Update may call Process again on the next frame.
        if (m_sAnimation != null && m_sStand != null && m_sStand != string.Empty)
        {
            PlayAction(m_sStand);
            m_iCurrStatus = 1;
            // Faces the same way as the target.
            m_fDirX = m_CTargetAction.CurrDir().x;
            SetDir(m_fDirX, m_fDirY);
            m_lBeginTime = Client.GetServerTimeMills();
            // Integer Random.Range excludes its maximum, so with 4 and 8 the stand lasts 4000 to
            // 7999 ms.
            m_fTime = UnityEngine.Random.Range(m_iMin_Time * 1000, m_iMax_Time * 1000);
            m_fCurrSpeed = 0;
            m_bProcessing = true;
        }
    }

    /// <summary>
    /// 执行动作状态
    /// </summary>
    public void ActionStatus()
    {
        if (m_sAnimation != null && m_sStand != null && m_sAction != string.Empty)
        {
            PlayAction(m_sAction);
            m_iCurrStatus = 3;
            m_fDirX = 1.0f;
            // Faces toward the target: left when the target is further left, otherwise right.
            if (m_CTargetAction.gameObject.transform.position.x < this.transform.position.x) m_fDirX = -1.0f;
            SetDir(m_fDirX, m_fDirY);
            m_lBeginTime = Client.GetServerTimeMills();
            // The animation state is looked up once and cached for later actions; the timer is the
            // clip length in seconds times 1000.
            if (m_SpriteAnimationState == null) m_SpriteAnimationState = m_sAnimation[m_sAction];
            m_fTime = m_SpriteAnimationState.length * 1000;
            m_bProcessing = true;
        }
    }

    /// <summary>
    /// 执行动作
    /// </summary>
    /// <param name="action"></param>
    public void PlayAction(string action)
    {
        // Skipping an action that is already current keeps repeated calls from restarting the
        // clip.
        if (m_sAnimation != null && m_sCurrAction != action)
        {
            m_sAnimation.Stop();
            // LoadAsset registers clips under the last path segment, so the path is converted the
            // same way here.
            string name = GetName(action);
            m_sAnimation.Play(name);
            m_sCurrAction = action;
        }
    }

    /// <summary>
    /// 行走
    /// </summary>
    /// <param name="fx">x坐标</param>
    /// <param name="fy">y坐标</param>
    public Vector3 WalkStep(float fx, float fy)
    {
        // After the translation the depth is refreshed for the new position.
        this.transform.Translate(fx, fy, 0);
        UpdateDepth();
        return this.transform.position;
    }

    /// <summary>
    /// 跟随移动
    /// </summary>
    public void FollowMove()
    {
        if (m_CTargetAction != null)
        {
            m_vStopPoint = GetVStopPoint();

            // A new walk starts only when the stop point moves at least 10 units on either axis
            // from the last one; from an old x of 100, a new x of 108 is ignored while 110 starts
            // a walk.
            if (m_fOldX - 10 >= m_vStopPoint.x || m_fOldX + 10 <= m_vStopPoint.x ||
                m_fOldY - 10 >= m_vStopPoint.y || m_fOldY + 10 <= m_vStopPoint.y)
            {
                m_fOldX = m_vStopPoint.x;
                m_fOldY = m_vStopPoint.y;
                Move(m_vStopPoint);
            }
        }
    }

    public Vector3 GetVStopPoint()
    {
        Vector3 v = Vector3.zero;
        if (m_CTargetAction != null)
        {
            v = m_CTargetAction.gameObject.transform.position;
            // The soul stays on the side opposite the target's facing; with the target at (1000,
            // 200) facing right, Dis_X 80 and Dis_Y 30, the point is (920, 230) before the limits.
            if (m_CTargetAction.CurrDir().x > 0) v.x = v.x - m_fDis_X;
            else v.x = v.x + m_fDis_X;
            if (LimitMax && v.x > m_MaxX) v.x = m_MaxX;
            v.y = v.y + m_fDis_Y;
        }
        // ClampPosInCurOrder on the followed ActionControl adjusts both coordinates in place
        // before the point is returned.
        this.ActionControl.ClampPosInCurOrder(ref v.x, ref v.y);
        return v;
    }

    /// <summary>
    /// 移动
    /// </summary>
    /// <param name="stopPoint"></param>
    public void Move(Vector3 stopPoint)
    {
        // Without the animation, a run path or a positive top speed, no walk starts.
        if (m_sAnimation != null && m_sRun != null && m_sRun != string.Empty && m_fSpeed > 0)
        {
            PlayAction(m_sRun);
            float dx = stopPoint.x - this.transform.position.x;
            float dy = stopPoint.y - this.transform.position.y;
            // Direction is the unit vector to the stop point; 30 right and 40 up gives distance 50
            // and direction (0.6, 0.8), and zero distance gives (0, 0).
            float dist = Mathf.Sqrt(dx * dx + dy * dy);        //获得方向分量
            m_fDirX = dist == 0 ? 0 : dx / dist;                 //X方向分量
            m_fDirY = dist == 0 ? 0 : dy / dist;                 //Y方向分量
            // The cap changes only the stored stop point; the direction has already been computed
            // toward the uncapped one.
            if (LimitMax)
            {
                if (stopPoint.x > m_MaxX) stopPoint = new Vector3(m_MaxX, stopPoint.y, stopPoint.z);
            }
            m_vStopPoint = stopPoint;                       //设置停止位置
            SetDir(m_fDirX, m_fDirY);                       //设置方向
            m_bMove = true;                                 //开始移动
            m_iCurrStatus = 2;                              //当前状态为行走状态
            m_lBeginTime = Client.GetServerTimeMills();     //把当前时间记下来
        }
    }

    /// <summary>
    /// 设置精灵的方向
    /// </summary>
    /// <param name="fx">X方向</param>
    /// <param name="fy">Y方向</param>
    public void SetDir(float fx, float fy)
    {

        // A zero vector keeps the current facing.
        if (Mathf.Approximately(fx, 0.0F) && Mathf.Approximately(fy, 0.0F)) return;

        if (m_sRender == null) m_sRender = this.GetComponent<SpriteRenderer>();
        // Facing comes from the m_fDirX field, which every caller in this class passes as fx; a
        // zero x leaves the scale unchanged.
        if (m_fDirX > 0)  //RollRight Dir
            m_sRender.localScale = m_v2Right;
        else if (m_fDirX < 0)  //RollLeft Dir
            m_sRender.localScale = m_v2Left;

    }

    protected void UpdateDepth()
    {
        if (m_sRender == null) m_sRender = this.GetComponent<SpriteRenderer>();
        if (m_sRender != null)
        {
            // The move range is read again on each call, so the current LevelMgr.gMoveRange is
            // always used.
            m_Range = LevelMgr.gMoveRange;//查找设置的活动范围
            DepthRangeDefine.UpdateMovableObjectDepth(m_sRender, m_Range);
        }
    }

    private string GetName(string name)
    {
        // The separator array is built once and reused.
        if (m_cSpilt == null)
        {
            m_cSpilt = new char[1];
            m_cSpilt[0] = '/';
        }
        if (name != null && name != string.Empty)
        {
            // Returns the part after the last slash, so "ghost/run" gives "run"; a path without a
            // slash is returned whole, and null or empty gives null.
            string[] segments = name.Split(m_cSpilt);
            if (segments != null && segments.Length > 0)
            {
                return segments[segments.Length - 1];
            }
        }
        return null;
    }

    private string LoadAsset(string asset)
    {
        if (asset != null && asset != string.Empty)
        {
            if (m_sAnimation == null) m_sAnimation = this.GetComponent<SpriteAnimation>();
            // The clip is loaded through the bundle manager from its download path; a result that
            // is not a SpriteAnimationClip becomes null and adds nothing.
            SpriteAnimationClip animationClip = Singleton<Client>.Instance.BundleManager.LoadBundleResource(BundleManager.GetDownLoadAssetPath(asset), string.Empty, true, typeof(UnityEngine.Object)) as SpriteAnimationClip;
            if (animationClip != null)
            {
                string name = GetName(asset);
                m_sAnimation.AddClip(animationClip, name);
                return name;
            }
        }
        return null;
    }

    /// <summary>
    /// Paths are listed in stand, run, action order, leaving out empty ones.
    /// </summary>
    public List<string> GetAllAsset()
    {
        List<string> lstAssets = new List<string>();
        if (m_sStand != null && m_sStand != string.Empty) lstAssets.Add(m_sStand);
        if (m_sRun != null && m_sRun != string.Empty) lstAssets.Add(m_sRun);
        if (m_sAction != null && m_sAction != string.Empty) lstAssets.Add(m_sAction);
        return lstAssets;
    }

    private void SetColor(string scolor)
    {
        // Only a six-character hex string is applied: "FF8000" gives red 1, green 128/255 and blue
        // 0, with alpha from Alpha; Convert.ToInt32 throws FormatException on non-hex digits.
        if (scolor != null && scolor.Length == 6)
        {
            string r = scolor.Substring(0, 2);
            string g = scolor.Substring(2, 2);
            string b = scolor.Substring(4, 2);
            if (m_sRender == null) m_sRender = this.GetComponent<SpriteRenderer>();
            Color color = new Color(Convert.ToInt32(r, 16) / 255f, Convert.ToInt32(g, 16) / 255f, Convert.ToInt32(b, 16) / 255f);
            color.a = Alpha;
            m_sRender.color = color;
        }
    }

    /// <summary>
    /// 删除所有数据
    /// </summary>
    public void DestoryAll()
    {
        // References are dropped before the GameObject is destroyed at the end of the frame.
        m_CTargetAction = null;
        m_cSpilt = null;
        m_sAnimation = null;
        m_sRender = null;
        m_SpriteAnimationState = null;
        GameObject.Destroy(this.gameObject);
    }
}
