/*
 * Runs a character's normal attack combo and keeps it in step between the local client and the
 * server. SetAttackIds turns an id string into ModelAttack configs in m_lModelList.
 * CommonAttackBegin walks m_iAttackIndex through that list while the previous step's animation
 * state is still playing, and hands each step to AttackControl.Attack. When NeedSendMsg is set, it
 * reports the start, stop point and end. For replays, CommonAttackBeginMsg plays server-sent
 * steps, AttackStopPointMsg stores stop points per animation state, and Update applies a stored
 * point once its state becomes current. SetAttackIds must run before the combo or range methods,
 * which read m_lModelList.
 */
using System.Collections.Generic;
using UnityEngine;

public class ComAttackControl : ControlActionBase
{
    /// <summary>
    /// Passed as the bullet level in every normal attack issued here.
    /// </summary>
    private static readonly int CommonAttackBulletLevel = 1;
    /// <summary>
    /// Attack type used only when Data.Profession is E_ROBBER; every other profession uses
    /// DefaultAttackType.
    /// </summary>
    private const int AssassinAttackType = 2;
    private const int DefaultAttackType = 1;

    public readonly string StandClip = "stand";
    public readonly string AttackClip = "attack";

    /// <summary>
    /// Attack ids in combo order, parsed by SetAttackIds; m_lModelList is filled in the same order,
    /// so index i in both refers to the same step.
    /// </summary>
    private int[] m_iAttackIds;
    private ModelAttack[] m_lModelList;
    /// <summary>
    /// Next combo step to issue. It advances after each issued attack and returns to 0 when the
    /// character leaves ACT_ATTACK_N or AttackEndHandler runs. GetValidModel and GetAttackFarModel
    /// wrap it to 0 once it passes the end.
    /// </summary>
    private int m_iAttackIndex = 0;
    private AttackControl m_CAttack;
    /// <summary>
    /// Start callback handed to AttackControl; it is set only when messages are sent, so
    /// AttackStartHandler runs only on the sending side.
    /// </summary>
    ModelAttackCommand.DHandler m_dAttackStartHandler;
    MoveControl m_CMove;

    private SkillControl mSkillControl;

    #region Normal Atk
    private void Awake()
    {
        // Start() is called directly here, before the sibling AttackControl, MoveControl and
        // SkillControl are looked up.
        m_iAttackIndex = 0;
        Start();
        m_CAttack = GetComponent<AttackControl>();
        m_CMove = GetComponent<MoveControl>();
        if (m_CMove == null)
        {
            Debug.Log("move control is null");
        }

        mSkillControl = GetComponent<SkillControl>();
    }

    private void Update()
    {
        // Reacts only when the animation tree state changes to one that has a stored stop point.
        // m_sCurrState is updated only in that case, so a change to a state without a stored point
        // is not recorded.
        if (m_aActionControl != null && m_sCurrState != m_aActionControl.AnimationTreeState)
        {
            if (m_dVectors.ContainsKey(m_aActionControl.AnimationTreeState))
            {
                m_sCurrState = m_aActionControl.AnimationTreeState;
                AttackPositionCheck();
            }
        }
    }

    /// <summary>
    /// Works out where this attack stops and reports it. The stop point is the current position
    /// pushed dis along x in the facing direction, e.g. x=10, dis=2, vdir.x=-0.5 gives 8.
    /// </summary>
    void AttackStartHandler(float dis, string state,Vector3 vdir)
    {
        Vector3 pos = transform.position;
        int dir = 1;
        if (vdir.x < 0)
        {
            dir = -1;
        }
        pos.x = pos.x + dir * dis;
        if (NeedSendMsg)
            CClientSendMessage.SendAttackStopPoint(m_lSessionId, state, transform.position, pos);
    }

    public AttackControl CAttack
    {
        get
        {
            return m_CAttack;
        }
    }

    /// <summary>
    /// 开始普通攻击
    /// </summary>
    public void CommonAttackBegin()
    {
        // Refuses to start while dead, resetting, dashing or in the air, or when a combo in
        // progress has already used all of its steps.
        if (m_aActionControl.CurrStatus == (int)ACTION_STATUS.STATUS_DEAD
					  || m_aActionControl.CurrStatus == (int)ACTION_STATUS.ACT_DEAD
					  || m_aActionControl.CurrStatus == (int)ACTION_STATUS.STATUS_RESET
					  || m_aActionControl.CurrStatus == (int)ACTION_STATUS.STATUS_DASH
					  || (m_aActionControl.CurrStatus == (int)ACTION_STATUS.ACT_ATTACK_N && m_iAttackIndex >= m_iAttackIds.Length)
					  || m_aActionControl.IsInAir)
        {
            return;
        }

        if (m_CAttack.SessionId <= 0)
            m_CAttack.SessionId = SessionId;

        if (m_iAttackIds != null && m_iAttackIds.Length > 0)
        {
            ModelAttack attack = null;

            // A fresh press outside ACT_ATTACK_N restarts the combo from step 0 and clears queued
            // attacks. IsNextAttackValid repeats this check.
            if (m_aActionControl.CurrStatus != (int)ACTION_STATUS.ACT_ATTACK_N)
            {
                m_iAttackIndex = 0;
                m_CAttack.ClearAttack();
            }
            if (IsNextAttackValid())
            {
                attack = m_lModelList[m_iAttackIndex];
                // A slot whose id had no config is null; it is skipped without advancing the
                // index, so the combo stays stuck on that step.
                if (attack != null)
                {
                    int dir = 0;
                    if (m_aActionControl.CurrDir().x < 0)
                    {
                        dir = -1;
                    }
                    else
                    {
                        dir = 1;
                    }

                    Vector3 vDir = m_aActionControl.CurrDir();
                    // For the local player pressing the joystick, the attack faces the stick's x
                    // side and uses MoveControl's move direction instead of the current facing.
                    if (SessionId == Client.ClientRole.role_id && m_sSceneControl.RoleModelGo != null && m_sSceneControl.RoleModelGo.PlayerControl.IsPressingJoyStick)
                    {
                        if (m_sSceneControl.RoleModelGo.PlayerControl.JoyStickDir.x < 0)
                        {
                            dir = -1;
                        }
                        else
                        {
                            dir = 1;
                        }
                        vDir = m_CMove.MoveDir;
                    }

                    if (NeedSendMsg)
                    {
                        // The index is sent before the increment below, so receivers replay the
                        // same step through CommonAttackBeginMsg.
                        CClientSendMessage.SendAttackStart(m_lSessionId, m_iAttackIndex, transform.position, dir, this.ActionControl.ObjectHeight);
                        m_dAttackStartHandler = new ModelAttackCommand.DHandler(AttackStartHandler);
                    }
                    else
                    {
                        m_dAttackStartHandler = null;
                    }
                    m_CMove.Display();
                    // Clears the current skill so the normal attack is not treated as part of a
                    // skill.
                    this.mSkillControl.CurSkill = null;
                    if (Data.Profession == EPlayerProfession.E_ROBBER)
                    {
                        m_CAttack.Attack(AssassinAttackType, true, (int)ACTION_STATUS.ACT_ATTACK_N, AttackClip, vDir, -1, attack.Emitter_Id, CommonAttackBulletLevel, attack.MoveType, true, null, m_dAttackStartHandler, AttackEndHandler);
                    }
                    else
                    {
                        m_CAttack.Attack(DefaultAttackType, true, (int)ACTION_STATUS.ACT_ATTACK_N, AttackClip, vDir, -1, attack.Emitter_Id, CommonAttackBulletLevel, attack.MoveType, true, null, m_dAttackStartHandler, AttackEndHandler);
                    }
                    
                    // Advances only after Attack has been issued, so the next press picks the
                    // following combo step.
                    m_iAttackIndex++;
                }
            }
        }
    }

    /// <summary>
    /// Ends the combo: the next press starts at step 0, and a walk stop with the current position
    /// and direction is sent when messages are on.
    /// </summary>
    public void AttackEndHandler()
    {
        if (NeedSendMsg)
            CClientSendMessage.SendWalkStop(SessionId, transform.position, m_aActionControl.CurrDir(), m_CMove.CurrMoveType, this.ActionControl.ObjectHeight);
        m_iAttackIndex = 0;
    }

    public int GetAttackCount()
    {
        if (m_iAttackIds != null)
        {
            return m_iAttackIds.Length;
        }

        return 0;
    }

    /// <summary>
    /// Decides whether the step at m_iAttackIndex may start now. Step 0 always may. A later step
    /// may start only while the animation tree is in the State of the step before it, e.g. step 1
    /// needs m_lModelList[0].State to be current. It also resets the index when the character is
    /// not in ACT_ATTACK_N.
    /// </summary>
    public bool IsNextAttackValid()
    {
        if (m_aActionControl.CurrStatus != (int)ACTION_STATUS.ACT_ATTACK_N)
        {
            m_iAttackIndex = 0;
            m_CAttack.ClearAttack();
        }
        if (m_iAttackIndex < m_lModelList.Length)
        {
            if (m_iAttackIndex == 0 || m_lModelList[m_iAttackIndex - 1].State == m_aActionControl.AnimationTreeState)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Starts a given model toward a target position. It returns true only if Attack was issued.
    /// m_iAttackIndex still advances by one whichever model is passed.
    /// </summary>
    public bool CommonAttackBegin(ModelAttack model, Vector3 targetPostion)
    {
        if (m_aActionControl.CurrStatus == (int)ACTION_STATUS.STATUS_DEAD
                      || m_aActionControl.CurrStatus == (int)ACTION_STATUS.ACT_DEAD
                      || m_aActionControl.CurrStatus == (int)ACTION_STATUS.STATUS_RESET
                      || m_aActionControl.CurrStatus == (int)ACTION_STATUS.STATUS_DASH || m_aActionControl.IsInAir)
        {
            return false;
        }

        if (!IsNextAttackValid())
        {
            return false;
        }

        if (m_CAttack.SessionId <= 0)
            m_CAttack.SessionId = SessionId;

        if (model != null)
        {
            if (m_lModelList != null && m_lModelList.Length > 0)
            {
                // Passing the first combo model clears the queued attacks, as at the start of a
                // new combo.
                if (m_lModelList[0] == model)
                {
                    m_CAttack.ClearAttack();
                }
            }

            float fDir = 1f;
            if (targetPostion.x < transform.position.x)
            {
                fDir = -1f;
            }

            if (NeedSendMsg)
            {
                CClientSendMessage.SendAttackStart(m_lSessionId, m_iAttackIndex, transform.position, (int)fDir, this.ActionControl.ObjectHeight);
                m_dAttackStartHandler = new ModelAttackCommand.DHandler(AttackStartHandler);
            }
            else
            {
                m_dAttackStartHandler = null;
            }

            // Turns toward the target only when the move data allows moving (Move > 0). Otherwise
            // the attack keeps the current facing.
            if (m_CMove.Data != null && m_CMove.Data.Move > 0)
            {
                m_aActionControl.SetDir(fDir,1,true);
            }
            m_CMove.Display();
            if (Data.Profession == EPlayerProfession.E_ROBBER)
            {
                m_CAttack.Attack(AssassinAttackType, true, (int)ACTION_STATUS.ACT_ATTACK_N, AttackClip, m_aActionControl.CurrDir(), -1, model.Emitter_Id, CommonAttackBulletLevel, model.MoveType, true, null,m_dAttackStartHandler , AttackEndHandler);
            }
            else
            {
                m_CAttack.Attack(DefaultAttackType, true, (int)ACTION_STATUS.ACT_ATTACK_N, AttackClip, m_aActionControl.CurrDir(), -1, model.Emitter_Id, CommonAttackBulletLevel, model.MoveType, true, null, m_dAttackStartHandler , AttackEndHandler);
            }

            m_iAttackIndex++;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns the current combo step only if the target lies inside its hit box in front of the
    /// character. The box starts X_Dis ahead and is Attack_Width long, with Attack_Height centred
    /// on the character's y. Bounds are strict. Example: x=0, X_Dis=1, width 3, height 2 → target.x
    /// must be in (1,4) and y in (-1,1).
    /// </summary>
    public ModelAttack GetValidModel(Vector3 target)
    {
        if (m_aActionControl.CurrStatus == (int)ACTION_STATUS.STATUS_DEAD
                     || m_aActionControl.CurrStatus == (int)ACTION_STATUS.ACT_DEAD
                     || m_aActionControl.CurrStatus == (int)ACTION_STATUS.STATUS_RESET
                     || m_aActionControl.IsInAir)
        {
            return null;
        }

        if (m_lModelList != null)
        {
            if (m_iAttackIndex >= m_lModelList.Length)
            {
                m_iAttackIndex = 0;
            }
            int dir = 1;
            if (transform.position.x > target.x)
            {
                dir = -1;
            }

            ModelAttack model = m_lModelList[m_iAttackIndex];
            Vector3 pos = transform.position;

            if (((dir > 0 && target.x > pos.x + model.X_Dis && target.x < pos.x + model.X_Dis + model.Attack_Width)
                || (dir < 0 && target.x < pos.x - model.X_Dis && target.x > pos.x - model.X_Dis - model.Attack_Width))
                && (target.y > pos.y - model.Attack_Height / 2 && target.y < pos.y + model.Attack_Height / 2))
            {
                return model;
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the model with the largest X_Dis, skipping null slots. A tie keeps the earlier one
    /// because the comparison is strict. Starting minDis at -1 lets a model with X_Dis 0 be chosen.
    /// </summary>
    public ModelAttack GetAttackFarModel()
    {
        if (this.m_aActionControl == null
            || m_aActionControl.CurrStatus == (int)ACTION_STATUS.STATUS_DEAD
                    || m_aActionControl.CurrStatus == (int)ACTION_STATUS.ACT_DEAD
                    || m_aActionControl.CurrStatus == (int)ACTION_STATUS.STATUS_RESET)
        {
            return null;
        }

        if (m_lModelList != null && m_lModelList.Length > 0)
        {
            if (m_iAttackIndex >= m_lModelList.Length)
            {
                m_iAttackIndex = 0;
            }
            float minDis = -1;
            ModelAttack fixModel = null;
            for (int i = 0; i < m_lModelList.Length; i++)
            {
                var model = m_lModelList[i];

                if (model != null)
                {
                    if (model.X_Dis > minDis)
                    {
                        fixModel = model;
                        minDis = model.X_Dis;
                    }
                }
            }
            return fixModel;
        }

        return null;
    }
#endregion

    /// <summary>
    /// 设置攻击代码
    /// </summary>
    /// <param name="ids">攻击编号</param>
    public void SetAttackIds(string ids)
    {
        ClearAttackList();
        if (!string.IsNullOrEmpty(ids))
        {
            m_iAttackIds = StrInts(ids);
            LoadAttackConfig();
        }
    }

    /// <summary>
    /// Returns the list position of the first model whose Id matches; index always equals i here.
    /// An id of 0 or less returns -1.
    /// </summary>
    public int GetAttackIndexById(int id)
    {
        if (id > 0)
        {
            int index = -1;

            for (int i = 0; i < m_lModelList.Length; i++)
            {
                var model = m_lModelList[i];
                index++;

                if (model != null && model.Id == id)
                {
                    return index;
                }
            }
        }

        return -1;
    }

    /// <summary>
    /// 从服务器端收到开始攻击的消息后，启动下一个攻击
    /// </summary>
    /// <param name="index">攻击序号</param>
    /// <param name="position">角色位置</param>
    /// <param name="dir">角色方向</param>
    public void CommonAttackBeginMsg(int index, Vector3 position, int dir, float selfHeight)
    {
        // Replays a combo step reported by the server for another character. Step 0 starts a new
        // chain: it clears queued attacks, may snap to the reported position, and drops stored
        // stop points.
        if (m_aActionControl.CurrStatus == (int)ACTION_STATUS.ACT_DEAD)
        {
            return;
        }
        if (index >= 0)
        {
            if (m_lModelList != null && m_lModelList.Length > index)
            {
                this.ActionControl.CorrectHeight(selfHeight);

                if (index == 0)
                {
                    m_CAttack.ClearAttack();

                    if (m_CAttack.IsOnceLocation(position))
                    {
                        m_aActionControl.CorrectLocation(position);
                    }                        
                    ClearVectors();
                }

                ModelAttack model = m_lModelList[index];
                if (model != null)
                {
                    Vector3 vdir = m_aActionControl.RightDir;
                    if (dir < 0)
                    {
                        vdir = m_aActionControl.LeftDir;
                    }
                    m_aActionControl.ClearCommands();
  
                    // While dashing, resetting, dead or airborne, the step is queued as a command
                    // instead of being started at once.
                    if (m_aActionControl.CurrStatus == (int)ACTION_STATUS.STATUS_DASH
                        || m_aActionControl.CurrStatus == (int)ACTION_STATUS.STATUS_RESET
                        || m_aActionControl.CurrStatus == (int)ACTION_STATUS.STATUS_DEAD
                        || m_aActionControl.IsInAir)
                    {
                        if (Data.Profession == EPlayerProfession.E_ROBBER)
                        {
                            m_CAttack.AddAttackCommand((int)ACTION_STATUS.ACT_ATTACK_N, AttackClip, vdir, model.MoveType, true);
                        }
                        else
                        {
                            m_CAttack.AddAttackCommand((int)ACTION_STATUS.ACT_ATTACK_N, AttackClip, vdir, model.MoveType, true);
                        }
                    }
                    else
                    {
                        m_CMove.Display();
                        if (Data.Profession == EPlayerProfession.E_ROBBER)
                        {
                            // No start or end handlers are passed, so replayed steps never call
                            // AttackStartHandler or AttackEndHandler.
                            m_CAttack.Attack(AssassinAttackType, false, (int)ACTION_STATUS.ACT_ATTACK_N, AttackClip, vdir, -1, model.Emitter_Id, CommonAttackBulletLevel, model.MoveType, true, null, null, null);
                        }
                        else
                        {
                            m_CAttack.Attack(DefaultAttackType, false, (int)ACTION_STATUS.ACT_ATTACK_N, AttackClip, vdir, -1, model.Emitter_Id, CommonAttackBulletLevel, model.MoveType, true, null, null, null);
                        }
                    }                  
                }
            }
        }
    }

    private string m_sCurrState = string.Empty;
    /// <summary>
    /// Stop points keyed by animation state name. AttackStopPointMsg fills it, and
    /// AttackPositionCheck consumes an entry once that state is current.
    /// </summary>
    private Dictionary<string, UnityEngine.Vector3> m_dVectors = new Dictionary<string, UnityEngine.Vector3>();

    
    /// <summary>
    /// Moves the character toward the stored stop point of the current state. The travel time is
    /// the distance minus the attack distance, divided by tree.Length; e.g. distance 5, attack
    /// distance 1, Length 2 → time 2. If the position already equals the point in x and y, nothing
    /// happens and the entry is kept.
    /// </summary>
    private bool AttackPositionCheck()
    {
        float dis = m_aActionControl.GetAttackDis();
        Vector3 vDir = m_aActionControl.CurrDir();

        if (!string.IsNullOrEmpty(m_sCurrState))
        {
            if (m_dVectors.ContainsKey(m_sCurrState))
            {
                Vector3 v = m_dVectors[m_sCurrState];
                if (v.x != transform.position.x || v.y != transform.position.y)
                {
                    float dis1 = AreaMath.GetDis(transform.position, v) - dis;
                    float time = dis1 / m_aActionControl.tree.Length;
                    m_CAttack.AddStopPointMove(vDir, time, time, v);
                    m_dVectors.Remove(m_sCurrState);
                    return true;
                }
            }
        }
        return false;
    }

    public void ClearVectors()
    {
        m_dVectors.Clear();
    }

    public void AttackStopPointMsg(string state, Vector3 position, Vector3 stopPoint)
    {
        if (m_CAttack.IsOnceLocation(position))
        {
            m_aActionControl.CorrectLocation(position);
        }
        if (state != null && state != "")
        {
            if (m_dVectors.ContainsKey(state))
            {
                // A repeated state overwrites the earlier stop point.
                m_dVectors[state] = stopPoint;
            }
            else
            {
                m_dVectors.Add(state, stopPoint);
            }
        }
    }

    public ModelAttack GetMAttackById(int id)
    {
        if (m_lModelList != null)
        {
            for (int i = 0; i < m_lModelList.Length; i++)
            {
                if (m_lModelList[i].Id == id)
                {
                    return m_lModelList[i];
                }
            }
        }

        return null;
    }

    /// <summary>
    /// 设置角色数据信息
    /// </summary>
    public ModelPlayer Data
    {
        set
        {
            // Looks up AttackControl here because Data can be assigned before Awake has run.
            if (m_CAttack == null)
            {
                m_CAttack = GetComponent<AttackControl>();
            }
            m_CAttack.Data = value;
            m_mData = value;
        }
        get
        {
            return m_mData;
        }
    }

#region Common Attack
    /// <summary>
    /// 加载攻击设定
    /// </summary>
    public void LoadAttackConfig()
    {
        if (m_iAttackIds != null && m_iAttackIds.Length > 0 && CDataMgr.Attacks != null)
        {
            if (m_lModelList == null)
            {
                // The array is sized only when null; SetAttackIds clears it first, so its length
                // matches m_iAttackIds.
                m_lModelList = new ModelAttack[m_iAttackIds.Length];
            }
            for (int i = 0; i < m_iAttackIds.Length; i++)
            {
                int id = m_iAttackIds[i];
                WDBSheetLine word = CDataMgr.Attacks.GetData(id);
                if (word != null)
                {
                    ModelAttack model = new ModelAttack();
                    model.LoadConfig(CDataMgr.Attacks, word);
                    m_lModelList[i] = model;
                    CAttack.InitEmitter(model.Emitter_Id);
                }
                else
                {
                    // A missing config leaves this slot null and the rest still load.
                    LKDebug.LogError("Can not find the attack which id is " + id + " !");
                }
            }
        }
    }

	/// <summary>
	/// 清除攻击相关数据和对象
	/// </summary>
    public void DestoryAll()
    {
        // m_CMove is assigned only in Awake, so this component's attack methods can't be used
        // again after this.
        m_iAttackIds = null;
        if (m_lModelList != null)
        {
            for (int i = 0; i < m_lModelList.Length; i++)
            {
                m_lModelList[i] = null;
            }
            m_lModelList = null;
        }
        m_CAttack = null;
        m_dAttackStartHandler = null;
        m_dVectors.Clear();
        m_CMove = null;
    }

    /// <summary>
    /// 清除攻击设定列表
    /// </summary>
    private void ClearAttackList()
    {
        if (m_lModelList != null)
        {
            for (int i = 0; i < m_lModelList.Length; i++)
            {
                m_lModelList[i] = null;
            }
            m_lModelList = null;
        }
    }

    /// <summary>
    /// 取得攻击的最远距离
    /// </summary>
    /// <returns></returns>
    public float GetModelRangeXMin()
    {
        float max = 0;

        for (int i = 0; i < m_lModelList.Length; i++)
        {
            if (i == 0)
            {
                max = m_lModelList[i].X_Dis;
            }
            else
            {
                if (max < m_lModelList[i].X_Dis)
                {
                    max = m_lModelList[i].X_Dis;
                }
            }
        }

        return max;
    }

    /// <summary>
    /// 取得攻击的最近距离
    /// </summary>
    public float GetModelRangeXMax()
    {
        float min = 0;

        for (int i = 0; i < m_lModelList.Length; i++)
        {
            if (i == 0)
            {
                min = m_lModelList[i].X_Dis + m_lModelList[i].Attack_Width;
            }
            else
            {
                if (min > m_lModelList[i].X_Dis + m_lModelList[i].Attack_Width)
                {
                    min = m_lModelList[i].X_Dis + m_lModelList[i].Attack_Width;
                }
            }
        }

        return min;
    }

    /// <summary>
    /// 取得攻击的高度
    /// </summary>
    /// <returns></returns>
    public float GetModelRangeHight()
    {
        float min = 0;

        for (int i = 0; i < m_lModelList.Length; i++)
        {
            if (i == 0)
            {
                min = m_lModelList[i].Attack_Height;
            }
            else
            {
                if (min > m_lModelList[i].Attack_Height)
                {
                    min = m_lModelList[i].Attack_Height;
                }
            }
        }

        return min;
    }
    #endregion
}
