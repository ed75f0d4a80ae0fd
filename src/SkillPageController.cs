/*
 * Fills the skill and equip-slot icons from the client's role skills, refreshing on enable and on
 * level-up, skill update and unload events. Handlers are added in OnEnable and removed in
 * OnDisable. After the first refresh the first skill is selected by message.
 */
using UnityEngine;


public class SkillPageController : MonoBehaviour
{
    public SkillIconController[] skills;
    public SkillIconController[] skillPassives;
    public SkillIconController[] equipSkills;

    void OnEnable()
    {
        OnEnterResp();
        Singleton<Client>.Instance.ExpLevelChanged += OnExpLevelChanged;        
        Singleton<Client>.Instance.SkillDataUpdate += OnSkillDataUpdate;
        Singleton<Client>.Instance.SkillUnload += OnSkillUnload;
    }

    /// <summary>
    /// Skill i maps to skills[i]. All equip slots are reset first, then each skill whose skillPos
    /// is not -1 is drawn into equipSkills[skillPos], so slots no skill points to stay empty.
    /// Example: skill 2 with skillPos 0 lands in equipSkills[0]; skillPos must be within
    /// equipSkills.
    /// </summary>
    void RefreshAll()
    {
        for (var i = 0; i < skills.Length; i++)
        {
            var data = Client.RoleSkills.GetSkillData(i);
            if (null != data)
            {
                skills[i].SetIcon(data);
            }
        }

        for (var j = 0; j < equipSkills.Length; j++)
        {
            equipSkills[j].SetDefaultEquipSkillIcon();
        }

        for (var k = 0; k < skills.Length; k++)
        {
            var data = Client.RoleSkills.GetSkillData(k);
            //在这里设计技能栏界面，以防止在装备技能栏界面技能内容（Icon和文字）消失
            if (data != null && data.skillPos != -1)
            {
                equipSkills[data.skillPos].SetEquipSkillIcon(data);
            }
        }       
    }

    private void OnEnterResp()
    {
        RefreshAll();

        // Selecting the first skill fills the result panel through its OnChooseButton.
        skills[0].gameObject.SendMessage("OnChooseButton", SendMessageOptions.DontRequireReceiver);  
    }

    void OnDisable()
    {
        Singleton<Client>.Instance.ExpLevelChanged -= OnExpLevelChanged;
        Singleton<Client>.Instance.SkillDataUpdate -= OnSkillDataUpdate;
        Singleton<Client>.Instance.SkillUnload -= OnSkillUnload;    
    }




    //技能系统：
    //技能队列操作
    private void OnExpLevelChanged(bool levelup)
    {
        // Only a level-up triggers a refresh.
        if(levelup)
        {
            RefreshAll();
        }
    }

    private void OnSkillDataUpdate(int skill_index)
    {
        RefreshAll();
    }

    private void OnSkillUnload(int skillId)
    {
        // -1 means the skill has no position; selection happens before the refresh.
        var pos = Client.RoleSkills.GetSkill(skillId);
        if (pos != -1)
        {
            skills[pos].gameObject.SendMessage("OnChooseButton", SendMessageOptions.DontRequireReceiver);         
        }
        RefreshAll(); 
    }
}
