/*
 * Each frame, this component takes the next stored monster event in round-robin order and passes
 * its id to the monster AI if all of that event's conditions hold. Events come from the
 * CDataMgr.MEvents table, either every row through Init or one row by id through AddEvent. Only
 * events with at least one condition not equal to -1 are kept. A value of -1 marks a condition as
 * unused; each other condition is compared with counters on this component, the scene's
 * dead-monster count, or a scan of the scene's models. Processing happens only in Free scenes, or
 * in Career scenes on multi-server PvE, and only when the AI says it can take an event.
 */
using UnityEngine;
using System.Collections.Generic;
using ActionStatus = ActionControl.ActionStatus;

public class AIEventControl : MonoBehaviour
{
    /// <summary>
    /// Holds events added by AddMEvent; each one passed CheckValid when it was inserted, and
    /// RemoveEvent drops every event with a matching id.
    /// </summary>
    List<ModelEvent> m_lMEvents = new List<ModelEvent>();
    public int m_iUnderAttackCount;

    /// <summary>
    /// 视野范围-任意enemy进入
    /// </summary>
    public int m_iView;

    UnderAttackControl m_underAttack;

    SceneControl m_sSceneControl;

    MonsterAIControl m_CAi;

    /// <summary>
    /// Holds the health fraction; ProssEvent multiplies it by 100, so 0.3 becomes 30 and meets any
    /// Life threshold of 30 or more.
    /// </summary>
    public float m_lLife = 1;
    public int m_iFellDown;

    public int m_iFriendDeadCount;

    /// <summary>
    /// 事件索引，当没人攻击自己时，循环使用事件并顺延位置
    /// </summary>
    public int m_iIndex;
    void Start()
    {
        m_underAttack = GetComponent<UnderAttackControl>();
        m_sSceneControl = SceneControl.mSelf;
        m_CAi = GetComponent<MonsterAIControl>();
    }

    // Update is called once per frame
    void Update()
    {
        if (m_sSceneControl != null&& m_CAi.CanProssEvent())
        {
            if (m_sSceneControl.SceneType == SceneType.Free || (m_sSceneControl.SceneType == SceneType.Career && Client.CurrentScene.IsPveMoreServer))
            {
                ProssEvent();
            }
        }
    }

    void ProssEvent()
    {
        // The round-robin index advances even when this event then fails, so each frame tests a
        // different event.
        ModelEvent mEvent = GetNextMEvent();
        if (mEvent != null && CheckValid(mEvent))
        {
            // Each check below is skipped when its field is -1, and every field that is set must
            // be met, so the conditions combine with AND. For example, Under_Attack 3 with
            // m_iUnderAttackCount 2 fails.
            bool isValid = true;
            //是否触发逻辑
            if (isValid && mEvent.Under_Attack > -1 && m_iUnderAttackCount < mEvent.Under_Attack)
            {
                isValid = false;
            }

            if (isValid && mEvent.Life > -1 && m_lLife * 100 > mEvent.Life)
            {
                isValid = false;
            }

            if (isValid && mEvent.View > -1 && !JudgeVaildView(mEvent.View))
            {
                isValid = false;
            }

            if (isValid && mEvent.Fell_Down > -1 && m_iFellDown < mEvent.Fell_Down)
            {
                isValid = false;
            }

            // Friend_Death is compared with the scene-wide DeathMonsterCount, not with
            // m_iFriendDeadCount.
            if (isValid && mEvent.Friend_Death > -1 && m_sSceneControl.DeathMonsterCount < mEvent.Friend_Death)
            {
                isValid = false;
            }
            if (isValid && mEvent.Attack_Count > -1 && !JudgeAttackCount(mEvent.Attack_Count))
            {
                isValid = false;
            }
            //执行事件
            if (isValid)
            {
                m_CAi.EventPross(mEvent.Id);
            }
        }
    }
    /// <summary>
    /// 判断视野范围内有无敌人
    /// </summary>
    /// <param name="view"></param>
    /// <returns></returns>
    public bool JudgeVaildView(int view)
    {
        // Returns true at the first valid hostile model within range. The distance is truncated to
        // an int, so 5.9 becomes 5 and passes a view of 5. Without an UnderAttackControl to supply
        // this object's group, the result is false.
        if (m_underAttack != null && m_sSceneControl != null)
        {
            var enume = SceneControl.mSelf.ModelGoDicEnumerator;
            while (enume.MoveNext())
            {
                ModelGameObject model = enume.Current.Value;
                if (SceneControl.IsHostility(model.GroupType, m_underAttack.GroupType) && model.Valid)
                {
                    int dis = (int)AreaMath.GetDis(model.GObject.transform.position, transform.position);
                    if (dis <= view)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Counts other valid monsters whose action status is Normal or Skill, and only when this
    /// object is itself in the monster group. Otherwise the count stays 0, and only a required
    /// count of 0 passes.
    /// </summary>
    bool JudgeAttackCount(int count)
    {
        int value = 0;
        if (m_underAttack != null && m_underAttack.GroupType == (int)GroupType.Monster)
        {
            var enume = SceneControl.mSelf.ModelGoDicEnumerator;
            while (enume.MoveNext())
            {
                ModelGameObject model = enume.Current.Value;
                if (model.GroupType == (int)GroupType.Monster && model.Valid)
                {
                    if (model.GObject != gameObject)
                    {
                        ActionControl ac = model.CAction;
                        if (model.CAction != null)
                        {
                            if (model.CAction.m_iCurrStatus == ActionStatus.Normal || model.CAction.m_iCurrStatus == ActionStatus.Skill)
                            {
                                value += 1;
                            }
                        }

                    }
                }
            }
        }
        if (value >= count) return true;
        return false;
    }

    /// <summary>
    /// 获取下一个进行判断的MEvent
    /// </summary>
    /// <returns></returns>

    ModelEvent GetNextMEvent()
    {
        // The index wraps to 0 once it reaches the end, which also handles a list that shrank
        // after RemoveEvent. With 3 events the order is 0, 1, 2, 0.
        if (m_lMEvents.Count > 0)
        {
            if (m_iIndex >= m_lMEvents.Count)
            {
                m_iIndex = 0;
            }
            int next = m_iIndex;
            m_iIndex = next + 1;
            return m_lMEvents[next];
        }
        return null;
    }
    /// <summary>
    /// Adds every table row by position through AddMEvent, which keeps rows that pass CheckValid;
    /// each call appends again, so calling it twice produces duplicates.
    /// </summary>
    void Init()
    {
        if (CDataMgr.MEvents != null)
        {
            int count = CDataMgr.MEvents.GetRecordCount();
            for (int i = 0; i < count; i++)
            {
                WDBSheetLine line = CDataMgr.MEvents.GetDataByNumber(i);
                AddMEvent(line);
            }
        }
    }
    /// <summary>
    /// 增加事件
    /// </summary>
    /// <param name="id"></param>
    public void AddEvent(int id)
    {
        // The same id can be added more than once, and RemoveEvent then removes all copies.
        if (CDataMgr.MEvents != null)
        {
            WDBSheetLine line = CDataMgr.MEvents.GetData(id);
            AddMEvent(line);
        }
    }
    /// <summary>
    /// 移除事件
    /// </summary>
    /// <param name="id"></param>
    public void RemoveEvent(int id)
    {
        m_lMEvents.RemoveAll((ModelEvent e) => { return e != null && e.Id == id; });
    }
    /// <summary>
    /// 有效的事件
    /// </summary>
    /// <param name="mEvent"></param>
    /// <returns></returns>
    public bool CheckValid(ModelEvent mEvent)
    {
        if (mEvent != null)
        {
            // Rejects events whose six conditions are all -1, since ProssEvent would otherwise run
            // them with no condition at all.
            if (mEvent.Under_Attack != -1 || mEvent.Life != -1 || mEvent.View != -1 || mEvent.Fell_Down != -1 || mEvent.Friend_Death != -1 || mEvent.Attack_Count != -1)
            {
                return true;
            }
        }
        return false;
    }
    void AddMEvent(WDBSheetLine line)
    {
        if (line != null && CDataMgr.MEvents != null)
        {
            ModelEvent m = new ModelEvent();
            m.LoadConfig(CDataMgr.MEvents, line);
            if (CheckValid(m))
            {
                m_lMEvents.Add(m);
            }
        }
    }
}
