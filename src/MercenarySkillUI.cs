/*
 * Shows the skill grid and selected-skill panel for the mercenary in
 * Client.MercenaryMgr.ViewMercenarySlotId, and plays a spinning highlight when a new skill
 * arrives. RefreshUI redraws the grid from the mercenary's Skill list and SkillSlot. m_CurSkill
 * decides what fills the detail panel, and the three Client events subscribed in OnEnable update
 * both. RefreshCurSkill starts the spin: TurnTable builds a lap path, and the MoveGrid coroutine
 * walks it, then plays PlayEffect, redraws and calls Client.DoResetMercenaryBtn. isTurnTable stays
 * true while the spin runs and is read by MercenaryStudySkillUI.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using net_protocol;
using UnityEngine;

public class MercenarySkillUI : MonoBehaviour
{
	public MercenarySkillCell[] m_Skills;
	public UILabel m_SkillName;
	public UILabel m_SkillQual;
	public UILabel m_SkillAttr;
	public UITexture m_CurTex;
	public UILabel m_LockLbl;
	public UILabel m_LockNum;
	private Mercenary mer;
	/// <summary>
	/// Skill shown in the detail panel; null or a skill_id of 0 means no selection and a cleared
	/// panel.
	/// </summary>
	private PBMercenarySkill m_CurSkill;
	private int merSkillNum = 0;
	private int merSkillHole = 0;
	public bool isTurnTable = false;
	private GameObject mWidget;

	private void OnEnable()
	{
		Singleton<Client>.Instance.RefreshMercenarySkillCell += RefreshMercenarySkillCell;
		Singleton<Client>.Instance.RefreshMercenary += RefreshUI;
		Singleton<Client>.Instance.RefreshMercenaryCurSkill += RefreshCurSkill;
		m_CurSkill = new PBMercenarySkill();
		m_CurSkill.skill_id = 0;
		m_CurSkill.@lock = false;
		mer = new Mercenary();
		isTurnTable = false;
		this.RefreshUI();
		Client.DoRefreshMercenarySkillCell(this.m_CurSkill);
	}

	private void OnDisable()
	{
		Singleton<Client>.Instance.RefreshMercenarySkillCell -= RefreshMercenarySkillCell;
		Singleton<Client>.Instance.RefreshMercenary -= RefreshUI;
		Singleton<Client>.Instance.RefreshMercenaryCurSkill -= RefreshCurSkill;
	}

	private void Start()
	{
		this.RefreshUI();
		Client.DoRefreshMercenarySkillCell(this.m_CurSkill);
	}

	private void RefreshUI()
	{
		// Assumes a mercenary exists for the viewed slot and that m_Skills has at least as many
		// cells as it has skills.
		Mercenary mercenaryBySlotID = Client.MercenaryMgr.GetMercenaryBySlotID(Client.MercenaryMgr.ViewMercenarySlotId);
		this.merSkillNum = mercenaryBySlotID.Skill.Count;
		this.merSkillHole = mercenaryBySlotID.SkillSlot;
		// When the viewed mercenary changes, its first skill (or none) becomes the selection and
		// is passed to Client.DoRefreshMercenarySkillCell; for the same mercenary the selection is
		// kept.
		if (this.mer.SlotID != mercenaryBySlotID.SlotID)
		{
			this.mer = mercenaryBySlotID;
			if (this.merSkillNum > 0)
			{
				this.m_CurSkill = this.mer.Skill[0];
				Client.DoRefreshMercenarySkillCell(this.m_CurSkill);
			}
			else
			{
				this.m_CurSkill = null;
				Client.DoRefreshMercenarySkillCell(null);
			}
		}
		else
		{
			this.mer = mercenaryBySlotID;
		}
		int lockedCount = 0;
		for (int i = 0; i < this.merSkillNum; i++)
		{
			this.m_Skills[i].SetSkill(this.mer.Skill[i]);
			if (this.mer.Skill[i].@lock)
			{
				lockedCount++;
			}
		}
		// Cells past the last skill are emptied, then cells from SkillSlot onward are drawn
		// locked, so a cell can be empty yet open.
		for (int i = this.merSkillNum; i < this.m_Skills.Length; i++)
		{
			this.m_Skills[i].SetSkill(null);
		}
		int skillSlot = this.mer.SkillSlot;
		for (int i = skillSlot; i < this.m_Skills.Length; i++)
		{
			this.m_Skills[i].SetLock();
		}
		// Shows locked skills over SkillSlot minus 2, e.g. 2 locked with SkillSlot 6 reads "2/4".
		this.m_LockNum.text = string.Concat(new object[]
		{
			lockedCount,
			"/",
			skillSlot - 2
		});
		if (this.m_CurSkill != null && this.m_CurSkill.skill_id != 0)
		{
			this.RefreshAttr(this.m_CurSkill);
			if (this.m_CurSkill.@lock)
			{
				this.m_LockLbl.text = CDataMgr.GetText(EClientText.E_CT_12096);
			}
			else
			{
				this.m_LockLbl.text = CDataMgr.GetText(EClientText.E_CT_12034);
			}
		}
		else
		{
			this.m_SkillName.text = string.Empty;
			this.m_SkillQual.text = string.Empty;
			this.m_SkillAttr.text = string.Empty;
			this.m_CurTex.material = null;
			this.m_LockLbl.text = CDataMgr.GetText(EClientText.E_CT_12034);
		}
	}

	/// <summary>
	/// Name and quality text are wrapped in NGUI colour markup "[colour]text[-]", using
	/// QuanlityColorString indexed by the skill's quality value. A null skill clears the panel; a
	/// skill id of 0 or less leaves it unchanged.
	/// </summary>
	private void RefreshAttr(PBMercenarySkill skill)
	{
		if (skill != null)
		{
			int skill_id = skill.skill_id;
			if (skill_id > 0)
			{
				int quality = CDataMgr.Skills.GetData<int>(skill_id, WDB_SkillTableField.Skill_Quality);
				string colour = CItemProto.QuanlityColorString[quality];
				this.m_SkillName.text = string.Format("[{0}]{1}[-]", colour, CDataMgr.Skills.GetData<string>(skill_id, WDB_SkillTableField.Skill_Name));
				this.m_SkillQual.text = string.Format("[{0}]{1}[-]", colour, CDataMgr.Skills.GetData<string>(skill_id, WDB_SkillTableField.Skill_QualityDesc));
				this.m_SkillAttr.text = CDataMgr.Skills.GetData<string>(skill_id, WDB_SkillTableField.Desc);
				string filename = "Textures/UI/SkillIcon/" + CDataMgr.Skills.GetData<string>(skill_id, WDB_SkillTableField.Icon);
				this.m_CurTex.material = Singleton<TextureMgr>.Instance.GetMaterialPath(filename, this.m_CurTex, TextureMgr.TextureResizeType.NotResize, false, ".png", null);
				this.m_CurTex.depth = 11;
			}
		}
		else
		{
			this.m_SkillName.text = string.Empty;
			this.m_SkillQual.text = string.Empty;
			this.m_SkillAttr.text = string.Empty;
			this.m_CurTex.material = null;
			this.m_LockLbl.text = CDataMgr.GetText(EClientText.E_CT_12034);
		}
	}

	private void RefreshMercenarySkillCell(PBMercenarySkill skill)
	{
		this.m_CurSkill = skill;
		this.RefreshUI();
	}

	private void OnLock()
	{
		if (this.m_CurSkill != null && this.m_CurSkill.skill_id != 0)
		{
			CClientSendMessage.SendMercenarySkillLockStatus(this.m_CurSkill);
		}
	}

	private void OnLearn()
	{
		// Creates the learning window once, under this object's grandparent; after that window
		// destroys itself, Unity's null check lets a new one be made.
		if (this.mWidget == null)
		{
			string path = "Prefab/UI/MercenaryStudySkillUI";
			GameObject prefab = (GameObject)Resources.Load(path, typeof(GameObject));
			this.mWidget = NGUITools.AddChild(base.transform.parent.parent.gameObject, prefab);
		}
	}

	/// <summary>
	/// Disables the colliders of all open slots so cells can't be clicked during the spin. The
	/// given id becomes the selection, and the spin aims at that id's index in the skill list; with
	/// no match, no spin starts.
	/// </summary>
	private void RefreshCurSkill(int skillID)
	{
		for (int i = 0; i < this.merSkillHole; i++)
		{
			this.m_Skills[i].gameObject.collider.enabled = false;
		}
		PBMercenarySkill curSkill = new PBMercenarySkill();
		curSkill.skill_id = skillID;
		curSkill.@lock = false;
		this.m_CurSkill = curSkill;
		int count = this.mer.Skill.Count;
		for (int j = 0; j < count; j++)
		{
			if (skillID == this.mer.Skill[j].skill_id)
			{
				this.TurnTable(j);
				break;
			}
		}
	}

	private void TurnTable(int slot)
	{
		this.isTurnTable = true;
		List<MercenarySkillCell> posList = this.CalculatePath(0, slot);
		int skillCount = this.m_Skills.Length;
		for (int i = 0; i < skillCount; i++)
		{
			for (int j = 0; j < 4; j++)
			{
				this.m_Skills[i].m_OutLights[j].SetActive(false);
			}
		}
		base.StartCoroutine(this.MoveGrid(posList));
	}

	/// <summary>
	/// The path runs from start to the last open slot, then two full laps, then cells 0 through
	/// end. With 4 open slots, start 0 and end 2 that is 4 + 4 + 4 + 3 = 15 steps, ending on cell
	/// 2.
	/// </summary>
	private List<MercenarySkillCell> CalculatePath(int start, int end)
	{
		List<MercenarySkillCell> list = new List<MercenarySkillCell>();
		list.AddRange(this.PartsArrayToList(true, start));
		list.AddRange(this.PartsArrayToList(true, 0));
		list.AddRange(this.PartsArrayToList(true, 0));
		list.AddRange(this.PartsArrayToList(false, end));
		return list;
	}

	private List<MercenarySkillCell> PartsArrayToList(bool isStart, int pos)
	{
		List<MercenarySkillCell> list = new List<MercenarySkillCell>();
		if (isStart)
		{
			for (int i = pos; i < this.merSkillHole; i++)
			{
				list.Add(this.m_Skills[i]);
			}
		}
		else
		{
			for (int i = 0; i <= pos; i++)
			{
				list.Add(this.m_Skills[i]);
			}
		}
		return list;
	}

	private IEnumerator MoveGrid(List<MercenarySkillCell> posList)
	{
		int max = posList.Count;
		MercenarySkillCell before = null;
		int i = 0;
		while (i < max)
		{
			// With fewer than two skills the walk is skipped, but the closing effect, redraw and
			// reset below still run.
			if (this.mer.Skill.Count < 2)
			{
				break;
			}
			if (before != null)
			{
				for (int k = 0; k < 4; k++)
				{
					before.m_OutLights[k].SetActive(false);
				}
			}
			before = posList[i];
			for (int k = 0; k < 4; k++)
			{
				before.m_OutLights[k].SetActive(true);
				PBMercenarySkill skill = posList[i].GetSkill();
				if (skill == null && i == max - 1)
				{
					int slotID = this.mer.Skill.Count - 1;
					this.m_Skills[slotID].SetSkill(this.mer.Skill[slotID]);
					skill = posList[i].GetSkill();
				}
				this.RefreshAttr(skill);
			}
			// Step delay eases in and out: 0.05 s normally, (6 - i) × 0.05 s over the first six
			// steps (0.3 s at i = 0), and (i + 10 - max) × 0.05 s over the last nine (0.45 s on
			// the final step). Where both apply, the second rule wins.
			float m_time = 0.05f;
			if (i < 6)
			{
				m_time = (float)(6 - i) * 0.05f;
			}
			if (i > max - 10)
			{
				m_time = (float)(i + 10 - max) * 0.05f;
			}
			yield return new WaitForSeconds(m_time);
			i++;
		}
		// The effect plays on the path's last cell, the selected skill's slot. A centre message
		// then names the mercenary and the new skill.
		base.StartCoroutine(this.PlayEffect(posList[max - 1].transform));
		this.RefreshUI();
		this.isTurnTable = false;
		Client.DoResetMercenaryBtn();
		string merName = CDataMgr.Mercenary_Rorm.GetData<string>(this.mer.MercenaryID, WDB_Mercenary_Rorm.MercenaryName);
		string skillName = CDataMgr.Skills.GetData<string>(this.m_CurSkill.skill_id, WDB_SkillTableField.Skill_Name);
		string str = string.Format(CDataMgr.GetText(EClientText.E_CT_12098), merName, skillName);
		Client.DoTishiCentre(0, str, 0);
		yield break;
	}

	private IEnumerator PlayEffect(Transform slot)
	{
		GameObject gPrefab = (GameObject)Resources.Load("Prefab/UI/GemMergeUIAnim", typeof(GameObject));
		Transform initTrans = gPrefab.transform;
		GameObject gObject = (GameObject)UnityEngine.Object.Instantiate(gPrefab, initTrans.position, initTrans.rotation);
		gObject.transform.parent = slot.parent;
		gObject.transform.localScale = new Vector3(1f, 1f, 1f);
		gObject.transform.localPosition = slot.localPosition;
		this.RefreshUI();
		yield return new WaitForSeconds(2f);
		UnityEngine.Object.Destroy(gObject);
		yield break;
	}
}
