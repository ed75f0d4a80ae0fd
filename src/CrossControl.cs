/*
 * Drives a scene pickup or obstacle through a status cycle. The statuses run 1 entering, 2 active,
 * 3 spawned follow-up, 4 walking off and 0 hidden, and Update advances them. Type 2 heals the
 * local player on touch, while type 5 is a portal. After a delay, a type 5 portal sends the player
 * to the scene named by mNextScene, or triggers the win check when that id is not positive. When
 * the object is cleared, it plays its exit action, may leave by walking opposite its facing, and
 * rolls a weighted table built from up to three outcome slots in its ModelCross to spawn another
 * cross or a monster. Init loads the data, one of four Enter overloads starts the entry, and
 * EndOperate or EndOperateMsg ends it.
 */
using UnityEngine;
using System.Collections.Generic;
using EasyMotion2D;

/// <summary>
/// One spawn outcome: Type 1 spawns another cross with Id, and any other type spawns a monster.
/// Probability is a weight out of at least 10000.
/// </summary>
public class ModelOutNext
{
    public int Type;
    public int Id;
    public int Probability;
}

public class CrossControl : ControlActionBase
{
    private ModelCross m_CrossData;
    private MoveControl m_Cmove;
    public InitControl CInit;

    private Camera2D m_Camera2D;

    private List<ModelOutNext> m_lOutNexts = new List<ModelOutNext>();

    /// <summary>
    /// Action played before leaving when an OutType 2 cross has outcomes to spawn.
    /// </summary>
    private readonly string m_sNext = "attack";
    private readonly string m_sDead = "dead";



    public int Count;
    /// <summary>
    /// Called once, with the two stored Enter parameters, when the cross first becomes active. It
    /// is then cleared.
    /// </summary>
    public delegate bool DHandler(int id, int type, CrossControl ccross);
    private DHandler m_dEnterHandler;

    /// <summary>
    /// Speed passed for both axes when the cross moves in from off screen.
    /// </summary>
    private readonly float m_fSpeed = 300;

    /// <summary>
    /// 1 entering, 2 active, 3 after a spawn roll, 4 leaving, 0 hidden or idle.
    /// </summary>
    private int m_iStatus;

    /// <summary>
    /// Touches are ignored for this long after the cross becomes active.
    /// </summary>
    private readonly float m_fValidBeginTime = 0.2f;
    /// <summary>
    /// Delay after enable before a type 5 portal fires on its own.
    /// </summary>
    private readonly float m_fValidAwakeTime = 25; //25sec

    /// <summary>
    /// Entry deadline after enable: the full 5 s for type 5, 1 s for other types, before the entry
    /// is forced to finish.
    /// </summary>
    private readonly float m_fInitTime = 5; //5sec

    private float m_fBeginTime;
    private float m_fAwakeTime;

    public int OutType;
    public int SceneOrderId;

    /// <summary>
    /// Sum of outcome weights, raised to at least 10000, used as the range of the random roll.
    /// </summary>
    private int m_iFenMu;
    private int m_iParams1;
    private int m_iParams2;

    public bool Checked;
    public int Dir = -1;

    public int mNextScene;

    void Awake()
    {
        Start();
        m_Cmove = GetComponent<MoveControl>();
        CInit = GetComponent<InitControl>();
        m_Camera2D = SceneControl.mSelf.SceneCamera2D;
    }

    /// <summary>
    /// Starts the timer for both the forced entry end and the type 5 auto-portal.
    /// </summary>
    void OnEnable()
    {
        m_fAwakeTime = Time.time;
    }

    void Update()
    {
        if (m_iStatus == 1)
        {
            float initTime = 0;
            if (null != Data && Data.CrossType == 5)
            {
                initTime = m_fInitTime;
            }
            else
            {
                initTime = m_fInitTime - 4;
            }
            if (Time.time - m_fAwakeTime > initTime)
            {
                m_aActionControl.ForeceInitEnd();
            }
        }

        bool breakPve = false;

        // The change from 1 to 2 happens when the action controller reports status 1, whether the
        // entry finished normally or was forced.
        if (m_iStatus == 1 && m_aActionControl.CurrStatus == 1)
        {
            m_iStatus = 2;
            m_fBeginTime = Time.time;
            m_aActionControl.UpdateDepth();
            if (null != m_dEnterHandler)
            {
                m_dEnterHandler(m_iParams1, m_iParams2, this);
                m_dEnterHandler = null;
            }
        }

        if (m_iStatus == 4)
        {
            if(m_Camera2D != null)
            {

                // Hides the leaving cross once it reaches the screen edge in the direction it
                // faces, within a margin of 1.1 × OrderCheckRangeShifting inside that edge.
                if ((m_aActionControl.CurrDir().x >= 0
                    && transform.position.x >= m_Camera2D.transform.position.x + m_Camera2D.screenWidth / 2 - Singleton<CPlayerConfig>.Instance.OrderCheckRangeShifting * 1.1f)
                    || (m_aActionControl.CurrDir().x < 0
                    && transform.position.x <= m_Camera2D.transform.position.x - m_Camera2D.screenWidth / 2 + Singleton<CPlayerConfig>.Instance.OrderCheckRangeShifting * 1.1f))
                {
                    Visible = false;
                }
            }
        }
        else if (m_iStatus == 2)
        {
            if (null != m_CrossData)
            {
                if (m_CrossData.CrossType == 2 || m_CrossData.CrossType == 5)
                {
                    if (Time.time - m_fBeginTime > m_fValidBeginTime)
                    {
                        if (null != m_sSceneControl)
                        {
                            // Only the local player's role counts as a touch: the object must be
                            // in the RolePlayer group and its session must equal the client's role
                            // id.
                            Dictionary<long, ModelGameObject>.Enumerator enumerator = SceneControl.mSelf.ModelGoDicEnumerator;
                            while (enumerator.MoveNext())
                            {
                                ModelGameObject mObj = enumerator.Current.Value;
                                if (mObj.GroupType == GameObjectGroupType.RolePlayer)
                                {
                                    bool bStand = false;
                                    if (m_CrossData.CrossType == 5)
                                    {
                                        bStand = true;
                                    }
                                    if (null != mObj && mObj.SessionId == Client.ClientRole.role_id && JudgyCollided(mObj.GObject.transform.position, bStand))
                                    {
                                        if (m_CrossData.CrossType == 2)
                                        {
                                            BloodEnd(mObj,true);
                                        }
                                        else if (m_CrossData.CrossType == 5)
                                        {
                                            // Setting breakPve stops the auto-portal check below
                                            // from firing a second transfer in the same frame.
                                            if (JudgeChuanSong())
                                            {
                                                breakPve = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
             
        }

        // After 25 s a type 5 portal transfers on its own, but only in scene type 1 while the
        // player's role exists and is alive.
        if (null != m_CrossData && m_CrossData.CrossType == 5 && Time.time - m_fAwakeTime > m_fValidAwakeTime && m_sSceneControl.SceneType == 1  && null != m_sSceneControl && null!= m_sSceneControl.RoleModelGo && !m_sSceneControl.RoleModelGo.IsDead && !breakPve)
        {
            EndChuanSong();
        }
    }

    /// <summary>
    /// The portal works only once the scene's order has passed this cross's SceneOrderId or the
    /// scene has ended.
    /// </summary>
    private bool JudgeChuanSong()
    {
        if (m_sSceneControl.CurrOrder > SceneOrderId || m_sSceneControl.IsEnd)
        {
            EndChuanSong();
            return true;
        }
        return false;
    }

    private void EndChuanSong()
    {
        // A positive mNextScene is looked up in the GameScene table for its "UseSence" and "Map"
        // fields. Fields or rows that are not found leave empty strings for ChuanSong.
        if (mNextScene > 0)
        {
            int nIndex = 0;
            string sName = string.Empty;
            string sLeads = string.Empty;
            WDBSheetLine line = CDataMgr.GameScene.GetData(mNextScene);
            if (null != line)
            {
                if (CDataMgr.GameScene.GetFieldByName("UseSence", out nIndex))
                {
                    sLeads = line.GetData(nIndex).ToString();
                }
                if (CDataMgr.GameScene.GetFieldByName("Map", out nIndex))
                {
                    sName = line.GetData(nIndex).ToString();
                }
            }
            m_sSceneControl.ChuanSong(sName, sLeads);
        }
        else
        {
          // With no next scene, the portal ends the level through the win check instead.
          m_sSceneControl.ResultCheckWin();
        }
    }

    public ModelCross Data
    {
        get
        {
            return m_CrossData;
        }
    }

    /// <summary>
    /// Sends the clear message to the server when NeedSendMsg is set, then spawns a follow-up
    /// through OutNext. EndOperateMsg plays the same exit without sending or spawning.
    /// </summary>
    public void EndOperate()
    {
        if (null != m_CrossData && null != m_aActionControl)
        {
            if (NeedSendMsg)
            {
                CClientSendMessage.SendPveClearCross(Data.Id, SessionId, 1L);
            }

            // An OutType 2 cross plays the attack action before leaving only when it has spawn
            // outcomes; without them it leaves at once. OutType 1 plays its removal actions and
            // ends hidden.
            if (OutType == 2 && JudgyOutNext())
            {
                m_aActionControl.PlayAction(m_sNext, null, ClearOperate);
            }
            else if (OutType == 2)
            {
                ClearOperate();
            }
            else if (OutType == 1)
            {
                m_aActionControl.PlayAction(m_sDead, null, ClearOperate);
                m_aActionControl.PlayAction("clear", null, ClearOperate);
            }

            OutNext();
        }
    }

    public void EndOperateMsg()
    {
        if (null != m_CrossData && null != m_aActionControl)
        {
            if (OutType == 2 && JudgyOutNext())
            {
                m_aActionControl.PlayAction(m_sNext, null, ClearOperate);
            }
            else if (OutType == 2)
            {
                ClearOperate();
            }
            else if (OutType == 1)
            {
                m_aActionControl.PlayAction(m_sDead, null, ClearOperate);
                m_aActionControl.PlayAction("clear", null, ClearOperate);
            }
        }
    }

    /// <summary>
    /// Heals the given session's object and always sends the clear message. BloodEndMsg does the
    /// same heal but never sends.
    /// </summary>
    void BloodEnd(long targetSession)
    {
        ModelGameObject mObj = SceneControl.mSelf.GetModelGo(targetSession);
        if (null != mObj && null != m_CrossData)
        {
            BloodEnd(mObj, true);
        }
    }

    public void BloodEndMsg(long targetSession)
    {
        ModelGameObject mObj = SceneControl.mSelf.GetModelGo(targetSession);
        if (null != mObj && null != m_CrossData)
        {
            BloodEnd(mObj, false);
        }
    }

    void BloodEnd(ModelGameObject mObj,bool sendMsg)
    {
        if (null != m_CrossData)
        {
            // Data.How and Data.Effect are passed as the heal amount and effect, and the cross
            // hides afterwards even if no message is sent.
            mObj.CUnderAttack.AddLifePercent(Data.How, Data.Effect, true, AddLifeType.FromBuffer);
            if (m_sSceneControl.SceneType ==1 && m_sSceneControl.NeedSendMessageInPveMore && sendMsg)
            {
                CClientSendMessage.SendPveClearCross(Data.Id, SessionId,mObj.SessionId);
            }
        }
        Visible = false;
    }

    /// <summary>
    /// Hit box centred on the cross's x with the sprite's width, running from half the height below
    /// its y to a full height above it. For example, at y 100 with height 40, target y 80 to 140
    /// counts. When bStand is set, a hit also requires the player's action status to be 1 or 2.
    /// </summary>
    public bool JudgyCollided(Vector3 targetPosit,bool bStand)
    {

        if (bStand)
        {
            if (null != m_aActionControl && null != m_aActionControl.SpriteRender && null != m_sSceneControl && null != m_sSceneControl.RoleModelGo && !m_sSceneControl.RoleModelGo.IsDead)
            {
                if (m_sSceneControl.RoleModelGo.CAction.m_iCurrStatus == 1
                    || m_sSceneControl.RoleModelGo.CAction.m_iCurrStatus == 2)
                {
                    Rect rect = m_aActionControl.SpriteRender.boundingAABB.position;
                    if (targetPosit.x >= transform.position.x - rect.width / 2)
                    {
                        if (targetPosit.x <= transform.position.x + rect.width / 2)
                        {
                            if (targetPosit.y >= transform.position.y - rect.height / 2)
                            {
                                if (targetPosit.y <= transform.position.y + rect.height)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
        }
        else
        {
            if (null != m_aActionControl && null != m_aActionControl.SpriteRender && null != m_sSceneControl && null != m_sSceneControl.RoleModelGo && !m_sSceneControl.RoleModelGo.IsDead)
            {
                Rect rect = m_aActionControl.SpriteRender.boundingAABB.position;
                if (targetPosit.x >= transform.position.x - rect.width / 2)
                {
                    if (targetPosit.x <= transform.position.x + rect.width / 2)
                    {
                        if (targetPosit.y >= transform.position.y - rect.height / 2)
                        {
                            if (targetPosit.y <= transform.position.y + rect.height)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
        }
        return false;
    }

    public void ClearOperate()
    {
        m_iStatus = 4;
        // OutType 2 turns to face away, drops range checking so it can leave the playfield, and
        // walks off with its move model; Update hides it at the screen edge. Other types hide at
        // once.
        if (OutType == 2)
        {
            m_iStatus = 4;
            Vector3 dir = m_aActionControl.CurrDir();

            dir.x = -1 * dir.x; dir.y = 0;
            m_Cmove.ActionControl.m_bCheckRange = false;
            m_Cmove.BeginMove(m_CrossData.Move, null, dir, null, false);
        }
        else
        {
            Visible = false;
            m_iStatus = 0;
        }
    }

    public bool JudgyOutNext()
    {
        if (m_lOutNexts.Count > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The roll can return null when the weights sum to less than the range, and then nothing
    /// spawns. A chained cross keeps this SceneOrderId and enters at this position facing -1 at
    /// scale 1.
    /// </summary>
    private void OutNext()
    {
        if (null != m_CrossData)
        {
            ModelOutNext mon = GetRandomAIState();
            if (null != mon)
            {
                m_iStatus = 3;
                if (mon.Type == 1)
                {
                    CrossControl cc = m_sSceneControl.AddCross(mon.Id,false);
                    if (null != cc)
                    {
                        cc.SceneOrderId = SceneOrderId;
                        cc.Enter(transform.position, -1,1);
                        if(NeedSendMsg)
                        {
                            CClientSendMessage.SendPveCross(mon.Id, cc.SessionId, SceneOrderId, transform.position, 1, -1, 1, cc.Count);
                        }
                    }
                }
                else
                {
                    m_sSceneControl.AddMonster(mon.Id, transform.position, m_aActionControl.CurrDir(), SceneOrderId, NeedSendMsg);
                }
            }
        }
    }

    /// <summary>
    /// Grid entry, which does nothing unless enterType is positive. Type 5 passes -1 as the first
    /// argument to FixureInit. The parameters and handler are stored for the status 1 to 2 change
    /// in Update.
    /// </summary>
    public void Enter(int enterType, int row, int column, int zoom, int paras1, int paras2, DHandler enterHander)
    {
        if (enterType > 0 && null != CInit)
        {
            m_iStatus = 1;
            if (null != m_CrossData && m_CrossData.CrossType == 5)
            {
                CInit.FixureInit(-1, row, column);
            }
            else
            {
                CInit.FixureInit(row, column);
            }

            m_iParams1 = paras1;
            m_iParams2 = paras2;
            m_dEnterHandler = enterHander;
            m_aActionControl.UpdateDepth();
        }
    }

    /// <summary>
    /// Cell-based entry that records the direction and never installs an enter handler.
    /// </summary>
    public void Enter(int dir, float left, float bottom, float cellWidth, float cellHeight, int row, int column)
    {
        if (null != CInit)
        {
            Dir = dir;
            m_iStatus = 1;
            CInit.FixureInit(dir, left, bottom, cellWidth, cellHeight, row, column);
            m_dEnterHandler = null;
            m_aActionControl.UpdateDepth();
        }
    }

    /// <summary>
    /// Enters at a given position; zoom 0 or below keeps the current scale.
    /// </summary>
    public void Enter(Vector3 position,int dir,float zoom)
    {
        if (null != CInit)
        {
            if (zoom > 0)
            {
                m_aActionControl.Scale = zoom;
            }
            m_iStatus = 1;   
            CInit.PositionEnter(position,dir);
            m_dEnterHandler = null;
            m_aActionControl.UpdateDepth();
        }
    }

    /// <summary>
    /// Starts 100 units beyond a screen edge and moves to dis short of the target. For example,
    /// with the camera at x 640, width 1280, target x 300 and dis 50, the target is left of centre,
    /// so dir is -1, the start is x 1380 and the stop is x 350. Without a camera it starts at the
    /// target with dir 1.
    /// </summary>
    public void Enter(float dis,Vector3 vTarget, int paras1, int paras2, DHandler enterHander)
    {
        Vector3 tPosition = vTarget;
        int dir = 1;
        if (null != m_Camera2D)
        {
            tPosition.x = m_Camera2D.transform.position.x - m_Camera2D.screenWidth / 2-100;
            if (vTarget.x < m_Camera2D.transform.position.x)
            {
                dir = -1;
                tPosition.x = m_Camera2D.transform.position.x + m_Camera2D.screenWidth / 2 + 100;
            }
            transform.position = tPosition;
        }
        if (null != CInit)
        {
            Point point = new Point();
            point.y = tPosition.y;
            point.x = vTarget.x - dir * dis;

            CInit.MoveEnter(point, m_fSpeed, m_fSpeed);
        }
        
        m_iParams1 = paras1;
        m_iParams2 = paras2;
        m_dEnterHandler = enterHander;
        m_iStatus = 1;
        m_aActionControl.UpdateDepth();
    }

    /// <summary>
    /// Sorts the outcomes by weight, smallest first, while summing the weights into m_iFenMu. A
    /// total below 10000 is raised to 10000, so the leftover share means no spawn.
    /// </summary>
    private void ProbabilityListSort()
    {
        int iMax = 0;
        for (int i = 0; i < m_lOutNexts.Count; i++)
        {
            iMax = i;
            ModelOutNext mon = m_lOutNexts[iMax];
            for (int j = i + 1; j < m_lOutNexts.Count; j++)
            {
                if (mon.Probability > m_lOutNexts[j].Probability)
                {
                    mon = m_lOutNexts[j];
                    iMax = j;
                }
            }
            if (iMax != i)
            {
                m_lOutNexts[iMax] = m_lOutNexts[i];
                m_lOutNexts[i] = mon;
            }
            m_iFenMu += m_lOutNexts[i].Probability;
        }

        if (m_iFenMu < 10000)
        {
            m_iFenMu = 10000;
        }
    }

    /// <summary>
    /// Draws an integer in [0, m_iFenMu) and walks the cumulative weights. For example, weights
    /// 2000 and 3000 with range 10000: draws up to 2000 pick the first, draws up to 5000 pick the
    /// second, and the rest return null.
    /// </summary>
    private ModelOutNext GetRandomAIState()
    {
        float iIndex = Random.Range(0, m_iFenMu);
        float probability = 0;
        foreach (ModelOutNext mon in m_lOutNexts)
        {
            probability += mon.Probability;
            if (iIndex <= probability)
            {
                return mon;
            }
        }
        return null;
    }

    /// <summary>
    /// A slot is added only when both its type and id are positive. The sum is reset first because
    /// ProbabilityListSort adds to it.
    /// </summary>
    private void InitOutNext()
    {
        if (null != m_CrossData)
        {
            m_lOutNexts.Clear();
            m_iFenMu = 0;
            if (m_CrossData.OutType_1 > 0 && m_CrossData.Out_1 > 0)
            {
                ModelOutNext mon = new ModelOutNext();
                mon.Type = m_CrossData.OutType_1;
                mon.Id = m_CrossData.Out_1;
                mon.Probability = m_CrossData.Probability_1;
                m_lOutNexts.Add(mon);
            }
            if (m_CrossData.OutType_2 > 0 && m_CrossData.Out_2 > 0)
            {
                ModelOutNext mon = new ModelOutNext();
                mon.Type = m_CrossData.OutType_2;
                mon.Id = m_CrossData.Out_2;
                mon.Probability = m_CrossData.Probability_2;
                m_lOutNexts.Add(mon);
            }
            if (m_CrossData.OutType_3 > 0 && m_CrossData.Out_3 > 0)
            {
                ModelOutNext mon = new ModelOutNext();
                mon.Type = m_CrossData.OutType_3;
                mon.Id = m_CrossData.Out_3;
                mon.Probability = m_CrossData.Probability_3;
                m_lOutNexts.Add(mon);
            }
            ProbabilityListSort();
        }
    }

    public void Init(int id)
    {
        if (id > 0)
        {
            Visible = true;
            m_sSceneControl = SceneControl.mSelf;
            if (null != m_sSceneControl)
            {
               
                // The cached model is stamped with the requested id before it is used.
                ModelCross mForData = m_sSceneControl.BattleCacheContainer.GetModelCross(id);
                mForData.Id = id;
                Init(mForData);
            }
        }
    }

    protected void Init(ModelCross model)
    {
        if (null != model)
        {
            // Visible = true clears the outcome list, so it must come before InitOutNext, which
            // refills it.
            Visible = true;
            m_CrossData = model;
            Count = m_CrossData.How;
            InitOutNext();
            if (m_CrossData.Model > 0)
            {
                m_aActionControl.LoadTree("CommonData/AnimationTree/Cross", m_CrossData.Model, m_CrossData.Before, string.Empty, m_CrossData.After, string.Empty, false, false);
            }
            m_Cmove = GetComponent<MoveControl>();
            m_Cmove.Working = true;
            // Turns on movement and registers this cross's move model, which ClearOperate later
            // uses to walk it off.
            m_Cmove.AddModel(m_CrossData.Move);
            CInit = GetComponent<InitControl>();
        }
    }

    /// <summary>
    /// Clears references, tears down the action controller and destroys the GameObject, so the
    /// component must not be used afterwards.
    /// </summary>
    public void DestroyAll()
    {
        ClearOutNexts();
        m_CrossData = null;
        CInit = null;
        m_aActionControl.DestoryAll();
        m_aActionControl = null;
        GameObject.Destroy(gameObject);
    }

    public void ClearOutNexts()
    {
        m_lOutNexts.Clear();
    }

    public bool Visible
    {
        get
        {
            return gameObject.active;
        }
        set
        {
            // Every assignment, true or false, resets the status to 0 and empties the outcome
            // list; hiding also ends the current action, drops any pending enter handler and stops
            // movement.
            m_iStatus = 0;
            if (null != m_aActionControl.SpriteRender)
            {
                m_aActionControl.SpriteRender.visible = value;
            }
            if (!value)
            {
                m_aActionControl.ForceEnd();
            }
            gameObject.SetActive(value);
            if (null != CInit)
            {
                CInit.Working = value;
            }

            if (!value)
            {
                m_dEnterHandler = null;

                m_Cmove.Working = false;
            }
            if (value)
            {
                Checked = false;
            }
            ClearOutNexts();
        }
    }
}
