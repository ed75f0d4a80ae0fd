/*
 * Drives a sprite-animated companion that trails an ActionControl target. Update watches the
 * target's CurrStatus, and for the moving statuses FollowMove works out a stop point beside the
 * target and Move starts a run toward it. Each frame the run speeds up to Speed and is clamped on
 * each axis so it cannot pass the stop point. On arrival StandStatus plays the stand clip and
 * starts a random wait. Clips are registered under the last segment of their asset path, so
 * LoadAllAsset must run after Stand, Run and Action are set, and before PlayAction can find them.
 */
using UnityEngine;
using System.Collections.Generic;
using EasyMotion2D;
using System.Reflection;
using System;

public class FairyControl : MonoBehaviour
{
    private int m_iId;
    private string m_sName;
    private string m_sColor;
    private float m_fAlpha;
    /// <summary>
    /// Current run speed. Each moving frame it grows by m_fAdd_Speed per second until it reaches
    /// m_fSpeed, and StandStatus and the overshoot check set it back to 0.
    /// </summary>
    protected float m_fCurrSpeed;
    private int m_iMin_Time;
    private int m_iMax_Time;
    private float m_fRadius;
    private float m_fDis_X;
    private float m_fDis_Y;
    protected ActionControl m_CTargetAction;
    private int m_iCurrStatus; // 1: 站立 2: 移动 3: 动作 
    /// <summary>
    /// Separator array for GetName, created on first use with the single character '/'.
    /// </summary>
    private char[] m_cSpilt;

    /// <summary>
    /// Upper limit on m_fCurrSpeed, in world units per second; Move does nothing while it is 0 or
    /// less.
    /// </summary>
    private float m_fSpeed = 200f;
    /// <summary>
    /// Acceleration in units per second squared. With 50 and a 0.02 s frame the speed rises by 1
    /// per frame, so it reaches the 200 cap 4 seconds after starting from rest.
    /// </summary>
    private float m_fAdd_Speed = 50f;

    protected string m_sRun = string.Empty;
    protected string m_sStand = string.Empty;
    protected string m_sAction = string.Empty;
    protected string m_sBefore = string.Empty;
    protected string m_sAfter = string.Empty;
    
    private SpriteAnimation m_sAnimation;
    protected SpriteRenderer m_sRender;
    private SpriteAnimationState m_SpriteAnimationState;

    /// <summary>
    /// Set through Working or Visible. While false, Update only checks whether the target is active
    /// and does no following or moving.
    /// </summary>
    private bool m_bWorking;
    /// <summary>
    /// Length in seconds of the current stand wait or action, measured from m_lBeginTime.
    /// </summary>
    private float m_fTime;
    private float m_lBeginTime;
    private bool m_bMove;
    /// <summary>
    /// Unit direction of the current run, set by Move. StandStatus overwrites the x part with the
    /// target's facing.
    /// </summary>
    private float m_fDirX;
    private float m_fDirY;
    /// <summary>
    /// 范围
    /// </summary>
    protected MoveRange m_Range;
    /// <summary>
    /// Last stop point that FollowMove passed to Move. A new stop point within 10 units of it on
    /// both axes is ignored.
    /// </summary>
    private float m_fOldX;
    private float m_fOldY;
    /// <summary>
    /// Path of the clip now playing. PlayAction compares against it so the same action is not
    /// restarted every frame.
    /// </summary>
    private string m_sCurrAction;
    /// <summary>
    /// Marks a stand wait or action that is still running. Update calls Process only once this is
    /// false and the target's CurrStatus is 1.
    /// </summary>
    private bool m_bProcessing;
    /// <summary>
    /// Renderer scales that mirror the sprite horizontally: an x of -1 faces left and 1 faces
    /// right.
    /// </summary>
    private Vector2 m_v2Left = new Vector2(-1f,1f);
    private Vector2 m_v2Right = new Vector2(1f, 1f);
    /// <summary>
    /// Destination of the current run. Update clamps each step so the fairy never passes it on
    /// either axis.
    /// </summary>
    private Vector3 m_vStopPoint = Vector3.zero;
    protected float m_MaxX;
    /// <summary>
    /// When true, GetVStopPoint and Move pull any stop point beyond m_MaxX back to it.
    /// </summary>
    public bool LimitMax = false;

    // Use this for initialization
    void Start()
    {
        // Init must run first so that m_Range is set before its right edge is read.
        Init();
        m_MaxX = m_Range.right;//整个地图最右边
    }

    /// <summary>
    /// Caches the animation and renderer components only when they are not already set, and always
    /// refreshes m_Range from LevelMgr.gMoveRange.
    /// </summary>
    public void Init()
    {
        if (m_sAnimation == null)
            m_sAnimation = GetComponent<SpriteAnimation>();
        if (m_sRender == null)
            m_sRender = GetComponent<SpriteRenderer>();

        m_Range = LevelMgr.gMoveRange;
    }

    void Update()
    {
        if (m_CTargetAction != null)
        {
            // An inactive target clears this fairy's clips and deactivates its GameObject. The
            // check comes before the m_bWorking gate, so it applies even when the fairy is not
            // working.
            if (m_CTargetAction.gameObject.activeInHierarchy == false)
            {
                EmptyFairy();
                GameObjectOperator.SetGameObjectUnActive(gameObject);
                return;
            }
        }

        if (!m_bWorking)
            return; 

        if (m_CTargetAction != null)
        {
            // Any target status from 2 to 7 asks for a follow. FollowMove ignores small changes of
            // the stop point, so calling it every frame does not re-issue Move every frame.
            if (m_CTargetAction.CurrStatus == 4 || m_CTargetAction.CurrStatus == 7
            || m_CTargetAction.CurrStatus == 6 || m_CTargetAction.CurrStatus == 3
                || m_CTargetAction.CurrStatus == 5
                || m_CTargetAction.CurrStatus == 2)
            {
                FollowMove();
            }
        }
        if (m_bMove)
        {
            float fx = 0f;
            float fy = 0f;

            float fTimeDelta = Time.deltaTime;

            // Accelerate, then cap. With speed 190, Add_Speed 50 and a 0.25 s frame the speed
            // would reach 202.5, and it is cut back to an m_fSpeed of 200.
            m_fCurrSpeed += fTimeDelta * m_fAdd_Speed;
            if (m_fCurrSpeed > m_fSpeed)
                m_fCurrSpeed = m_fSpeed;

            // The step is direction times speed times frame time; for example, direction (0.6,
            // 0.8) at speed 100 over 0.1 s gives (6, 8).
            fx = m_fDirX * m_fCurrSpeed * fTimeDelta;
            fy = m_fDirY * m_fCurrSpeed * fTimeDelta;

            // If this step would cross the stop point on x, it is shortened to land exactly on it.
            // A zero direction counts as moving right.
            if ((m_fDirX >= 0f && transform.position.x + fx > m_vStopPoint.x) ||
                (m_fDirX < 0f && transform.position.x + fx < m_vStopPoint.x))
            {
                fx = m_vStopPoint.x - transform.position.x;
            }


            if (m_fDirY >= 0f && transform.position.y + fy > m_vStopPoint.y ||
                (m_fDirY < 0f && transform.position.y + fy < m_vStopPoint.y))
            {
                fy = m_vStopPoint.y - transform.position.y;
            }


            // When both remaining steps are near zero the stop point has been reached, so movement
            // and any running wait end here.
            if (Mathf.Approximately(fx, 0f) && Mathf.Approximately(fy, 0f))
            {
                m_bMove = false;
                m_bProcessing = false;
            }

			if (m_bMove == true )
			{
	            // While the target is in status 2 or 3, a fairy that is already past the stop
	            // point in the target's facing direction holds still for this frame and loses its
	            // speed instead of walking back.
	            if (m_CTargetAction.CurrStatus == 3 || m_CTargetAction.CurrStatus == 2)
                {
                    if ((m_CTargetAction.CurrDir().x > 0f && transform.position.x > m_vStopPoint.x) || 
                        (m_CTargetAction.CurrDir().x < 0f && transform.position.x < m_vStopPoint.x))
                    {
                        fx = 0;
                        fy = 0;
                        m_fCurrSpeed = 0;
                    }
                }
			}

            // Arrival falls through to StandStatus in the same frame. This happens only once,
            // because m_bMove stays false afterwards.
            if (m_bMove)
            {
                WalkStep(fx, fy);
            }
            else
            {
                StandStatus();
            }
        }

        if (m_bProcessing)
        {
            // Only stand waits (status 1) and actions (status 3) time out; during a run (status 2)
            // m_bProcessing is left alone.
            if (m_iCurrStatus == 1 || m_iCurrStatus == 3)
            {
                if (Time.time - m_lBeginTime >= m_fTime)
                    m_bProcessing = false;
            }
        }

        if (m_CTargetAction != null && m_bProcessing == false && m_CTargetAction.CurrStatus == 1)
        {
            Process();
        }
    }
    public ActionControl ActionControl
    {
        get { return m_CTargetAction; }
        set { m_CTargetAction = value; }
    }

    /// <summary>
    /// 处理等待
    /// </summary>
    public void Process()
    {
    }

    /// <summary>
    /// 站着
    /// </summary>
    public void StandStatus()
    {
        // Needs an animation component and a non-empty stand path; otherwise no state changes.
        if (m_sAnimation != null && m_sStand != null && m_sStand != string.Empty)
        {         
            PlayAction(m_sStand);
            m_iCurrStatus = 1;
            // Faces the same way as the target, while m_fDirY keeps its value from the last run.
            m_fDirX = m_CTargetAction.CurrDir().x;
            SetDir(m_fDirX, m_fDirY);
            m_lBeginTime = Time.time;
            // Random.Range with int arguments leaves out the maximum. Min_Time 4 and Max_Time 8
            // give a wait of 4, 5, 6 or 7 seconds, and equal values give exactly that value.
            m_fTime = UnityEngine.Random.Range(m_iMin_Time, m_iMax_Time);
            // Speed is reset so the next run starts from rest and speeds up again.
            m_fCurrSpeed = 0f;

            m_bProcessing = true;
        }
    }

    /// <summary>
    /// 动作状态
    /// </summary>
    public void ActionStatus()
    {
        if (m_sAnimation != null && m_sStand != null && m_sAction != string.Empty)
        {
            PlayAction(m_sAction);
            m_iCurrStatus = 3;
            // Turns toward the target: x is -1 when the target is to the left, otherwise 1.
            m_fDirX = 1f;
            if(m_CTargetAction.gameObject.transform.position.x < transform.position.x)
            {
                m_fDirX = -1f;
            }
            SetDir(m_fDirX, m_fDirY);
            m_lBeginTime = Time.time;
            // The animation state is looked up on the first call and kept. Its length sets how
            // long the action counts as processing.
            if (m_SpriteAnimationState == null)
                m_SpriteAnimationState = m_sAnimation[m_sAction];
            m_fTime = m_SpriteAnimationState.length;
            m_bProcessing = true;
        }
    }

    /// <summary>
    /// 播放动作
    /// </summary>
    /// <param name="action"></param>
    public void PlayAction(string action)
    {
        if (m_sAnimation != null)
        {
            // The clip switches only on a new path. It is played by the last segment of that path,
            // which is the name LoadAsset registered it under.
            if (m_sCurrAction != action)
            {
                m_sAnimation.Stop();
                string name = GetName(action);
                m_sAnimation.Play(name);
                // 在数据更改，动画切换后，需要注意以下步骤：
                m_sAnimation.CalculateData();
                m_sRender.DoApply();

                m_sCurrAction = action;
            }
            
        }
    }

    /// <summary>
    /// 走路
    /// </summary>
    /// <param name="fx"></param>
    /// <param name="fy"></param>
    public Vector3 WalkStep(float fx, float fy)
    {
        // The z argument of 0 keeps the object in its plane on every step.
        transform.Translate(fx, fy, 0);
        // Depth is refreshed after each step through UpdateDepth, which subclasses may override.
        UpdateDepth();
        return transform.position;
    }

    /// <summary>
    /// 跟随移动
    /// </summary>
    public void FollowMove()
    {
        if (m_CTargetAction != null)
        {           
            m_vStopPoint = GetVStopPoint();
            // 假如时间和距离剩余差10个像素，则不移动 
            if (m_fOldX - 10f < m_vStopPoint.x && m_fOldX + 10f > m_vStopPoint.x
                && m_fOldY - 10f < m_vStopPoint.y && m_fOldY + 10f > m_vStopPoint.y)
            {
                return;
            }
            // Example: with a last point of (100, 50), a new point of (105, 52) is ignored, while
            // (111, 50) is stored here and sent to Move. A difference of exactly 10 on an axis
            // counts as outside.
            m_fOldX = m_vStopPoint.x;
            m_fOldY = m_vStopPoint.y;
            Move(m_vStopPoint);
        }

    }

    /// <summary>
    /// 直接跟到目标后边
    /// </summary>
    public void FollowDirect()
    {
        if (m_CTargetAction != null)
        {
            // Jumps onto the target's own position, not the offset stop point. It makes that
            // position the stop point too, so a run in progress has nothing left to cover.
            m_vStopPoint = m_CTargetAction.transform.position;
            transform.position = m_CTargetAction.transform.position;
            UpdateDepth();
        }
    }

    /// <summary>
    /// Returns the zero vector when there is no target. Example: a target at (500, 300) facing
    /// right, with Dis_X 80, Dis_Y 20 and y scale 1, gives (420, 320); facing left gives x 580, and
    /// a y scale of -1 gives y 280.
    /// </summary>
    public Vector3 GetVStopPoint()
    {
        Vector3 vp = Vector3.zero;
        if (m_CTargetAction != null)
        {
            vp = (m_CTargetAction.gameObject).transform.position;
            // A facing x of exactly 0 is treated as left, so the offset is added.
            if (m_CTargetAction.CurrDir().x > 0f)
            {
                vp.x = vp.x - m_fDis_X;
            }
            else
            {
                vp.x = vp.x + m_fDis_X;
            }

            if (LimitMax)
            {
                //这边限制不超过主角
                if (vp.x > m_MaxX) 
                {
                    vp.x = m_MaxX;
                }
            }

            // Only the y offset is multiplied by the target's y scale, not the target's position.
            vp.y = vp.y + m_fDis_Y * m_CTargetAction.gameObject.transform.localScale.y;
        }
        return vp;
    }

    public void Move(Vector3 stopPoint)
    {
        if (m_sAnimation != null)
        {
            // Does nothing unless there is an animation component, a non-empty run path and a
            // positive Speed.
            if (m_sRun != null && m_sRun != string.Empty && m_fSpeed > 0f)
            {              
                PlayAction(m_sRun);
                float fXDis = stopPoint.x - transform.position.x;
                float fYDis = stopPoint.y - transform.position.y;
                // Normalizes the offset. From (0, 0) to (30, 40) the distance is 50 and the
                // direction is (0.6, 0.8); a zero distance gives the direction (0, 0).
                float fDis = Mathf.Sqrt(fXDis * fXDis + fYDis * fYDis);
                m_fDirX = fDis == 0 ? 0 : fXDis / fDis;
                m_fDirY = fDis == 0 ? 0 : fYDis / fDis;

                // The direction above comes from the unclamped point. Only the stored destination
                // is pulled back to m_MaxX, and Update's per-axis clamp stops x there.
                if (LimitMax)
                {
                    if (stopPoint.x > m_MaxX)
                    {
                        stopPoint = new Vector3(m_MaxX, stopPoint.y, stopPoint.z);
                    }
                }

                m_vStopPoint = stopPoint;
                SetDir(m_fDirX, m_fDirY);
                m_bMove = true;
                m_iCurrStatus = 2;
                // The run starts at the current m_fCurrSpeed, which is 0 after a stand and
                // otherwise carries over.
                m_lBeginTime = Time.time;
               
            }
        }
    }

    /// <summary>
    /// 设置方向
    /// </summary>
    /// <param name="fx"></param>
    /// <param name="fy"></param>
    public void SetDir(float fx, float fy)
    {
        // A zero vector leaves the facing unchanged.
        if (Mathf.Approximately(fx, 0f) && Mathf.Approximately(fy, 0f))
            return;

        if (m_sRender == null)
            m_sRender = GetComponent<SpriteRenderer>();
        
        // The flip follows the sign of the m_fDirX field, which each caller sets before passing it
        // in. An x of exactly 0 keeps the current scale.
        if(m_fDirX > 0f)
        {
            m_sRender.localScale = m_v2Right;
        }
        else if (m_fDirX < 0f)
        {
            m_sRender.localScale = m_v2Left; 
        }
    }

    public virtual void UpdateDepth()
    {
        if (m_sRender == null)
            m_sRender = GetComponent<SpriteRenderer>();

        if (m_sRender != null)
        {
            m_Range = LevelMgr.gMoveRange;
            DepthRangeDefine.UpdateMovableObjectDepth(m_sRender, m_Range);
            // This class places itself 2 below the depth that UpdateMovableObjectDepth set; the
            // subclasses that override this method leave out that offset.
            m_sRender.depth -= 2;
        }
    }

    public bool Working
    {
        set
           {
               m_bWorking = value;
           }
    }

    public bool Visible
    {
        set
        {
            // Showing also activates the GameObject and turns on working, while hiding deactivates
            // it and stops the per-frame logic.
            if (m_sRender == null)
                m_sRender = GetComponent<SpriteRenderer>();
            m_sRender.visible = value;
            gameObject.SetActive(value);
            m_bWorking = value;
        }
    }
    /// <summary>
    /// ID
    /// </summary>
    public int Id
    {
        get { return m_iId; }
        set { m_iId = value; }
    }
    /// <summary>
    /// 名称
    /// </summary>
    public string Name
    {
        get { return m_sName; }
        set { m_sName = value; }
    }
    /// <summary>
    /// 颜色
    /// </summary>
    public string Color
    {
        get { return m_sColor; }
        set { m_sColor = value; }
    }
    /// <summary>
    /// 透明度
    /// </summary>
    public float Alpha
    {
        get { return m_fAlpha; }
        set { m_fAlpha = value; }
    }
    /// <summary>
    /// 移动速度
    /// </summary>
    public float Speed
    {
        get { return m_fSpeed; }
        set { m_fSpeed = value; }
    }

    public float Add_Speed
    {
        get { return m_fAdd_Speed; }
        set { m_fAdd_Speed = value; }
    }
    /// <summary>
    /// 奔跑
    /// </summary>
    public string Run
    {
        get { return m_sRun; }
        set { m_sRun = value; }
    }
    /// <summary>
    /// 静止
    /// </summary>
    public string Stand
    {
        get { return m_sStand; }
        set { m_sStand = value; }
    }
    /// <summary>
    /// 动作
    /// </summary>
    public string Action
    {
        get { return m_sAction; }
        set { m_sAction = value; }
    }
    /// <summary>
    /// 动作前装备
    /// </summary>
    public string Before
    {
        get { return m_sBefore; }
        set { m_sBefore = value; }
    }
    /// <summary>
    /// 动作后装备
    /// </summary>
    public string After
    {
        get { return m_sAfter; }
        set { m_sAfter = value; }
    }
    /// <summary>
    /// 最小站立时间
    /// </summary>
    public int Min_Time
    {
        get { return m_iMin_Time; }
        set { m_iMin_Time = value; }
    }
    /// <summary>
    /// 最大站立时间
    /// </summary>
    public int Max_Time
    {
        get { return m_iMax_Time; }
        set { m_iMax_Time = value; }
    }
    /// <summary>
    /// 范围
    /// </summary>
    public float Radius
    {
        get { return m_fRadius; }
        set { m_fRadius = value; }
    }
    /// <summary>
    /// X轴距离
    /// </summary>
    public float Dis_X
    {
        get { return m_fDis_X; }
        set { m_fDis_X = value; }
    }
    /// <summary>
    /// Y轴距离
    /// </summary>
    public float Dis_Y
    {
        get { return m_fDis_Y; }
        set { m_fDis_Y = value; }
    }

    /// <summary>
    /// 获取名称
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    private string GetName(string name)
    {
        if (m_cSpilt == null)
        {
            m_cSpilt = new char[1];
            m_cSpilt[0] = '/';
        }

        // Returns the text after the last '/'. "fairy/anim/stand" gives "stand", a name without
        // '/' comes back whole, and null or empty input gives null.
        if (name != null && name != string.Empty)
        {
            string[] spilts = name.Split(m_cSpilt);
            if (spilts != null && spilts.Length > 0)
            {
                return spilts[spilts.Length - 1];
            }
        }
        return null;
    }
    public string LoadAsset(string asset)
    {
        if (asset != null && asset != string.Empty)
        {
            if (m_sAnimation == null)
                m_sAnimation = GetComponent<SpriteAnimation>();
            // The clip is fetched from the bundle manager by its download path. A missing or
            // non-clip resource leaves the animation unchanged, and the method returns null.
            SpriteAnimationClip cClip = Singleton<Client>.Instance.BundleManager.LoadBundleResource(BundleManager.GetDownLoadAssetPath(asset), string.Empty, true, typeof(UnityEngine.Object)) as SpriteAnimationClip;
            if (cClip != null)
            {
                string name = GetName(asset);
                // Registered under the short name so that PlayAction, which also shortens the
                // path, can find it.
                m_sAnimation.AddClip(cClip, name);
                return name;
            }
        }
        return null;
    }

    public string LoadAsset(string actionAsset, string beforeAsset, string afterAsset)
    {
        if (!string.IsNullOrEmpty(actionAsset))
        {
            if (m_sAnimation == null)
                m_sAnimation = GetComponent<SpriteAnimation>();
            SpriteAnimationClip cClip = Singleton<Client>.Instance.BundleManager.LoadBundleResource(BundleManager.GetDownLoadAssetPath(actionAsset), string.Empty, true, typeof(UnityEngine.Object)) as SpriteAnimationClip;
            EquipAsset beforeEquip = string.IsNullOrEmpty(beforeAsset) ? null : Singleton<Client>.Instance.BundleManager.LoadBundleResource(BundleManager.GetDownLoadAssetPath(beforeAsset), string.Empty, true, typeof(UnityEngine.Object)) as EquipAsset;
            EquipAsset afterEquip = string.IsNullOrEmpty(afterAsset) ? null : Singleton<Client>.Instance.BundleManager.LoadBundleResource(BundleManager.GetDownLoadAssetPath(afterAsset), string.Empty, true, typeof(UnityEngine.Object)) as EquipAsset;
            // All three resources are needed. If any of them is missing nothing is registered and
            // null is returned, even when the clip itself loaded.
            if (cClip != null && beforeEquip != null && afterEquip != null)
            {
                string name = GetName(actionAsset);
                // The sprite replacement is applied to the clip returned by Duplicate, and that
                // clip is registered under the action's short name.
                SpriteAnimationClip cloneClip = SpriteAnimationClip.Duplicate(cClip, true);
                Equip.ReplaceSpriteInClipKeyframe(cloneClip, afterEquip.m_Sprites, beforeEquip);
                m_sAnimation.AddClip(cloneClip, name);
                return name;
            }
        }
        return null;
    }

    public List<string> GetAllAsset()
    {
        // Order is stand, run, action, before, after. Empty entries are skipped and repeated paths
        // are kept.
        List<string> cResult = new List<string>();
        if (m_sStand != null && m_sStand != string.Empty)
        {
            cResult.Add(m_sStand);
        }
        if (m_sRun != null && m_sRun != string.Empty)
        {
            cResult.Add(m_sRun);
        }
        if (m_sAction != null && m_sAction != string.Empty)
        {
            cResult.Add(m_sAction);
        }
        if (m_sBefore != null && m_sBefore != string.Empty)
        {
            cResult.Add(m_sBefore);
        }
        if (m_sAfter != null && m_sAfter != string.Empty)
        {
            cResult.Add(m_sAfter);
        }

        return cResult;
    }

    public virtual void LoadAllAsset()
    {
        if (m_sAnimation != null)
        {
            // Existing clips are stopped and removed first, so only the clips loaded below remain.
            m_sAnimation.StopAll();
            m_sAnimation.Clear();
        }

        // Equipment variants need both Before and After; if either is empty, the plain clips are
        // loaded instead.
        if (string.IsNullOrEmpty(m_sBefore) || string.IsNullOrEmpty(m_sAfter))
        {
            if (m_sStand != null && m_sStand != string.Empty)
            {
                LoadAsset(m_sStand);
            }
            if (m_sRun != null && m_sRun != string.Empty)
            {
                LoadAsset(m_sRun);
            }
            if (m_sAction != null && m_sAction != string.Empty)
            {
                LoadAsset(m_sAction);
            }
        }
        else
        {
            if (m_sStand != null && m_sStand != string.Empty)
            {
                LoadAsset(m_sStand, m_sBefore, m_sAfter);
            }
            if (m_sRun != null && m_sRun != string.Empty)
            {
                LoadAsset(m_sRun, m_sBefore, m_sAfter);
            }
            if (m_sAction != null && m_sAction != string.Empty)
            {
                LoadAsset(m_sAction, m_sBefore, m_sAfter);
            }
        }
        // Cleared because the old clips are gone. Without this, PlayAction would skip the stand
        // clip when its path matches the previous one.
        m_sCurrAction = string.Empty;
        PlayAction(m_sStand);
        // Asks for a follow once the clips exist. It is skipped if the stop point is within 10
        // units of the last one.
        FollowMove();
    }

    /// <summary>
    /// 设置颜色
    /// </summary>
    /// <param name="scolor"></param>
    public void SetColor(string scolor)
    {
        // Expects six hex digits: "FF8000" gives red 1, green 128/255 (about 0.502) and blue 0.
        // Any other length, such as "0", leaves the color unchanged, and non-hex characters make
        // Convert.ToInt32 throw FormatException.
        if (scolor != null && scolor.Length == 6)
        {
            string r = scolor.Substring(0, 2);
            string g = scolor.Substring(2, 2);
            string b = scolor.Substring(4, 2);
            if (m_sRender == null)
                m_sRender = GetComponent<SpriteRenderer>();
            Color cColor = new Color((Convert.ToInt32(r, 16) / 255.0f), (Convert.ToInt32(g, 16) / 255.0f), (Convert.ToInt32(b, 16) / 255.0f));
            // Opacity comes from the Alpha property, not from the string.
            cColor.a = Alpha;
            m_sRender.color = cColor;
        }
    }


    public virtual void LoadConfig( WDBData data, WDBSheetLine line)
    {
        if (data != null && line != null)
        {
            // Every public property, including inherited ones such as name and tag, is filled when
            // GetFieldByName finds a column for its name.
            PropertyInfo[] propertys = this.GetType().GetProperties();
            int iKey = 0;
            foreach (PropertyInfo item in propertys)
            {
                if (data.GetFieldByName(item.Name, out iKey))
                {
                    object objValue = line.GetData(iKey);
                    // Only float, double, int and string properties are converted. Others, such as
                    // the bool Visible and Working, are skipped even if a column matches.
                    if (item.PropertyType == typeof(float))
                    {
                        item.SetValue(this, Convert.ToSingle(objValue), null);
                    }
                    else if (item.PropertyType == typeof(double))
                    {
                        item.SetValue(this, Convert.ToDouble(objValue), null);
                    }
                    else if (item.PropertyType == typeof(int))
                    {
                        item.SetValue(this, Convert.ToInt32(objValue), null);
                    }
                    else if (item.PropertyType == typeof(string))
                    {
                        item.SetValue(this, Convert.ToString(objValue), null);
                    }
                }
            }

            // Once the values are loaded, the fairy is placed at its stop point at once and a
            // follow is requested; the color is then applied from the loaded Color.
            if (m_CTargetAction != null)
            {
                transform.position = GetVStopPoint();
                FollowMove();
            }
            SetColor(this.Color);
        }
    }
    /// <summary>
    /// 清空小精灵
    /// </summary>
    public void EmptyFairy()
    {
        if (m_sAnimation != null)
        {
            // Removes the registered clips, so LoadAllAsset must run again before any clip can
            // play.
            m_sAnimation.Clear();
        } 
    }

    public void DestoryAll()
    {

        // Drops the references held by this component, then destroys the whole GameObject
        // immediately rather than at the end of the frame.
        if (m_CTargetAction != null)
        { 
            m_CTargetAction = null;
        }
        if (m_cSpilt != null)
        {
            m_cSpilt = null;
        }
        if (m_sAnimation != null)
        {
            m_sAnimation = null;
        }
        if (m_sRender != null)
        {
            m_sRender = null;
        }
        if (m_SpriteAnimationState != null)
        {
            m_SpriteAnimationState = null;
        }
        GameObject.DestroyImmediate(this.gameObject);
    }
}
