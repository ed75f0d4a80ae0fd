using UnityEngine;
using net_protocol;

/// <summary>
/// Everyday task list cell: the daily quest cell showing a task (its text and progress) instead of
/// a quest; with a null task it shows the header. A done task's award is taken with the accept
/// button. Its awards show as the daily cell shows a daily quest's.
/// </summary>
public class QuestEverydayItem : QuestDailyItem
{
    PBTaskInfo m_Task;

    public void InitItem(PBTaskInfo task, bool isListFirstInit)
    {
        m_Task = task;
        if (task == null)
        {
            InitItem((Quest)null, isListFirstInit);
            return;
        }
        Layout(false);
        m_QuestName.text = task.description;
        m_QuestDesc.text = task.current_value + "/" + task.xml_value;
        m_AcceptBtn.SetActive(!task.is_award && task.current_value >= task.xml_value);
        m_Award.text = CDataMgr.GetText(8276);
        m_Award2.text = string.Empty;
        foreach (PBAward award in task.awards)
        {
            if (award.type == (int)PBAwardType.PBAwardType_ITEM)
            {
                m_Award2.text = "x" + award.param2;
            }
            else
            {
                m_Award.text += CDataMgr.GetText(award.type == (int)PBAwardType.PBAwardType_EXP ? EClientText.E_CT_3003 : EClientText.E_CT_3004) + "[6fff20]" + award.param1 + "[-]";
            }
        }
    }

    void OnAcceptBtnClick()
    {
        if (m_Task != null)
        {
            CClientSendMessage.SendEverydayAward(m_Task.activity_id, m_Task.task_id, m_Task.xml_value);
        }
    }
}
