/*
 * Renders one row of the skill list and tracks whether that skill is the selected one. SetCell
 * fills the labels from a RoleSkillData. A skill counts as usable when its icon can be displayed
 * and it either has no parent skill or the parent has reached the required level. Usable rows get
 * coloured text and an SP cost. All other rows are drawn in grey, and a parent requirement is
 * shown where one exists. The cell listens to Client events: a selection change only moves the
 * highlight, while skill or skill-point updates rebuild the whole row from the stored skill.
 */
using UnityEngine;

public class RoleSkillCell : MonoBehaviour 
{
	public UILabel m_SkillName;
	public UILabel m_Level;
	public UILabel m_Explain;

    public UILabel m_CostLbl;
    public UILabel m_Cost;
    public UILabel m_NeedLbl;
    public UILabel m_Need;

    public GameObject m_Background;

	private int m_SkillID;
	private bool useAble;
    private RoleSkillData m_Skill;

    /// <summary>
    /// Every handler added here is removed in OnDestroy, so a destroyed cell is not called from the
    /// shared Client singleton.
    /// </summary>
    void Awake()
    {
        Singleton<Client>.Instance.SelectSkill += RefreshState;
        Singleton<Client>.Instance.SkillUpdate += RefreshUI;
        Singleton<Client>.Instance.RefreshSkillPoint += RefreshUI;
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.SelectSkill -= RefreshState;
        Singleton<Client>.Instance.SkillUpdate -= RefreshUI;
        Singleton<Client>.Instance.RefreshSkillPoint -= RefreshUI;
    }

	/// <summary>
	/// The bracketed hex codes are NGUI colour tags. Grey 686868 marks a skill that cannot be used
	/// yet.
	/// </summary>
	public void SetCell(RoleSkillData skill)
	{
        m_Skill = skill;
		if (skill.CanIconDisplay())
		{
            if (skill.Parent == null)
            {
                m_NeedLbl.text = string.Format("[b9b0da]{0:s}[-]", CDataMgr.GetText(EClientText.E_CT_11009));
                m_Need.text = string.Format("[fff8e7]{0:s}[-]", skill.GetDesc1());
                m_Need.transform.localPosition = new Vector3(120, -24, 0);
                m_CostLbl.text = string.Format("[fff8e7]{0:s}[-]", CDataMgr.GetText(5415));

				useAble = true;
            }
			else if (skill.Parent.skill_level >= skill.GetNeedSkillLv())
			{
                m_NeedLbl.text = string.Format("[b9b0da]{0:s}[-]", CDataMgr.GetText(EClientText.E_CT_11009));
                m_Need.text = string.Format("[fff8e7]{0:s}[-]", skill.GetDesc1());
                m_Need.transform.localPosition = new Vector3(120, -24, 0);
                m_CostLbl.text = string.Format("[fff8e7]{0:s}[-]", CDataMgr.GetText(5415));

				useAble = true;
			}
			else
			{
                m_NeedLbl.text = string.Format("[686868]{0:s}[-]", CDataMgr.GetText(EClientText.E_CT_11001));
                // Builds a prefix from the first two characters of the requirement text, then adds
                // the parent's name and required level, for example "... ParentName Lv 5".
                m_CostLbl.text = string.Format("[686868]{0:s}{1:s} Lv {2:d}[-]", CDataMgr.GetText(EClientText.E_CT_11001).Substring(
                    0, 2),skill.Parent.GetName(), skill.GetNeedSkillLv());
                // The cost label is cleared because the requirement line takes its place.
                m_Cost.text = string.Empty;
                m_Need.transform.localPosition = new Vector3(80, -24, 0);

                useAble = false;
			}
		}
		else
		{
            // When the icon cannot be displayed, a child skill shows its parent requirement, while
            // a root skill shows its study cost in grey.
            if (skill.Parent != null)
            {
                m_CostLbl.text = string.Format("[686868]{0:s}{1:s} Lv {2:d}[-]", CDataMgr.GetText(EClientText.E_CT_11001).Substring(
                    0, 2), skill.Parent.GetName(), skill.GetNeedSkillLv());
                m_Cost.text = string.Empty;
            }
            else
            {
                m_CostLbl.text = string.Format("[686868]{0:s}[-]", CDataMgr.GetText(5415));
                m_Cost.text = string.Format("[686868]{0:d} SP[-]", skill.GetStudySpCost());
            }

			useAble = false;
		}
		
		if (useAble)
		{
			m_SkillID = skill.GetID();
			m_SkillName.text = string.Format( "[fff8e7]{0:s}[-]",skill.GetName() );
			m_Level.text = string.Format("[ff6000]Lv {0:d}/{1:d}[-]", skill.skill_level, skill.GetMaxLevel());
			m_Explain.text = string.Format( "[b9b0da]{0:s}[-]",skill.GetDesc() );
			int sp = 0;
			// A skill already learned (level above 0) shows its level-up cost. An unlearned skill
			// shows the cost to study it.
			if (skill.skill_level > 0)
			{
				sp = skill.GetLvupSpCost();
			}
			else
			{
				sp = skill.GetStudySpCost();
			}
			m_Cost.text = string.Format("[fff8e7]{0:d} SP[-]", sp);
		}
		else
		{
			// The id is stored for unusable rows too, so they can still be selected and
			// highlighted.
			m_SkillID = skill.GetID();
			m_SkillName.text = string.Format( "[686868]{0:s}[-]",skill.GetName() );
			m_Level.text = string.Format("[686868]Lv {0:d}/{1:d}[-]", skill.skill_level, skill.GetMaxLevel());
			m_Explain.text = string.Format( "[686868]{0:s}[-]",skill.GetDesc() );
		}
        // Runs last so a rebuilt row immediately shows whether it is the current selection.
        RefreshState();
    }

	private void RefreshState()
	{
		if (m_SkillID == Client.RoleSkills.SelectSkillID)
		{
            GameObjectOperator.SetGameObjectActive(m_Background);
		}
		else
		{
            GameObjectOperator.SetGameObjectUnActive(m_Background);
		}
	}

	/// <summary>
	/// Clicking an already selected row does nothing. Otherwise the shared selection is updated and
	/// announced through Client.DoSelectSkill.
	/// </summary>
	private void OnClick()
	{
		if (m_SkillID != Client.RoleSkills.SelectSkillID)
		{
			Client.RoleSkills.SelectSkillID = m_SkillID;
			Client.DoSelectSkill();
		}
	}

    /// <summary>
    /// Rebuilds from the last skill given to SetCell, so SetCell must run before any update event
    /// reaches this cell.
    /// </summary>
    private void RefreshUI()
    {
        SetCell(m_Skill);
    }
}
