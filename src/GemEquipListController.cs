/*
 * Builds the scrolling list for the gem page that is open, reading GemRoleUI.GemType on enable.
 * For the role and mercenary pages it creates one GemEquipCell per equipment part. For the compose
 * page it creates one GemCell per distinct compose target of the gems held, placed in per-type
 * grids. One frame after building, the first cell is clicked so that a selection exists. Cells are
 * destroyed on disable, so each enable rebuilds from scratch; a gem handed over for combining is
 * resolved in Start, which clicks its target cell.
 */
using UnityEngine;
using System.Collections;
using net_protocol;
using System.Collections.Generic;

public class GemEquipListController : MonoBehaviour
{
	public GameObject m_ItemCell;
	public GameObject m_GemEquipList;
	public GameObject[] gemList;

	private int type;
	private List<CItem> equipList = new List<CItem>();
	private List<GameObject> equipCells = new List<GameObject>();
	private List<int> composeIDList = new List<int>();
	/// <summary>
	/// Static; holds how many non-empty gem bag slots were gathered in the last compose build.
	/// </summary>
	public static int listCount = 0;

	void OnDisable()
	{
		for (int i = 0; i < equipCells.Count; i++)
		{
			Object.Destroy(equipCells[i].gameObject);
		}
		equipList.Clear();
		equipCells.Clear();
		composeIDList.Clear();
		// Clearing GemToCombie here means a handed-over gem is acted on only once.
		Client.GemStoneMgr.GemToCombie = null;
	}

	void OnEnable()
	{
		type = GemRoleUI.GemType;
		OnListLoaded();
	}

	void Start()
	{
		if (Client.GemStoneMgr.GemToCombie != null)
		{
			StartCoroutine(WaitToReposition());
		}
	}

	IEnumerator WaitToReposition()
	{
		// Waits one frame so that the cells created during OnEnable exist before they are
		// searched.
		yield return 0;
		GemCell[] cells = GetComponentsInChildren<GemCell>(true);
		int gemId = Client.GemStoneMgr.GemToCombie.GetID();
		int count = CDataMgr.Gem.GetRecordCount();
		int composeGemID = 0;
		for (int i = 0; i < count; i++)
		{
			// The first gem table row whose LvID equals the held gem's id gives the compose result
			// id; if no row matches, the id stays 0.
			if (CDataMgr.Gem.GetDataByNumber<int>(i, CGemTableField.LvID) == gemId)
			{
				composeGemID = CDataMgr.Gem.GetDataByNumber<int>(i, CGemTableField.ID);
				break;
			}
		}

		for (int i = 0; i < cells.Length; i++)
		{
			if (cells[i].m_gemID == composeGemID)
			{
				// The click is sent to the cell's parent object, not to the GemCell itself.
				cells[i].transform.parent.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
				break;
			}
		}
		Client.GemStoneMgr.ComposeGemID = composeGemID;
		Client.DoRefreshGemEquipUI();
	}

	void OnListLoaded()
	{
		if (type == (int)GemEquipType.Compose)
		{
			SetGemComposeCellList();
		}
		else
		{
			SetPartIdCellList();
		}
		StartCoroutine(SelectWhenEnable());
	}

	void SetGemComposeCellList()
	{
		CContainer container = new CContainer();
		if (type == (int)GemEquipType.Compose)
		{
			container = Client.Inventory.GetContainerEx((int)CContainer.Index.GEM);
		}
		if (container.GetCapability() > 0)
		{
			for (int i = 0; i < container.GetCapability(); i++)
			{
				if (container.LookItem(i) != null)
				{
					equipList.Add(container.LookItem(i));
				}
			}
			listCount = equipList.Count;
			for (int i = 0; i < listCount; i++)
			{
				// isFit both tests and records the compose id, so AddCell reads the entry just
				// appended; further gems with the same target get no second cell.
				if (isFit(equipList[i]))
				{
					AddCell(false);
				}
			}
			m_GemEquipList.GetComponent<UIGrid>().Reposition();
		}
	}

	void SetPartIdCellList()
	{
		if (type == (int)GemEquipType.Role || type == (int)GemEquipType.Mercenary)
		{
			Client.GemStoneMgr.CurGemEquipType = (GemEquipType)type;
			PBGem gems = Client.GemStoneMgr.GetRightGem((GemEquipType)type);
			if (gems == null)
			{
				return;
			}
			for (int i = 0; i < gems.gem_part.Count; i++)
			{
				GameObject cell = NGUITools.AddChild(m_GemEquipList, m_ItemCell);
				equipCells.Add(cell);
				GemEquipCell dataCell = cell.GetComponent<GemEquipCell>();
				dataCell.SetItem(gems.gem_part[i]);
				UIDragObject[] drags = cell.GetComponentsInChildren<UIDragObject>();
				foreach (UIDragObject drag in drags)
				{
					drag.target = m_GemEquipList.transform;
				}
			}
			m_GemEquipList.GetComponent<UIGrid>().Reposition();
		}
	}

	IEnumerator SelectWhenEnable()
	{
		yield return 0;
		// With no cells built, for example when GetRightGem returned null, nothing gets selected.
		if (equipCells.Count > 0)
		{
			equipCells[0].SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		}
	}

	bool isFit(CItem item)
	{
		int id = item.GetID();
		int count = CDataMgr.Gem.GetRecordCount();
		int composeGemId = 0;
		for (int i = 0; i < count; i++)
		{
			if (CDataMgr.Gem.GetDataByNumber<int>(i, CGemTableField.LvID) == id)
			{
				composeGemId = CDataMgr.Gem.GetDataByNumber<int>(i, CGemTableField.ID);
				break;
			}
		}
		if (composeGemId != 0 && !composeIDList.Contains(composeGemId))
		{
			composeIDList.Add(composeGemId);
			return true;
		}
		return false;
	}

	void AddCell(bool needRefresh)
	{
		if (composeIDList.Count - 1 < 0 || composeIDList.Count - 1 >= composeIDList.Count)
		{
			return;
		}
		int composeId = composeIDList[composeIDList.Count - 1];
		// The gem table Type is 1-based, so subtracting one gives the grid index. Example: Type 3
		// goes into gemList[2], and a type beyond the array is skipped.
		int type = CDataMgr.Gem.GetData<int>(composeId, CGemTableField.Type) - 1;
		if (type >= gemList.Length)
		{
			return;
		}
		GameObject cell = NGUITools.AddChild(gemList[type], m_ItemCell);
		equipCells.Add(cell);
		GemCell dataCell = cell.GetComponent<GemCell>();
		dataCell.SetCell(composeId);
		cell.SetActive(false);
		UIDragObject drag = cell.GetComponent<UIDragObject>();
		drag.target = m_GemEquipList.transform;
		// A cell added after the initial build also tells the nested GemListController which type
		// and id to refresh.
		if (needRefresh)
		{
			GemListController listController = GetComponentInChildren<GemListController>();
			if (listController != null)
			{
				listController.RefreshCell(type, composeId);
			}
		}
	}

	void HandleGemMerge(int gemID)
	{
		// Unity's overloaded equality makes this true once the component is destroyed, so late
		// merge callbacks are ignored.
		if (this == null || gameObject == null)
		{
			return;
		}
		CItem gem = Client.Inventory.FindGem(gemID);
		if (gem != null && isFit(gem))
		{
			AddCell(true);
		}
	}
}
