/*
 * Adds client-side state and progress display to the quest data read from the quest table. Accept
 * and finish checks are delegated to Client.QuestMgr.ConditionMgr, which holds the progress
 * reported by the server. The target text is rebuilt from that progress by replacing a "{n}"
 * placeholder with a "(done/needed)" counter. The state starts as QS_CanotAccept and is only
 * changed through the State setter, OnAccepted and OnFinished.
 */
using System;
using System.Collections.Generic;
using net_protocol;
using UnityEngine;

public class Quest : QuestData
{
    /// <summary>
    /// Every new quest starts here until OnAccepted, OnFinished or the State setter moves it on.
    /// </summary>
    private QuestState m_State = QuestState.QS_CanotAccept;

    public Quest(int index)
    {
        // Init must run before RefreshTarget, because the target parse reads m_strTarget and
        // m_FinishConditions, which Init fills.
        Init(index);
        RefreshTarget();
    }

    public QuestState State
    {
        get { return m_State; }
        set { m_State = value; }
    }

    public override void RefreshTarget()
    {
        m_strShowTarget = PaseTarget(m_strTarget);
    }

    /// <summary>
    /// Gives daily quests their own parse: unlike RefreshTarget, it fills counters for every
    /// condition type except None, PassScene and Talk.
    /// </summary>
    public void RefreshDailyQuestTarget()
    {
        this.m_strShowTarget = PaseDailyQuestTarget(m_strTarget);
    }

    public void OnAccepted()
    {
        m_State = QuestState.QS_Accepted;
    }

    public void OnFinished()
    {
        m_State = QuestState.QS_Finished;
        Client.QuestMgr.ConditionMgr.RemoveQuestCondition(ID);
    }

    public bool CheckAcceptable()
    {
        return Client.QuestMgr.ConditionMgr.CheckQuestAcceptable(ID);
    }

    /// <summary>
    /// Returns m_Param1 of the first level condition among the accept conditions, or 0 when there
    /// is none.
    /// </summary>
    public int GetAcceptableLv()
    {
        int result = 0;
        foreach (QuestCondition t in m_AcceptConditions)
        {
            if (t.m_ConditionType == QuestConditionType.QCT_Level)
            {
                result = t.m_Param1;
                break;
            }
        }
        return result;
    }
    /// <summary>
    /// Same lookup as GetAcceptableLv, but for the first power condition.
    /// </summary>
    public int GetAcceptablePower()
    {
        int result = 0;
        foreach (QuestCondition t in m_AcceptConditions)
        {
            if (t.m_ConditionType == QuestConditionType.QCT_Power)
            {
                result = t.m_Param1;
                break;
            }
        }
        return result;
    }

    public bool CheckFinishable()
    {
        // Starts true and ANDs in every finish condition without stopping early, so an empty array
        // gives true and unused None slots count as met.
        bool result = true;
        foreach (QuestCondition t in m_FinishConditions)
        {
            result &= Client.QuestMgr.ConditionMgr.CheckCondition(ID, t);
        }
        return result;
    }

    /// <summary>
    /// For "Kill {1}", where finish condition 1 needs 10 and the server reports 4, this gives "Kill
    /// (4/10)".
    /// </summary>
    private string PaseDailyQuestTarget(string target)
    {
        string result = target;
        int length = target.Length;
        int digitPos = -1;
        string param = null;
        // Only the first '{' is used, so any later placeholders are left in the text.
        for (int i = 0; i < length; i++)
        {
            if (target[i] == '{')
            {
                digitPos = i + 1;
                // Keeps the three characters starting at the brace, such as "{1}", which is the
                // exact text replaced later. At least three characters must remain from the brace
                // onward.
                param = target.Substring(i).Remove(3);
                break;
            }
        }
        if (digitPos != -1)
        {
            // Subtracting 48 turns the digit's character code into its value: '2' is 50, and 50 −
            // 48 = 2. Only one digit is read, and it is 1-based, so index − 1 selects the
            // condition slot.
            int index = Convert.ToInt32(target[digitPos]) - 48;
            QuestCondition questCondition = m_FinishConditions[index - 1];
            PBCondition conditionByIdAndType = Client.QuestMgr.ConditionMgr.GetConditionByIdAndType(ID, questCondition.m_ConditionType);
            // With no server progress yet, the whole daily target becomes empty, whereas
            // PaseTarget keeps the raw text.
            if (conditionByIdAndType == null)
            {
                return string.Empty;
            }
            string oldValue = string.Empty;
            switch (questCondition.m_ConditionType)
            {
                case QuestConditionType.QCT_KillMonster:
                    // Kill progress is read from param2 and capped at the requirement, so 12 kills
                    // against 10 needed shows "(10/10)".
                    oldValue = string.Format("({0}/{1})", Mathf.Min(conditionByIdAndType.param2, questCondition.m_Param2), questCondition.m_Param2);
                    break;
                case QuestConditionType.QCT_None:
                case QuestConditionType.QCT_PassScene:
                case QuestConditionType.QCT_Talk:
                    // For these types, oldValue stays empty, so the placeholder is removed from
                    // the text.
                    break;
                default:
                    // Other types compare param1 with m_Param1, as in CheckCondition. The float
                    // overload of Min is used here, while the kill counter uses the int overload.
                    oldValue = string.Format("({0}/{1})", Mathf.Min((float)conditionByIdAndType.param1, (float)questCondition.m_Param1), questCondition.m_Param1);
                    break;
            }
            result = result.Replace(param, oldValue);
        }
        return result;
    }


    private string PaseTarget(string target)
    {
        // A null or empty target is logged with the quest id and shown as empty, which also keeps
        // Target calling RefreshTarget on every read.
        if (target == null || target == string.Empty)
        {
            UnityEngine.Debug.Log("Quest target is null: " + ID);
            return string.Empty;
        }
        string result = target;
        int length = target.Length;
        int digitPos = -1;
        string param = null;
        for (int i = 0; i < length; i++)
        {
            if (target[i] == '{')
            {
                digitPos = i + 1;
                param = target.Substring(i).Remove(3);
                break;
            }
        }
        if (digitPos != -1)
        {
            int index = Convert.ToInt32(target[digitPos]) - 48;
            QuestCondition questCondition = m_FinishConditions[index - 1];
            PBCondition conditionByIdAndType = Client.QuestMgr.ConditionMgr.GetConditionByIdAndType(ID, questCondition.m_ConditionType);
            string propName = null;
            switch (questCondition.m_ConditionType)
            {
                case QuestConditionType.QCT_EquipUpStar:
                    break;
                case QuestConditionType.QCT_PassScene:
                    break;
                case QuestConditionType.QCT_AsynPVP:
                    break;
                case QuestConditionType.QCT_Level:
                    break;
                case QuestConditionType.QCT_Talk:
                    break;
                // This parse handles only kill conditions; every other type leaves the "{n}"
                // placeholder in place.
                case QuestConditionType.QCT_KillMonster:
                    // With no server progress for the quest yet, the raw target text is kept.
                    if (conditionByIdAndType == null)
                    {
                        break;
                    }
                    propName = string.Format("({0}/{1})", Mathf.Min(conditionByIdAndType.param2, questCondition.m_Param2), questCondition.m_Param2);
                    result = result.Replace(param, propName);
                    // The counter is also cached for the KillMonster property. It keeps its last
                    // value while server progress is missing.
                    m_killMonster = propName;
                    break;
                case QuestConditionType.QCT_Item:
                    break;
            }
        }
        return result;
    }

    /// <summary>
    /// Finds the first talk condition aimed at npcId and returns its m_Param2 as the dialog id, or
    /// -1 when no such condition exists.
    /// </summary>
    public bool ContainsTalk(int npcId, out int dialogId)
    {
        foreach (QuestCondition condition in m_FinishConditions)
        {
            if (condition.m_ConditionType == QuestConditionType.QCT_Talk && condition.m_Param1 == npcId)
            {
                dialogId = condition.m_Param2;
                return true;
            }
        }
        dialogId = -1;
        return false;
    }

    /// <summary>
    /// Returns the NPC of the first talk condition, or -1 when the quest has none.
    /// </summary>
    public bool ContainsTalk(out int npcId)
    {
        foreach (QuestCondition condition in m_FinishConditions)
        {
            if (condition.m_ConditionType == QuestConditionType.QCT_Talk)
            {
                npcId = condition.m_Param1;
                return true;
            }
        }
        npcId = -1;
        return false;
    }

}
