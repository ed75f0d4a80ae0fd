/*
 * Shows one fairy in a selectable list with its name and level, stars, current skill, head image
 * and skill order, and marks itself as the selection on click. SetFairyInfo has to run before a
 * skill-equip event arrives, because the handler reloads the stored fairy by its id.
 */
using UnityEngine;
using net_protocol;

public class FairyCallInfoCell : MonoBehaviour {
	public GameObject m_SelectBack;
	public UILabel m_FairyNameAndLevel;
	public GhostStar m_Stars;
	public UILabel m_SkillName;
	public FairyHeadImageData m_FairyHead;
	public UILabel m_SkillOrder;
	CFairy mFairyInfo;

	void OnEnable()
	{
		Client.Instance.FairySkillEquipEve += FairySkillEquipEve;
	}
	void OnDisable()
	{
		Client.Instance.FairySkillEquipEve -= FairySkillEquipEve;
	}
	void FairySkillEquipEve (S2CSkills skills)
	{
		// Reloads the fairy from FairyMgr so the skill name and order reflect the new equip.
		CFairy fairyInfo = Client.Instance.FairyMgr.GetFairy (mFairyInfo.FairyId);
		SetFairyInfo (fairyInfo);
	}

	public void SetFairyInfo(CFairy fairyInfo)
	{
		mFairyInfo = fairyInfo;
		// A level above 0 is appended as "+level"; otherwise ColorNameLevel is shown as is.
		if (mFairyInfo.Level > 0) {
			m_FairyNameAndLevel.text = mFairyInfo.ColorName + "+" + mFairyInfo.Level;
		}else{
			m_FairyNameAndLevel.text = (mFairyInfo.ColorNameLevel);
		}
		
		m_Stars.SetStar(mFairyInfo.CurrentStar);
		m_SkillName.text = CDataMgr.GetText(12060)+":"+fairyInfo.CurSkillName;
		m_FairyHead.SetFairyId(mFairyInfo.FairyId);
		int orderIndex = Client.Instance.FairyMgr.GetFairySkillPos(fairyInfo.FairyId);
		// A negative position hides the order label; positions are shown 1-based, so 0 appears as
		// 1.
		if(orderIndex >= 0)
		{
			GameObjectOperator.SetGameObjectActive(m_SkillOrder);
			m_SkillOrder.text = CDataMgr.GetText(47131) + (orderIndex + 1);
		}
		else{
			GameObjectOperator.SetGameObjectUnActive(m_SkillOrder);
		}
	}

	void OnClick()
	{
		// Deselects every FairyCallInfoCell in the scene, then selects this one and stores its
		// fairy before raising the select event.
		var allSkills = GameObject.FindObjectsOfType<FairyCallInfoCell> ();
		for (int i = 0;i < allSkills.Length;++i) {
			allSkills[i].SetClickState (false);
		}
		SetClickState (true);
		Client.Instance.FairyMgr.CallSettingSelectFairy = mFairyInfo;
		Client.DoFairyCallSelectEve ();
	}

	public void SetClickState(bool bSelect)
	{
		if (bSelect) {
			GameObjectOperator.SetGameObjectActive(m_SelectBack);
		}
		else{
			GameObjectOperator.SetGameObjectUnActive(m_SelectBack);
		}
	}
}
