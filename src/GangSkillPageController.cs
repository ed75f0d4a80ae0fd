/*
 * Drives one page of gang skills, made of a building panel and a fixed array of skill icons. The
 * first refresh loads table data through loadNdbs, which needs SetCategory to have run first.
 * loadNdbs collects every Skills record whose Skill_Type equals skill_type, sorts those ids, hands
 * them to the icons in order, names the tab and wires the select callbacks of the building and the
 * icons. The refresh methods then match server building and skill data to icons by position in
 * skill_ids. selected_skill is -1 when the building is chosen, and it decides whether ShowResult
 * shows the building's result or the selected icon's.
 */
using net_protocol;
using System.Collections.Generic;
using UnityEngine;

public class GangSkillPageController : MonoBehaviour
{
    /// <summary>
    /// 帮派建筑面板
    /// </summary>
    public GangBuildingController building;
    /// <summary>
    /// Icon slots are filled in sorted id order, so icon i pairs with skill_ids[i]. Ids beyond this
    /// array's length get no icon.
    /// </summary>
    public GangSkillIconController[] skills;
    // skill type is serveral skillid's type
    public int skill_type = 0;
    public UILabel pageTab;
    // whether skillpage's ndb has been loaded
    private bool bNdbLoaded = false;
    // contain skill ids
    private List<int> skill_ids = new List<int>();
    // cache
    private int selected_skill = -1;
    /// <summary>
    /// Stays -1 until SetCategory runs, and loadNdbs refuses to load while it is -1. It also serves
    /// as the GangBuildDesc record index for the tab name.
    /// </summary>
    private int category = -1;

    void OnEnable()
    {
        // Each enable resets the selection to the building view. Before the data is loaded this
        // does nothing.
        SelectBuilding();
    }

    /// <summary>
    /// Pushes the category to the building and every icon. Call it before any refresh, because
    /// loading fails while category is -1.
    /// </summary>
    public void SetCategory(int id)
    {
        category = id;
        building.SetCategory(category);
        foreach (GangSkillIconController skill in skills)
            skill.SetCategory(category);
    }

    // refresh building info and skills
    public void RefreshAll(S2CGangBuilding buildInfo, List<Skill> skillList)
    {
        // 1. assure that ndb has been loaded
        if (!bNdbLoaded && !loadNdbs())
        {
            // A failed load leaves the page unchanged, and the next refresh call tries the load
            // again.
            return;
        }

        // 2. refresh building info
        building.RefreshInfo(buildInfo, false);

        // refresh all skills
        for (int i = 0; i < skill_ids.Count; i++)
        {
            if (i >= skills.Length) break;
            skills[i].RefreshBuildingInfo(buildInfo.building_category, buildInfo.building_level);
            // Linear search for this icon's server record. An icon whose id is missing from
            // skillList keeps its previous skill info.
            Skill skill = null;
            foreach (Skill s in skillList)
            {
                if (s.skill_id == skill_ids[i])
                {
                    skill = s;
                    break;
                }
            }
            if (skill != null)
                skills[i].RefreshSkillInfo(skill, false);
        }

        // 4. show result
        ShowResult();
    }

    /// <summary>
    /// Works like RefreshAll but passes true to the building and never touches skill info. Only the
    /// building category and level reach the icons.
    /// </summary>
    public void RefreshBuilding(S2CGangBuilding buildInfo)
    {
        // 1. assure that ndb has been loaded
        if (!bNdbLoaded && !loadNdbs())
            return;

        // 2. refresh building info
        building.RefreshInfo(buildInfo, true);

        // refresh all skills
        for (int i = 0; i < skill_ids.Count; i++)
        {
            if (i >= skills.Length) break;
            skills[i].RefreshBuildingInfo(buildInfo.building_category, buildInfo.building_level);
        }

        // 4. show result
        ShowResult();
    }

    /// <summary>
    /// Finds the icon by the id's position in skill_ids. An id not on this page or past the last
    /// icon is ignored, and before loading skill_ids is empty, so nothing happens. The result panel
    /// is redrawn only when this skill is the selected one.
    /// </summary>
    public void RefreshSkill(Skill skillData)
    {
        int idx = -1;
        for (int i = 0; i < skill_ids.Count; i++)
        {
            if (skill_ids[i] == skillData.skill_id)
            {
                idx = i;
                break;
            }
        }

        if (idx > -1 && idx < skills.Length)
        {
            skills[idx].RefreshSkillInfo(skillData, true);
            if (selected_skill == skillData.skill_id)
                ShowResult();
        }
    }

	public void SelectBuilding()
	{
		// Before loading, the callbacks are unwired and skill_ids is empty, so a selection would
		// have nothing to show.
		if (!bNdbLoaded)
			return;
		// cache
		selected_skill = -1;
		LightDownSkills();
		ShowResult();
	}

	public void SelectSkill(int skillid)
	{
		if (!bNdbLoaded)
			return;
		selected_skill = skillid;
		LightUpSkill(skillid);
		ShowResult();
	}

	private void ShowResult()
	{
		if (selected_skill == -1)
		{
			building.ShowResult();
		}
		else
		{
			int skillidx = 0;
			for (int i = 0; i < skill_ids.Count; i++)
			{
				if (skill_ids[i] == selected_skill)
				{
					skillidx = i;
					break;
				}
			}
			// Guards the icon array when the selected id sits past the last icon.
			if (skillidx >= skills.Length) 
				return;
			skills[skillidx].ShowResult();
		}
	}

	private void EnableResult()
	{
		if (selected_skill == -1)
		{
			LightDownSkills();
			building.EnableResult();
		}
		else
		{
			int skillidx = 0;
			for (int i = 0; i < skill_ids.Count; i++)
			{
				if (skill_ids[i] == selected_skill)
				{
					skillidx = i;
					break;
				}
			}
			if (skillidx >= skills.Length)
				return;
			LightUpSkill(skill_ids[skillidx]);
			skills[skillidx].EnableResult();
		}
	}

	/// <summary>
	/// Unchecks every icon that carries a UIRadioUnactiveButton. Icons without one are left as they
	/// are.
	/// </summary>
	private void LightDownSkills()
	{
		foreach (GangSkillIconController skill in skills)
		{
			var js = skill.gameObject.GetComponent<UIRadioUnactiveButton>();
			if (js != null)
			{
				js.InitCheck(false);
			}
		}
	}

	/// <summary>
	/// Checks the icons whose id matches and unchecks all others. Only icons with a
	/// UIRadioUnactiveButton change.
	/// </summary>
	private void LightUpSkill(int skillid)
	{
		foreach (GangSkillIconController skill in skills)
		{
			var js = skill.gameObject.GetComponent<UIRadioUnactiveButton>();
			if(js != null)
			{
				if(skill.GetSkillId() == skillid)
				{
					js.InitCheck(true);
				}else{
					js.InitCheck(false);
				}
			}
		}
	}

    /// <summary>
    /// Returns true at once after a successful load. Each early false leaves bNdbLoaded false, so
    /// the next refresh repeats the whole load from the field lookups.
    /// </summary>
    public bool loadNdbs()
    {
        if (bNdbLoaded == true)
            return true;

        // category的大小不需要判断，因为skill的个数是固定的
        if (category == -1)
            return false;

        int fieldTypeIdx = -1;
		if (!CDataMgr.Skills.GetFieldByName("Skill_Type", out fieldTypeIdx))
			return false;

        int fieldIdIdx = -1;
        if (!CDataMgr.Skills.GetFieldByName("Id", out fieldIdIdx))
            return false;

        skill_ids.Clear();
        for (int i = 0, iCount = CDataMgr.Skills.GetRecordCount(); i < iCount; ++i)
        {
            // This local shadows the field: this.skill_type is the page's filter, and this value
            // is the record's type.
            int skill_type = CDataMgr.Skills.GetDataByNumber<int>(i, fieldTypeIdx);
            if (skill_type == this.skill_type)
            {
                int skill_id = CDataMgr.Skills.GetDataByNumber<int>(i, fieldIdIdx);
                // skill_ids is cleared before the scan, so a retry after a failed load starts
                // from an empty list.
                skill_ids.Add(skill_id);
            }
        }

        // sort skill_ids
        skill_ids.Sort();

        // After sorting, icon i gets the i-th smallest id. For example, records with ids 305, 301
        // and 303 give icons 0, 1 and 2 the ids 301, 303 and 305.
        for (int i = 0; i < skill_ids.Count; i++)
        {
            // Like the refresh loops, ids past the end of the skills array are dropped.
            if (i >= skills.Length) break;
            skills[i].SetSkill(skill_ids[i]);
        }

        // get name
        int nameFieldIdx = -1;
        if (!CDataMgr.GangBuildDesc.GetFieldByName("Name", out nameFieldIdx))
            return false;
        pageTab.text = CDataMgr.GangBuildDesc.GetData<string>(category, nameFieldIdx);

        if (!building.LoadNdb())
            return false;

        foreach (var skill in skills)
        {
            if (!skill.LoadNdb())
                return false;
        }

		// Callbacks are wired only after every LoadNdb has succeeded, and the flag is set last.
		building.OnSelectBuilding = SelectBuilding;
		foreach (var skill in skills)
			skill.OnSelectGangSkill = SelectSkill;

        bNdbLoaded = true;
        return true;
    }
}
