/*
 * Builds the role skill list for the selected skill class, one cell per sub-skill. It rebuilds the
 * list whenever the client raises a class-selection or skill-data event. Subscriptions are made in
 * Awake and removed in OnDestroy so destroyed lists get no events.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 技能列表
/// </summary>
public class SkillListController : MonoBehaviour
{
	
	public GameObject m_ItemCell;//单元格
	public GameObject m_RoleSkillList;//角色技能列表
	public GameObject ScrollBtn;
	
	private Vector3 mOrgPos;

	void Awake()
	{
		Singleton<Client>.Instance.SelectSkillClass += RefreshRoleSkillList;
		Singleton<Client>.Instance.SkillDataUpdate += ResetUI;
	}

	void OnDestroy()
	{
		Singleton<Client>.Instance.SelectSkillClass -= RefreshRoleSkillList;
		Singleton<Client>.Instance.SkillDataUpdate -= ResetUI;
	}

	void OnEnable()
	{
		// Recorded on each enable so every rebuild can snap the list back here.
		mOrgPos = m_RoleSkillList.transform.localPosition;
		OnSkillLoaded();
	}
	
	private void OnSkillLoaded()
	{
		UIDragObject drag;
		NGUITools.RemoveChildImmediate(m_RoleSkillList.transform);
		List<RoleSkillData> mRoleSkillData=Client.RoleSkills.Skills[Client.RoleSkills.SelectSkillClassID-1].subSkills;
		int count=mRoleSkillData.Count;
		for (int i=0; i<count; i++) {
			GameObject obj=NGUITools.AddChild(m_RoleSkillList,m_ItemCell);
			RoleSkillCell cell=obj.GetComponent<RoleSkillCell>();
			cell.SetCell(mRoleSkillData[i]);
			
			// Each cell drags the list through its existing UIDragObject. The second, added one
			// drags the scroll button with scale (0,-1,0), so it moves vertically against the
			// drag.
			drag=obj.GetComponent<UIDragObject>();
			drag.target=m_RoleSkillList.transform;
			
			drag=obj.AddComponent<UIDragObject>();
			drag.target=ScrollBtn.transform;
			drag.restrictWithinPanel=true;
			drag.scale=new Vector3(0,-1,0);
		}

		// Dragging and the scroll button's collider turn on only for more than 3 entries. Shorter
		// lists presumably fit without scrolling.
		if(count<=3) {
			SetDragState(false);
		}
		else {
			SetDragState(true);
		}


		m_RoleSkillList.transform.localPosition=mOrgPos;//恢复到初始位置及设定拖拽范围
		m_RoleSkillList.GetComponent<UIGrid>().repositionNow=true;
		RoleSkillUI.SelectCell();
	}

	private void SetDragState(bool active)
	{
		UIDragObject[] comps=gameObject.GetComponentsInChildren<UIDragObject>(true);
		for(int i=0; i<comps.Length; ++i) {
			comps[i].enabled=active;
		}
		ScrollBtn.collider.enabled=active;
	}
	
	/// <summary>
	/// The index argument is ignored; any skill data update causes a full rebuild.
	/// </summary>
	private  void ResetUI(int index){
		OnSkillLoaded();
	}
	
	private void RefreshRoleSkillList()
	{
		OnSkillLoaded();
	}
}
