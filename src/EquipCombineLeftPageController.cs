/*
 * Builds the left-hand category tree of the combine page, reading its item types and their combine
 * ids from an OrangeCombineManager or an ItemCombineManager chosen by isOrange. Each type gets a
 * header cell with its own vertical flow layout whose first child is the header button; clicking
 * it routes the type id to OnChoosedButton, which builds the sub-cells on the first click and
 * toggles them afterwards. Sub-cells are CombineLeftAtomCellController objects pointing back at
 * this object, and OnPutCombineItem hands a chosen combine id to the client together with the
 * active manager. Refresh counts on the layouts are raised after every change in structure or
 * visibility.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipCombineLeftPageController : MonoBehaviour
{

    public GameObject CellParent = null;
    public GameObject ScrollBtn = null;
    /// <summary>
    /// Decides which manager Start creates; only that one is non-null, so every branch on this flag
    /// must use the matching manager.
    /// </summary>
    public bool isOrange;
    ItemCombineManager m_CombineMgr;
    OrangeCombineManager m_OrangeCombineMgr;

    private UILineFlowLayout m_FlowLayout = null;
    string BigTapCellPrefabPath = "HeroEquipUI/EquipCombineLeftCell";
    string LabelCellPrefabPath = "HeroEquipUI/CombineLeftAtomCell";
    /// <summary>
    /// Maps each item type id to its header cell's layout; Dictionary.Add throws if the manager
    /// returns a type id twice.
    /// </summary>
    Dictionary<int, UILineFlowLayout> labelCellParent = new Dictionary<int, UILineFlowLayout>();

    bool IsFirstLabelCell = true;//第一次需要手动触发下打开第一个大类，再打开第一个小类
    // Use this for initialization
    void Start () {
        if (isOrange)
        {
            m_OrangeCombineMgr = new OrangeCombineManager();
        }
        else
        {
            m_CombineMgr = new ItemCombineManager();
        }
        // InitUI reads from the manager, so the manager must be created first.
        InitUI();
    }

    private void InitUI()
    {
        m_FlowLayout = GetFlowLayout(CellParent, LineFlowLayoutStyle.Vertical);
        List<int> itemTypeList = isOrange ? m_OrangeCombineMgr.GetItemTypeList() : m_CombineMgr.GetItemTypeList();

        GameObject prefabTap = (GameObject)Resources.Load(UIPrefabDummy.GetUIPrefabPath(BigTapCellPrefabPath), typeof(GameObject));

        UIButtonDataMessage firstTap = null;
        for (int i = 0; i < itemTypeList.Count; i++)
        {
            GameObject cell = NGUITools.AddChildNotLoseScale(CellParent, prefabTap, null);
            cell.GetComponentInChildren<UILabel>().text = isOrange ? m_OrangeCombineMgr.GetCombineTypeName(itemTypeList[i]): m_CombineMgr.GetCombineTypeName(itemTypeList[i]);
            cell.GetComponentInChildren<UIDragObject>().target = CellParent.transform;
            UIButtonDataMessage button = cell.GetComponentInChildren<UIButtonDataMessage>();
            button.target = this.gameObject;
            // The type id travels as user_data and becomes the lookup key in OnChoosedButton.
            button.user_data = itemTypeList[i];
            button.functionName = "OnChoosedButton";
            if (i == 0)
            {
                firstTap = button;
            }
            UIDragObject uidra = button.gameObject.AddComponent<UIDragObject>();
            uidra.target = ScrollBtn.transform;
            // With this scale NGUI's UIDragObject moves ScrollBtn only vertically and opposite to
            // the drag.
            uidra.scale = new Vector3(0, -1, 0);
            uidra.restrictWithinPanel = true;
            uidra.backTop = true;

            m_FlowLayout.childrens.Add(new UILineFlowLayoutChild(cell.transform));

            // Child 0 of this layout is always the header button; sub-cells are appended after it,
            // which OnChoosedButton relies on.
            UILineFlowLayout tapCell = GetFlowLayout(cell, LineFlowLayoutStyle.Vertical);
            tapCell.childrens.Add(new UILineFlowLayoutChild(button.transform));
            tapCell.space = 3f;

            labelCellParent.Add(itemTypeList[i], tapCell);
        }

        if (firstTap != null)
        {
            if (isOrange)
            { 
                //默认选择第一个暗金系列
                List<int> labelCellItemIdList = m_OrangeCombineMgr.GetCombineTypeList((int)firstTap.user_data);
                if (labelCellItemIdList != null && labelCellItemIdList.Count > 0)
                {
                    // The orange page does not expand its first header; it directly puts the first
                    // combine id of the first type.
                    Client.DoPutOrangeCombineMaterial(labelCellItemIdList[0],m_OrangeCombineMgr);
                }
            }
            else
            {
                // The simulated click runs OnChoosedButton, which builds the first type's
                // sub-cells and, through IsFirstLabelCell, clicks the first sub-cell.
                firstTap.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            }
        }
        m_FlowLayout.mRefreshCount += 5;//第一次需要多发几次刷新，不然数组越界
    }

    private void OnChoosedButton(object obj)
    {
        if (obj == null)
        {
            return;
        }
        int uiIndex = (int)obj;
        UILineFlowLayout tapCell;

        //打开下面的小格子
        if (!labelCellParent.TryGetValue(uiIndex, out tapCell)) { return; }
        List<int> labelCellItemIdList = isOrange ?  m_OrangeCombineMgr.GetCombineTypeList(uiIndex) : m_CombineMgr.GetCombineTypeList(uiIndex);
        // A type with no combine ids never expands.
        if (labelCellItemIdList.Count == 0) { return; }
        // A count of 1 means only the header exists, so the first click builds the sub-cells
        // instead of toggling.
        if (tapCell.childrens.Count == 1)
        {
            InitLabelCell(tapCell, labelCellItemIdList);
        }
        else
        {
            for (int i = 1; i < tapCell.childrens.Count; i++)
            {
                GameObject go = tapCell.childrens[i].tran.gameObject;
                // A shown cell is hidden; a cell that is self-active but inside an inactive parent
                // is also set inactive rather than shown.
                go.SetActive(!(go.activeSelf && go.activeInHierarchy));
            }
            // The root layout is refreshed because the section's height changed, shifting the
            // headers below it.
            m_FlowLayout.mRefreshCount += 10;
        }
    }

    void InitLabelCell(UILineFlowLayout flowLayout, List<int> itemList)
    {
        GameObject prefabTap = (GameObject)Resources.Load(UIPrefabDummy.GetUIPrefabPath(LabelCellPrefabPath), typeof(GameObject)) ;
        for (int i = 0; i < itemList.Count; i++)
        {
            GameObject cell = NGUITools.AddChildNotLoseScale(flowLayout.gameObject, prefabTap, null);
            CombineLeftAtomCellController CombinControl = cell.GetComponent<CombineLeftAtomCellController>();
            CombinControl.mTarget = this.gameObject;
            // The value passed is a combine id from the manager's list for this type.
            CombinControl.SetCombineType(itemList[i]);//id
            UIDragObject uidra = cell.gameObject.AddComponent<UIDragObject>();
            uidra.target = ScrollBtn.transform;
            uidra.scale = new Vector3(0, -1, 0);
            uidra.restrictWithinPanel = true;
            cell.GetComponent<UIDragObject>().target = CellParent.transform;


            flowLayout.childrens.Add(new UILineFlowLayoutChild(cell.transform));
        }

        // The flag is never set back to true, so the automatic sub-cell click happens at most once
        // per controller.
        if (IsFirstLabelCell)
        {
            if (flowLayout.childrens.Count > 1)
            {
                // Index 1 is the first sub-cell because index 0 is the header.
                flowLayout.childrens[1].tran.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            }
            IsFirstLabelCell = false;
        }

        flowLayout.mRefreshCount += 3;//第一次需要多发几次刷新，不然数组越界
        // The root layout also needs refreshing, since the new sub-cells grow this section.
        m_FlowLayout.mRefreshCount += 4;

    }


    private void OnPutCombineItem(int combineId)
    {
        if (isOrange)
        {
            Client.DoPutOrangeCombineMaterial(combineId, m_OrangeCombineMgr);
        }
        else
        {
            Client.DoPutCombineItem(combineId, m_CombineMgr);
        }
    }


    /// <summary>
    /// An existing layout component is reused, but its childrens list is always replaced with an
    /// empty one, so any children it tracked before are forgotten.
    /// </summary>
    public UILineFlowLayout GetFlowLayout(GameObject go, LineFlowLayoutStyle sytle = LineFlowLayoutStyle.Vertical)
    {
        UILineFlowLayout flow = go.GetComponent<UILineFlowLayout>();
        if (flow == null)
        {
            flow = go.AddComponent<UILineFlowLayout>();
        }
        flow.childrens = new List<UILineFlowLayoutChild>();
        flow.mStyle = sytle;
        return flow;
    }
}
