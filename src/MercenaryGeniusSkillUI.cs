/*
 * Shows the first genius skill of the mercenary in the viewed slot and asks the server to level it
 * up. OnEnable subscribes to the client's refresh events and draws the page at once. A mercenary
 * refresh reloads the skill from the slot, while a genius-skill refresh puts the given skill in
 * place.
 */
using UnityEngine;
using net_protocol;

/// <summary>
/// The genius skill page of the mercenary being viewed: the skill, its level, and the button that
/// levels it up (the reply comes back through RefreshMercenaryGeniusSkill).
/// </summary>
public class MercenaryGeniusSkillUI : MonoBehaviour
{
    public UILabel SkillName;
    public UILabel Level;

    private Skill m_Skill;

    void OnEnable()
    {
        Singleton<Client>.Instance.RefreshMercenary += RefreshUI;
        Singleton<Client>.Instance.RefreshMercenaryGeniusSkill += RefreshSkillData;
        RefreshUI();
    }

    void OnDisable()
    {
        // Unsubscribes the same handlers, so a disabled page no longer receives client events.
        Singleton<Client>.Instance.RefreshMercenary -= RefreshUI;
        Singleton<Client>.Instance.RefreshMercenaryGeniusSkill -= RefreshSkillData;
    }

    void RefreshUI()
    {
        Mercenary mer = Client.MercenaryMgr.GetMercenaryBySlotID(Client.MercenaryMgr.ViewMercenarySlotId);
        m_Skill = (mer != null && mer.GeniusSkill != null && mer.GeniusSkill.Count > 0) ? mer.GeniusSkill[0] : null;
        ShowSkill();
    }

    void RefreshSkillData(Skill skill)
    {
        m_Skill = skill;
        ShowSkill();
    }

    void ShowSkill()
    {
        if (m_Skill == null)
        {
            // With no skill, the name is blank and the level shows a dash.
            SkillName.text = string.Empty;
            Level.text = "-";
            return;
        }
        SkillName.text = CDataMgr.Skills.GetData<string>(m_Skill.skill_id, WDB_SkillTableField.Skill_Name);
        Level.text = m_Skill.level.ToString();
    }

    void OnUpdate()
    {
        if (m_Skill != null)
        {
            // Only the skill id is sent, and nothing on the page changes until one of the event
            // handlers runs.
            CClientSendMessage.SendMercenarySkillGeniusLevelUp(m_Skill.skill_id);
        }
        else
        {
            Client.DoTishiCentreSimple(30107, 1);
        }
    }
}
