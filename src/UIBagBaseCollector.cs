/*
 * Builds a paged grid of bag cells under this object the first time it is enabled. RefreshUI
 * empties the lists and loads the cell prefab, then clones it into a temporary copy that serves
 * for sizing and as the cloning source. It adds a clipping panel, reuses or creates a page
 * controller, then builds pages, rows and cells, each parent getting a flow layout, and finally
 * adds one turn-page button per page. Cells go into one flat list in page, row, column order,
 * which the getters index directly.
 */
#define SRPG_DEV
using System.Collections.Generic;
using UnityEngine;

public class UIBagBaseCollector : MonoBehaviour {
	GameObject BagCellPrefab = null;
	GameObject TurnPageBtnPrefab = null;
	[SerializeField]
	private UIPageController PageController = null;
	public int CellBetweenSpace = 5;
	public int RowBetweenSpace = 5;
	public int TopTapBetweenSpace = 5;
	public int Row = 1;
	public int Column = 1;
	public int Pages = 1;
	public string BagCellPrefabPath = "HeroCommon/HeroItemBaseCell";
	public string TurnPagePrefabPath = "HeroCommon/HeroTurnPageBtn";
	/// <summary>
	/// Cleared after the first cell is built so only that cell becomes pageCell0 in AddRowCells;
	/// ClearAll does not reset it.
	/// </summary>
	private bool m_IsFirst = true;
	/// <summary>
	/// True only when RefreshUI added the controller itself, so ClearAll never destroys a
	/// controller assigned in the inspector.
	/// </summary>
	private bool m_OwnsPageController = false;

	[SerializeField]
	private List<GameObject> m_Pages = new List<GameObject>();
	[SerializeField]
	private List<GameObject> m_Cells = new List<GameObject>();
	public bool IsFirstIn = true;
	/// <summary>
	/// Later enables keep the existing grid; setting IsFirstIn back to true makes the next enable
	/// rebuild it.
	/// </summary>
	private void OnEnable() {
		if(!IsFirstIn) { return;}
		RefreshUI();
		IsFirstIn = false;
	}

	public GameObject GetPageByIndex(int pageIndex) {
		return m_Pages[pageIndex];
	}

	public GameObject GetCellByPageAndSlot(int pageIndex, int slot) {
		// With Row 2 and Column 3 a page holds 6 cells, so page 1, slot 4 maps to 1 * 6 + 4 = 10.
		return m_Cells[pageIndex * (Row * Column) + slot];
	}

	public GameObject GetCellByIndex(int cellIndex) {
		return m_Cells[cellIndex];
	}
	public int GetMaxBagNumber() {
		return Pages * Row * Column;
	}
	#region 生成UI代码
	void RefreshUI () {
		ClearAll();
		//加载背包格数显示
		BagCellPrefab = Resources.Load(UIPrefabDummy.GetUIPrefabPath(BagCellPrefabPath), typeof(GameObject)) as GameObject;
		BagCellPrefab = Object.Instantiate(BagCellPrefab) as GameObject;
		InitUIPanel();
		if(PageController == null){
			PageController = NGUITools.AddChildWithName(gameObject, "BagPageController").AddComponent<UIPageController>();
			m_OwnsPageController = true;
		}
		// Pages are parented under the controller, InitPageController needs m_Pages filled, and
		// InitTopTaps writes the controller's button list, so this order is required.
		InitPages();
		InitPageController();
		InitTopTaps();
		Destroy(BagCellPrefab);
	}

	private void InitTopTaps() {
		if(string.IsNullOrEmpty(TurnPagePrefabPath)){ return; }
		TurnPageBtnPrefab = Resources.Load(UIPrefabDummy.GetUIPrefabPath(TurnPagePrefabPath), typeof(GameObject)) as GameObject;
		if(TurnPageBtnPrefab == null) { return; }
		GameObject parentGo = NGUITools.AddChildWithName(gameObject, "BageTurnBtnParent");
		UILineFlowLayout topTapsFlowLayout = GetFlowLayout(parentGo);
		List<UILineFlowLayoutChild> topTapsChildern = new List<UILineFlowLayoutChild>();
		// Each build replaces the button list rather than appending to the previous one.
		PageController.pageBtns = new List<GameObject>();
		for(int i = 0; i < Pages; i++) {
			GameObject obj = NGUITools.AddChildNotLoseScale(parentGo, TurnPageBtnPrefab);
			UITurnButtonController ctrl = obj.GetComponent<UITurnButtonController>();
			if(ctrl == null) { ctrl = obj.AddComponent<UITurnButtonController>(); }
			ctrl.pageBtnID = i;
			ctrl.ctrl = PageController;
			PageController.pageBtns.Add(obj);
			topTapsChildern.Add(new UILineFlowLayoutChild(obj.transform));
		}
		topTapsFlowLayout.childrens = topTapsChildern;
		topTapsFlowLayout.space = TopTapBetweenSpace;
		UILineFlowLayout.RefreshCount += Pages;
	}

	void InitUIPanel() {
		UIPanel uiPanel = GetComponent<UIPanel>();
		// An existing panel keeps its own clipping settings and nothing below is applied.
		if(uiPanel != null) { return; }
		uiPanel = gameObject.AddComponent<UIPanel>();
		uiPanel.debugInfo = UIPanel.DebugInfo.Gizmos;
		uiPanel.clipping = UIDrawCall.Clipping.SoftClip;
		Vector4 clipRange = uiPanel.clipRange;
		// The clip area is sized to exactly one page, which is why this runs after the temporary
		// cell copy exists.
		clipRange.y = 20;
		clipRange.z = GetPageWidth();
		clipRange.w = GetPageHeight();
		uiPanel.clipRange = clipRange;
		uiPanel.clipSoftness = new Vector2(1,1);
	}
	void ClearAll() {
		if(PageController != null && m_OwnsPageController) {
			DestroyImmediate(PageController);
		}
		if(BagCellPrefab != null) {
			DestroyImmediate(BagCellPrefab);
		}
		m_Pages.Clear();
		m_Cells.Clear();
	}
	void InitPageController() {
		if(m_Pages == null || m_Pages.Count == 0) {
			return;
		}
		PageController.pages = m_Pages;
		// This overwrites the first-cell value set in AddRowCells, so pageCell0 ends up as page 0.
		PageController.pageCell0 = m_Pages[0];
		UILineFlowLayout pageLayout = GetFlowLayout(PageController.gameObject);
		for(int i = 0;i < m_Pages.Count;i++) {
			pageLayout.childrens.Add(new UILineFlowLayoutChild(m_Pages[i].transform));
		}
		UILineFlowLayout.RefreshCount += Pages;
	}

	void InitPages() {
		for(int i = 0;i < Pages;i++) {
			GameObject pageGO = NGUITools.AddChildWithName(PageController.gameObject,"Page" + i);
			UILineFlowLayout pageLayout = GetFlowLayout(pageGO);
			pageLayout.childrens = AddRows(pageGO);
			// Pages stack their rows vertically with RowBetweenSpace, while rows lay cells out
			// with CellBetweenSpace.
			pageLayout.mStyle = LineFlowLayoutStyle.Vertical;
			pageLayout.space = RowBetweenSpace;
			m_Pages.Add(pageGO);
		}
		UILineFlowLayout.RefreshCount += (Pages * Row);
	}

	float GetPageWidth() {
		// Sprite scale x 80, Column 4, spacing 5 gives 80 * 4 + 5 * 4 - 4 = 336.
		return BagCellPrefab.GetComponentInChildren<UISprite>().transform.localScale.x * (float)Column + (float)CellBetweenSpace * Column - 4;
	}
	float GetPageHeight() {
		// Sprite scale y 80, Row 2, spacing 5 gives 80 * 2 + 5 * 2 = 170.
		return BagCellPrefab.GetComponentInChildren<UISprite>().transform.localScale.y * (float)Row + (float)CellBetweenSpace * Row;
	}
	public List<UILineFlowLayoutChild> AddRows(GameObject father) {
		List<UILineFlowLayoutChild> rows = new List<UILineFlowLayoutChild>();
		for(int i = 0;i < Row;i++) {
			GameObject rowGo = NGUITools.AddChildWithName(father,"Row" + i);
			UILineFlowLayout rowLine = GetFlowLayout(rowGo);
			rowLine.childrens = AddRowCells(rowGo);
			rowLine.space = CellBetweenSpace;
			rows.Add(new UILineFlowLayoutChild(rowGo.transform));
		}
		return rows;
	}
	List<UILineFlowLayoutChild> AddRowCells(GameObject father) {
		List<UILineFlowLayoutChild> cells = new List<UILineFlowLayoutChild>();
		for(int i = 0;i < Column;i++) {
			GameObject cellGo = NGUITools.AddChildNotLoseScale(father,BagCellPrefab);
			cellGo.name = "Cell" + i;
			InitUIDragXPage(cellGo);
			m_Cells.Add(cellGo);
			cells.Add(new UILineFlowLayoutChild(cellGo.transform));
			if(m_IsFirst) {
				PageController.pageCell0 = cellGo;
				m_IsFirst = false;
			}
		}
		return cells;
	}
	/// <summary>
	/// 初始化循环滚动页面
	/// </summary>
	void InitUIDragXPage(GameObject Cell) {
		UIDragXPage pageControl = Cell.GetComponent<UIDragXPage>();
		bool ret = true;
		if(pageControl == null) {
			ret = false;
			pageControl = Cell.AddComponent<UIDragXPage>();
		}
		// The event names are set only on a newly added component, so one already on the prefab
		// keeps its own names.
		if(!ret) {
			pageControl.page_moved_name = "OnTurnPage";
			pageControl.x_postion_notify_name = "OnDragLastMoveX";
			pageControl.open_all_page = "dragPage";
		}
		// Page count, truncated page width and drag target are always overwritten so every cell
		// drags the whole controller.
		pageControl.pageCount = Pages;
		pageControl.pageSize = (int)GetPageWidth();
		pageControl.target = PageController.transform;
	}

	UILineFlowLayout GetFlowLayout(GameObject go) {
		UILineFlowLayout pageLayout = go.GetComponent<UILineFlowLayout>();
		if(pageLayout == null) {
			pageLayout = go.AddComponent<UILineFlowLayout>();
		}
		return pageLayout;
	}
		#endregion

	/// <summary>
	/// Removes the whole collector, including every page, cell and button built under it.
	/// </summary>
	void OnClose() {
		Destroy(gameObject);
	}
}
