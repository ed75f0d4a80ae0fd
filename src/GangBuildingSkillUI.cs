/*
 * Runs a gang building's skill panel. InitUI fills the layout with one cell per skill of the
 * building in category, each cloned from the first template cell. Start hooks RefreshCurSkill and
 * UpdateSkill to client events, and OnDestroy unhooks them. RefreshCurSkill fills the detail
 * labels for one skill and remembers its id. OnUpdate sends that id as an upgrade request, and the
 * upgrade event then runs UpdateSkill, which stores the result and redraws. Set category and
 * buildingLevel before calling InitUI.
 */
using System;
using UnityEngine;

public class GangBuildingSkillUI : MonoBehaviour
{
	public delegate void OnInitSkillCellFinish(int skillId);

	public UILineFlowLayout mSkillLayout;

	public UILabel BuildingName;

	public GangBuildingSkillCell[] Skills;

	public UILabel CurSkillName;

	public UILabel CurSkillLevel;

	public UILabel CurSkillAttr;

	public UILabel CurSkillDesc;

	public UILabel NeedLevel;

	public UILabel NeedProffer;

	public GameObject UpdateBtn;

	public int category;

	public int buildingLevel;

	/// <summary>
	/// Skill last shown by RefreshCurSkill; OnUpdate upgrades this id, which stays 0 until the
	/// first refresh.
	/// </summary>
	private int m_CurskillID;

	/// <summary>
	/// Level cap per building level: a building at level 3 shows a cap of 30.
	/// </summary>
	private const int maxLevel = 10;

	private void Start()
	{
		// Start resets category, so InitUI builds nothing until category is set after Start.
		category = 0;
		Singleton<Client>.Instance.UpgradeGangSkill += UpdateSkill;
		Singleton<Client>.Instance.RefreshGangSkillCell += RefreshCurSkill;
	}

	private void OnDestroy()
	{
		Singleton<Client>.Instance.UpgradeGangSkill -= UpdateSkill;
		Singleton<Client>.Instance.RefreshGangSkillCell -= RefreshCurSkill;
	}

	protected int GetSkillLength()
	{
		int skillCount = 0;
		int ColNum = 0;
		// Probes columns Skill0, Skill1, ... until one is not found; a column index of 0 counts as
		// not found. If Skill0 to Skill2 exist and Skill3 does not, this returns 3.
		CDataMgr.BuildDescSkill.GetFieldByName($"Skill{skillCount:d}", out ColNum);
		// A column index of 0 ends the count.
		while (ColNum > 0)
		{
			skillCount++;
			ColNum = 0;
			CDataMgr.BuildDescSkill.GetFieldByName($"Skill{skillCount:d}", out ColNum);
		}
		return skillCount;
	}

	public void InitUI()
	{
		if (category != 0)
		{
			int ColNum = -1;
			CDataMgr.GangBuildDesc.GetFieldByName("Name", out ColNum);
			BuildingName.text = CDataMgr.GangBuildDesc.GetData<string>(category, ColNum);
			int skillLength = GetSkillLength();
			mSkillLayout.childrens.Clear();
			for (int i = 0; i < skillLength; i++)
			{
				// Skills[0] is only a template to clone, so Skills must have at least one element.
				GameObject gameObject = NGUITools.AddChild(mSkillLayout.gameObject, Skills[0].gameObject);
				mSkillLayout.AddChild(gameObject, false);
				GangBuildingSkillCell component = gameObject.GetComponent<GangBuildingSkillCell>();
				GameObjectOperator.SetGameObjectActive(gameObject);
				OnInitSkillCellFinish onInitSkillCellFinish = null;
				CDataMgr.GangBuildDesc.GetFieldByName($"Skill{i:d}", out ColNum);
				int skillID = CDataMgr.GangBuildDesc.GetData<int>(category, ColNum);
				// Only the first cell gets a callback. When that cell reports back with its own
				// id, the detail view opens on that skill.
				if (i == 0)
				{
					onInitSkillCellFinish = delegate(int backSkillId)
					{
						if (skillID == backSkillId)
						{
							Client.DoRefreshGangSkillCell(skillID);
						}
					};
				}
				component.SetCell(skillID, buildingLevel, onInitSkillCellFinish);
			}
		}
	}

	private void RefreshCurSkill(int skillID)
	{
		m_CurskillID = skillID;
		int skillLevel = 0;
		// If any gang data is missing, the labels stay as they were, but m_CurskillID already
		// holds the new id.
		if (GangSenceController.mSelf == null || GangSenceController.mSelf.GangMgr == null || GangSenceController.mSelf.GangMgr.BuildingList == null || GangSenceController.mSelf.GangMgr.BuildingList.skills == null)
		{
			return;
		}
		int count = GangSenceController.mSelf.GangMgr.BuildingList.skills.Count;
		// A skill the gang lacks stays at level 0. The loop doesn't stop on a match, so the last
		// match wins.
		for (int i = 0; i < count; i++)
		{
			if (GangSenceController.mSelf.GangMgr.BuildingList.skills[i].skill_id == skillID)
			{
				skillLevel = GangSenceController.mSelf.GangMgr.BuildingList.skills[i].level;
			}
		}
		CurSkillName.text = CDataMgr.Skills.GetData<string>(skillID, WDB_SkillTableField.Skill_Name) + " " + $"[6fff21]{skillLevel:d}[-]/{buildingLevel * maxLevel:d}";
		CurSkillLevel.text = string.Empty;
		string desc = CDataMgr.Skills.GetData<string>(skillID, WDB_SkillTableField.Desc);
		// Desc must contain '#'. The text before it goes to the attribute label and the text after
		// it to the description.
		string[] descParts = desc.Split('#');
		CurSkillAttr.text = descParts[0];
		CurSkillDesc.text = descParts[1];
		int contribution = GangSenceController.mSelf.GangMgr.Me.gang_contribution;
		int unlockLevel = CDataMgr.Skills.GetData<int>(skillID, WDB_SkillTableField.UnLock);
		int levelStep = CDataMgr.Skills.GetData<int>(skillID, WDB_SkillTableField.Level_V);
		// Required level grows linearly. With UnLock 10, Level_V 5 and level 2, this shows 20.
		NeedLevel.text = $"{unlockLevel + skillLevel * levelStep}";
		int honorType = CDataMgr.Skills.GetData<int>(skillID, WDB_SkillTableField.Honor);
		int ColNum = -1;
		CDataMgr.Cost.GetFieldByName("Honor_" + honorType, out ColNum);
		int contributionType = CDataMgr.Skills.GetData<int>(skillID, WDB_SkillTableField.Contribution);
		CDataMgr.Cost.GetFieldByName("Contribution_" + contributionType, out ColNum);
		// Row skillLevel + 1 holds the cost of the next level.
		NeedProffer.text = TextColor(CDataMgr.Cost.GetData<int>(skillLevel + 1, ColNum), contribution) + "/" + contribution;
	}

	/// <summary>
	/// Green when the cost fits the player's contribution, red otherwise: a cost of 50 against 80
	/// is green.
	/// </summary>
	private string TextColor(int num, int judgeNum)
	{
		if (num <= judgeNum)
		{
			return $"[6fff21]{num:d}[-]";
		}
		return $"[ff0000]{num:d}[-]";
	}

	private void OnClose()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}

	private void OnUpdate()
	{
		CClientSendMessage.SendGangSkillUpgrade(m_CurskillID, GangSenceController.mSelf.GangMgr);
	}

	/// <summary>
	/// Handles the upgrade reply: stores the skill, redraws the details, asks the cells to refresh,
	/// and shows a tip over UpdateBtn.
	/// </summary>
	private void UpdateSkill(net_protocol.Skill skill)
	{
		GangSenceController.mSelf.GangMgr.UpdateSkill(skill);
		RefreshCurSkill(skill.skill_id);
		Client.DoRefreshGangSkillCell(skill.skill_id);
		TextTip.Add("Prefab/UI/TextTip", UpdateBtn, CDataMgr.GetText(EClientText.E_CT_312), Color.green, new Vector3(0f, 20f, 2f));
	}
}
