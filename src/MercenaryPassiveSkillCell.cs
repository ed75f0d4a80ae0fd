/*
 * Shows one passive-skill slot of a mercenary and tracks which slot is selected. SetCell finds the
 * slot's skill through the mercenary's type and the tavern table. A slot whose skill is -1 is
 * blanked; otherwise it shows the icon and name, dimmed with an unlock-quality hint when no
 * learned skill is passed. Clicking raises the client's passive-skill refresh with this cell's
 * skill and place, and while enabled the cell shows its selection back only when the place
 * matches.
 */
using UnityEngine;
using net_protocol;

public class MercenaryPassiveSkillCell : MonoBehaviour {

    public UITexture Tex;
    public UILabel SkillName;
    public UILabel IsOpen;
    public GameObject m_SelectBack;
    public UISlicedSprite Circle;

    private Skill m_Skill;

    private int m_Place;


    void OnEnable()
    {
        Singleton<Client>.Instance.RefreshMercenaryPassiveSkillCell += RefreshState;
        // A cell disabled while selected hears no later refreshes, so each enable starts it
        // unselected.
        GameObjectOperator.SetGameObjectUnActive(m_SelectBack);
    }

    void OnDisable()
    {
        Singleton<Client>.Instance.RefreshMercenaryPassiveSkillCell -= RefreshState;
    }

    /// <summary>
    /// 生成当前技能格子
    /// </summary>
    /// <param name="skill"></param>
    /// <param name="mercenaryID">原型ID</param>
    /// <param name="place">当前是第几个</param>
    public void SetCell(Skill skill, int mercenaryID, int place)
    {
        m_Skill = skill;
        m_Place = place; 

        int slotID = CDataMgr.Mercenary_Rorm.GetData<int>(mercenaryID,WDB_Mercenary_Rorm.TypeID);
        // place indexes both WDB_Mercenary_Tavern.Skills and OpenQualitys, so it must lie within
        // those arrays' range.
        int skillID = CDataMgr.Mercenary_Tavern.GetData<int>(slotID, WDB_Mercenary_Tavern.Skills[place]);

        if (skillID != -1)
        {
            Circle.enabled = true;

            string path = "Textures/UI/SkillIcon/" + CDataMgr.Skills.GetData<string>(skillID, WDB_SkillTableField.Icon);
            Tex.material = Singleton<TextureMgr>.Instance.GetMaterialPath(path, Tex);
            Tex.depth = 11;

            SkillName.text = CDataMgr.Skills.GetData<string>(skillID, WDB_SkillTableField.Skill_Name);

            int openQulity = CDataMgr.Mercenary_Tavern.GetData<int>(slotID, WDB_Mercenary_Tavern.OpenQualitys[place]);
            IsOpen.text = string.Format(CDataMgr.GetText(EClientText.E_CT_12112), CDataMgr.Mercenary_Rorm.GetDataByNumber<string>(openQulity, WDB_Mercenary_Rorm.QualityDesc));

            // A null skill means the slot is not yet open: the hint stays visible and the icon is
            // drawn at 40% brightness.
            if (skill != null)
            {
                IsOpen.enabled = false;
                Tex.color = new Color(1f, 1f, 1f);
            }
            else
            {
                IsOpen.enabled = true;
                Tex.color = new Color(0.4f, 0.4f, 0.4f);
            }
        }
        else
        {
            Tex.material = null;
            IsOpen.text = string.Empty;
            SkillName.text = string.Empty;
            Circle.enabled = false;
        }

        
    }

    public void RefreshState(Skill skill ,int place)
    {
        if (m_Place == place)
        {
            GameObjectOperator.SetGameObjectActive(m_SelectBack);
        }
        else
        {
            GameObjectOperator.SetGameObjectUnActive(m_SelectBack);
        }
    }

    void OnClick()
    {
        Client.DoRefreshMercenaryPassiveSkillCell(m_Skill, m_Place);
    }
}
