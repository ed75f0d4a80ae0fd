/*
 * Runs the window for learning a mercenary skill from a bag item: a horizontal carousel of
 * distinct skill items, the centred item's name and stack counts, and the lock count with its
 * extra cost. Init builds itemList and a fresh MercenaryPageController with one cell per entry.
 * RefreshUI draws around CurItemSlotID, and RefreshItemList keeps counts current on bag events.
 * OnUse sends the item and keeps the button off until the ResetMercenaryBtn event arrives;
 * MercenarySkillUI calls Client.DoResetMercenaryBtn when its spin ends.
 */
using System;
using System.Collections.Generic;
using net_protocol;
using UnityEngine;

public class MercenaryStudySkillUI : MonoBehaviour
{
	public GameObject m_TurnPage;
	public UILabel m_ItemName;
	public UILabel m_LockNum;
	public UILabel m_ExtraCost;
	public Transform m_Target;
	public GameObject m_TurnPagePrefab;
	public int CurItemSlotID;
	public GameObject m_UseBtn;
	private MercenaryPageController pageController;
	private List<CItem> itemList = new List<CItem>();

	/// <summary>
	/// Subscribed in Awake and removed in OnDestroy, so these handlers keep running while the
	/// window is disabled.
	/// </summary>
	private void Awake()
	{
		Singleton<Client>.Instance.ItemSet += this.OnItemSet;
		Singleton<Client>.Instance.ItemDeleted += this.OnItemDeleted;
		Singleton<Client>.Instance.InventoryChange += this.RefreshBag;
		Singleton<Client>.Instance.ResetMercenaryBtn += this.ResetMercenaryBtn;
		Singleton<Client>.Instance.RefreshMercenarySkillCell += this.RefreshMercenarySkillCell;
	}

	private void OnDestroy()
	{
		Singleton<Client>.Instance.ItemSet -= this.OnItemSet;
		Singleton<Client>.Instance.ItemDeleted -= this.OnItemDeleted;
		Singleton<Client>.Instance.InventoryChange -= this.RefreshBag;
		Singleton<Client>.Instance.ResetMercenaryBtn -= this.ResetMercenaryBtn;
		Singleton<Client>.Instance.RefreshMercenarySkillCell -= this.RefreshMercenarySkillCell;
	}

	private void OnEnable()
	{
		this.Init();
		// Index 1 is the first real item, since Init pads index 0 with null.
		this.CurItemSlotID = 1;
		this.RefreshUI();
		// If the skill grid is still spinning, the use button starts disabled; the grid is found
		// by its cloned object name.
		GameObject skillUIObject = GameObject.Find("MercenarySkillUI(Clone)");
		if (skillUIObject != null)
		{
			MercenarySkillUI skillUI = skillUIObject.GetComponent<MercenarySkillUI>();
			if (skillUI != null)
			{
				if (skillUI.isTurnTable)
				{
					this.m_UseBtn.collider.enabled = false;
				}
				else
				{
					this.m_UseBtn.collider.enabled = true;
				}
			}
		}
	}

	private void Init()
	{
		this.itemList.Clear();
		CContainer mainBag = Client.Inventory.GetMainBag();
		for (int i = 0; i < mainBag.GetCapability(); i++)
		{
			CItem cItem = mainBag.LookItem(i);
			if (cItem != null)
			{
				// Collects bag items with one of four function codes, keeping a single entry per
				// item id.
				if (cItem.GetFunction() == 2000 || cItem.GetFunction() == 2100 || cItem.GetFunction() == 2200 || cItem.GetFunction() == 2300)
				{
					bool listed = false;
					foreach (CItem current in this.itemList)
					{
						if (current.GetID() == cItem.GetID())
						{
							listed = true;
							break;
						}
					}
					if (!listed)
					{
						this.itemList.Add(cItem);
					}
				}
			}
		}
		// Pads with null so CurItemSlotID - 1 and + 1 stay valid: items A, B give [null, A, B,
		// null], and an empty bag gives [null, null, null].
		CItem item = null;
		int count = this.itemList.Count;
		if (count == 0)
		{
			this.itemList.Add(item);
		}
		this.itemList.Insert(0, item);
		this.itemList.Add(item);
		count = this.itemList.Count;
		// The old controller and its cells are destroyed so enabling again doesn't stack
		// carousels. New cells are placed 116 units apart on x, each wired to m_Target and the new
		// controller.
		if (this.pageController != null)
		{
			foreach (GameObject cell in this.pageController.ItemCells)
			{
				UnityEngine.Object.Destroy(cell);
			}
			UnityEngine.Object.Destroy(this.pageController);
		}
		this.pageController = this.m_TurnPage.AddComponent<MercenaryPageController>();
		this.pageController.AllCount = count;
		this.pageController.ItemCells = new GameObject[count];
		this.pageController.target = base.gameObject;
		for (int i = 0; i < count; i++)
		{
			GameObject cellObject = NGUITools.AddChild(this.m_TurnPage, this.m_TurnPagePrefab);
			cellObject.transform.localPosition = new Vector3(116f * (float)i, 0f, 0f);
			ItemCell itemCell = cellObject.GetComponent<ItemCell>();
			itemCell.SetItem(this.itemList[i]);
			MercenaryStudySkillCell studyCell = cellObject.GetComponent<MercenaryStudySkillCell>();
			studyCell.target = this.m_Target;
			studyCell.BagController = this.pageController;
			this.pageController.ItemCells[i] = cellObject;
		}
	}

	private void RefreshUI()
	{
		// Requires CurItemSlotID between 1 and itemList.Count - 2 so both neighbours exist.
		CItem cItem = this.itemList[this.CurItemSlotID];
		if (cItem != null)
		{
			this.m_ItemName.text = cItem.GetName();
		}
		else
		{
			this.m_ItemName.text = string.Empty;
		}
		Mercenary mercenaryBySlotID = Client.MercenaryMgr.GetMercenaryBySlotID(Client.MercenaryMgr.ViewMercenarySlotId);
		if (mercenaryBySlotID != null)
		{
			int skillSlot = mercenaryBySlotID.SkillSlot;
			int lockLimit = skillSlot - 2;
			int lockedCount = 0;
			int skillCount = mercenaryBySlotID.Skill.Count;
			for (int j = 0; j < skillCount; j++)
			{
				if (mercenaryBySlotID.Skill[j].@lock)
				{
					lockedCount++;
				}
			}
			this.m_LockNum.text = lockedCount + "/" + lockLimit;
			// Extra cost comes from the skill-lock table, keyed by the locked count. A cost of
			// 10000 or more goes through a text template with the value divided by 10000 in whole
			// steps, e.g. 25000 gives 2.
			if (lockedCount == 0)
			{
				this.m_ExtraCost.text = 0.ToString();
			}
			else
			{
				int lockCost = CDataMgr.Mercenary_SkillLock.GetData<int>(lockedCount, WDB_Mercenary_SkillLock.Num);
				if (lockCost < 10000)
				{
					this.m_ExtraCost.text = lockCost.ToString();
				}
				else
				{
					string text = CDataMgr.GetText(EClientText.E_CT_5208);
					this.m_ExtraCost.text = string.Format(text, lockCost / 10000);
				}
			}
		}
		this.RefreshCell(this.pageController.ItemCells[this.CurItemSlotID - 1], false);
		this.RefreshCell(this.pageController.ItemCells[this.CurItemSlotID], true);
		this.RefreshCell(this.pageController.ItemCells[this.CurItemSlotID + 1], false);
		this.RefreshItemList();
	}

	/// <summary>
	/// Writes into each real item's cell the total quantity over all bag stacks with that id,
	/// skipping null padding, and dims a centred item with none left. The list itself isn't rebuilt
	/// here.
	/// </summary>
	private void RefreshItemList()
	{
		int count = this.itemList.Count;
		for (int i = 0; i < count; i++)
		{
			if (this.itemList[i] != null)
			{
				int quantity = 0;
				CContainer mainBag = Client.Inventory.GetMainBag();
				for (int j = 0; j < mainBag.GetCapability(); j++)
				{
					CItem cItem = mainBag.LookItem(j);
					if (cItem != null)
					{
						if (cItem.GetID() == this.itemList[i].GetID())
						{
							quantity += cItem.m_nQuantity;
						}
					}
				}
				UILabel countLabel = this.pageController.ItemCells[i].GetComponentInChildren<UILabel>();
				countLabel.text = quantity.ToString();
				if (i == this.CurItemSlotID && quantity == 0)
				{
					this.RefreshCell(this.pageController.ItemCells[this.CurItemSlotID], false);
				}
			}
		}
	}

	/// <summary>
	/// Sets the cell's first sprite, texture and label to white when active, or to 0.4 grey
	/// otherwise.
	/// </summary>
	private void RefreshCell(GameObject cell, bool isActive)
	{
		if (isActive)
		{
			UISlicedSprite sprite = cell.GetComponentInChildren<UISlicedSprite>();
			if (sprite != null)
			{
				sprite.color = new Color(1f, 1f, 1f);
			}
			UITexture texture = cell.GetComponentInChildren<UITexture>();
			if (texture != null)
			{
				texture.color = new Color(1f, 1f, 1f);
			}
			UILabel label = cell.GetComponentInChildren<UILabel>();
			if (label != null)
			{
				label.color = new Color(1f, 1f, 1f);
			}
		}
		else
		{
			UISlicedSprite sprite = cell.GetComponentInChildren<UISlicedSprite>();
			if (sprite != null)
			{
				sprite.color = new Color(0.4f, 0.4f, 0.4f);
			}
			UITexture texture = cell.GetComponentInChildren<UITexture>();
			if (texture != null)
			{
				texture.color = new Color(0.4f, 0.4f, 0.4f);
			}
			UILabel label = cell.GetComponentInChildren<UILabel>();
			if (label != null)
			{
				label.color = new Color(0.4f, 0.4f, 0.4f);
			}
		}
	}

	private void OnItemSet(CItem item, int src_slot)
	{
		this.RefreshItemList();
	}

	private void OnItemDeleted(CItem item, int src_slot)
	{
		this.RefreshItemList();
	}

	private void RefreshBag()
	{
		this.RefreshItemList();
	}

	private void OnUse()
	{
		// Compares the item's Para1 with the viewed mercenary's skill ids. Only an item whose
		// skill isn't already known is sent; otherwise a centre message is shown.
		CItem cItem = this.itemList[this.CurItemSlotID];
		if (cItem != null)
		{
			bool alreadyKnown = false;
			int para = cItem.GetPara1();
			Mercenary mercenaryBySlotID = Client.MercenaryMgr.GetMercenaryBySlotID(Client.MercenaryMgr.ViewMercenarySlotId);
			if (mercenaryBySlotID != null)
			{
				int count = mercenaryBySlotID.Skill.Count;
				for (int i = 0; i < count; i++)
				{
					if (para == mercenaryBySlotID.Skill[i].skill_id)
					{
						alreadyKnown = true;
					}
				}
			}
			if (!alreadyKnown)
			{
				CClientSendMessage.SendMercenarySkillUseItem(cItem.GetID());
				this.m_UseBtn.collider.enabled = false;
			}
			else
			{
				string text = CDataMgr.GetText(-201048);
				Client.DoTishiCentre(0, text, 0);
			}
		}
	}

	private void ResetMercenaryBtn()
	{
		this.m_UseBtn.collider.enabled = true;
		this.RefreshUI();
	}

	private void RefreshMercenarySkillCell(PBMercenarySkill skill)
	{
		this.RefreshUI();
	}

	/// <summary>
	/// Destroying the window runs OnDestroy, which removes its Client handlers.
	/// </summary>
	private void OnClose()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
