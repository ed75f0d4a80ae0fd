/*
 * Builds the left-hand menu of poker-group categories and the group entries under each one.
 * OnEnable creates a PokerGroupManager once and asks it for the category types. Each type gets a
 * cell in the vertical layout m_FlowLayout, and labelCellParent maps that type to a nested
 * vertical layout. The first child of each nested layout is the category button itself. Clicking a
 * category creates its group entries on the first click and toggles them on later clicks. Clicking
 * a group entry passes its PokerGroupModel on to Client.PokerMgr.DoPutPokerGroupModel.
 */
using UnityEngine;
using System.Collections.Generic;

public class PokerGroupLeftPageController : MonoBehaviour {
	public GameObject CellParent;
	private PokerGroupManager m_PokerGroupMgr;
	private UILineFlowLayout m_FlowLayout;
	public GameObject ScrollBtn;

	private string BigTapCellPrefabPath = "HeroEquipUI/EquipCombineLeftCell";
	private string LabelCellPrefabPath = "HeroEquipUI/EquipCombineLabelCell";
	private Dictionary<int, UILineFlowLayout> labelCellParent = new Dictionary<int, UILineFlowLayout>();

	private bool IsFirstLabelCell = true;
	
	private void OnEnable()
	{
		// The manager is set only here, so the cells are built on the first enable only and are
		// reused after that.
		if (m_PokerGroupMgr != null) {						
			return;
		}
		
		m_PokerGroupMgr = new PokerGroupManager();		
		m_PokerGroupMgr.Init();

		InitUI();
	}

	private void InitUI()	//初始化布局cell
	{
		m_FlowLayout = GetFlowLayout(CellParent, LineFlowLayoutStyle.Vertical);	//初始化cell分类的布局

		List<int> pokerTypeList = m_PokerGroupMgr.GetPokerGroupTypeList();		

		// The prefab is loaded once and then cloned for each category type.
		GameObject CellSource = (GameObject)Resources.Load(UIPrefabDummy.GetUIPrefabPath(BigTapCellPrefabPath), typeof(GameObject));
		UIButtonDataMessage hasClickedBtn = null;
		for (int i = 0; i < pokerTypeList.Count; i++) {
			GameObject cell = NGUITools.AddChildNotLoseScale (CellParent, CellSource);
			cell.GetComponentInChildren<UILabel>().text = m_PokerGroupMgr.GetGroupNameByType(pokerTypeList[i]);

			cell.GetComponentInChildren<UIDragObject>().target = CellParent.transform;

			UIButtonDataMessage msg = cell.GetComponentInChildren<UIButtonDataMessage>();
			msg.target = this.gameObject;
			msg.user_data = pokerTypeList[i];
			msg.functionName = "OnChoosedButton";

			// The first category's button is clicked after the loop so that the first category
			// opens when the page appears.
			if (i == 0)
				hasClickedBtn = msg;

			UIDragObject drag_obj = msg.gameObject.AddComponent<UIDragObject>();	//dragdrop
			drag_obj.target = ScrollBtn.transform;
			// A zero x in the drag scale stops horizontal movement, so this drag only works on the
			// y axis.
			drag_obj.scale = new Vector3(0,-1,0);
			drag_obj.restrictWithinPanel = true;
			drag_obj.backTop = true;

			m_FlowLayout.childrens.Add(new UILineFlowLayoutChild(cell.transform, false));	
			//创建每个cell的子布局，放下级label
			UILineFlowLayout flow_layout = GetFlowLayout(cell, LineFlowLayoutStyle.Vertical);	
			// The category button goes in as child 0. OnChoosedButton reads a count of one as
			// "entries not built yet" and skips index 0 when it toggles.
			flow_layout.childrens.Add(new UILineFlowLayoutChild(msg.transform, false));
			flow_layout.space = 10;		//布局label之间的宽度
			// Dictionary.Add throws ArgumentException if the type list holds the same type twice.
			labelCellParent.Add(pokerTypeList[i], flow_layout);
		}

		m_FlowLayout.mRefreshCount += 5;
		
		if (hasClickedBtn != null) {
			// The simulated OnClick takes the same path as a user click and reaches
			// OnChoosedButton with the first type.
			hasClickedBtn.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		}
	}

	private void OnChoosedButton(object obj)
	{
		if (obj == null) {
			return;
		}

		// This is the boxed int stored in user_data when the cell was built.
		int poker_type = (int)obj;
        UILineFlowLayout flow_layout;
		if (!labelCellParent.TryGetValue(poker_type, out flow_layout)) {
			return;
		}		
		
		List<PokerGroupModel> pokerList = m_PokerGroupMgr.GetPokerListByType(poker_type);
		if (pokerList.Count == 0) {
			return;
		}		
		
		if (flow_layout.childrens.Count == 1) {	
			InitLabelCell(flow_layout, pokerList);
		}
		else {
			// For example, a category with three entries has a count of 4, so indices 1 to 3 are
			// toggled and the button at 0 is left alone.
			for (int i = 1; i < flow_layout.childrens.Count; ++i)
			{
				GameObject go = flow_layout.childrens[i].tran.gameObject;
				// An entry is hidden only when it is active both on its own and in the hierarchy;
				// any other entry is shown.
				go.SetActive(!(go.activeSelf && go.activeInHierarchy));
			}
			// The outer refresh counter is raised so the category list can re-arrange around the
			// shown or hidden entries.
			m_FlowLayout.mRefreshCount += 10;
		}	
	}

	private void OnPutPokerGroupModel(object obj)
	{
		if (obj == null) {
			return;
		}

		// The `as` cast gives null if the data is not a PokerGroupModel.
		Client.PokerMgr.DoPutPokerGroupModel(obj as PokerGroupModel);	//传出label classname
	}

	private void InitLabelCell(UILineFlowLayout flowLayout, List<PokerGroupModel> pokerList)	//初始化label布局
	{
		GameObject CellSource = (GameObject)Resources.Load(UIPrefabDummy.GetUIPrefabPath(LabelCellPrefabPath), typeof(GameObject));
		for (int i = 0; i < pokerList.Count; ++i)
		{
			GameObject cell = NGUITools.AddChildNotLoseScale(flowLayout.gameObject, CellSource);		
			UIWorldRadioButton worldRadioButton = cell.GetComponent<UIWorldRadioButton>();
			worldRadioButton.user_data_recvs = new GameObject[] { this.gameObject };
			worldRadioButton.user_data = pokerList[i];
			worldRadioButton.user_data_send_name = "OnPutPokerGroupModel";

			UIDragObject drag_obj = cell.gameObject.AddComponent<UIDragObject>();	//dragdrop
			drag_obj.target = ScrollBtn.transform;
			drag_obj.scale = new Vector3(0,-1,0);
			drag_obj.restrictWithinPanel = true;
			drag_obj.backTop = true;

			// The label prefab needs at least two UILabels, in order: the group name, then its
			// progress text.
			UILabel[] label = cell.GetComponentsInChildren<UILabel>();
			label[0].text = pokerList[i].PokerGroupName;
			label[1].text = pokerList[i].GetProgressStr();

			cell.GetComponent<UIDragObject>().target = CellParent.transform;

            flowLayout.childrens.Add(new UILineFlowLayoutChild(cell.transform, false));
		}

		// Only the first set of entries ever built auto-selects its first entry, so the right page
		// starts out showing a group. The flag then stays false.
		if (IsFirstLabelCell) {
			if (flowLayout.childrens.Count > 1) {
				flowLayout.childrens[1].tran.gameObject.GetComponent<UIWorldRadioButton>().SendMessage("OnClick", 
			                                                                       SendMessageOptions.DontRequireReceiver);
			}
			IsFirstLabelCell = false;
		}

		// Both the nested layout and the outer list get a higher refresh count, because adding
		// entries changes the height of both.
		flowLayout.mRefreshCount += 20;
		m_FlowLayout.mRefreshCount += 20;
	}

	/// <summary>
	/// This reuses an existing UILineFlowLayout or adds one, and it always replaces childrens with
	/// an empty list, so any entries added before are lost. The style defaults to horizontal.
	/// </summary>
	public UILineFlowLayout GetFlowLayout(GameObject go, LineFlowLayoutStyle sytle = LineFlowLayoutStyle.Horizontal)
	{
		UILineFlowLayout flow_layout = go.GetComponent<UILineFlowLayout>();
		if (flow_layout == null) {
			flow_layout = go.AddComponent<UILineFlowLayout>();
		}
		flow_layout.childrens = new List<UILineFlowLayoutChild>();
		flow_layout.mStyle = sytle;		//stype 纵横向布局模式
		return flow_layout;
	}
}
