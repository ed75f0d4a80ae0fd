/*
 * Rebuilds the mercenary list whenever it is enabled or the client raises its list-refresh event.
 * Existing cells are destroyed, the manager's mercenaries are sorted with MercenaryCompare, and
 * one cell per mercenary is added to the grid. If no mercenary is being viewed (slot -1), the
 * first sorted one becomes the viewed one. A mercenary refresh is raised after the rebuild.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MercenaryListController : MonoBehaviour {

    public GameObject m_ItemCell;

    public GameObject m_MercenaryList;

    public GameObject m_DragBtn;

    private ArrayList items = new ArrayList();

    void Awake()
    {
        Singleton<Client>.Instance.RefreshMercenaryList += RefreshMercenaryList;
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.RefreshMercenaryList -= RefreshMercenaryList;
    }

    void OnEnable()
    {
        RefreshMercenaryList();
    }

    void OnMercenaryLoaded()
    {
        items.Clear();

        List<Mercenary> list = new List<Mercenary>();
        list = Client.MercenaryMgr.MercenaryList;

        foreach (var item in list)
        {
            items.Add(item);
        }

        MercenaryCompare mc = new MercenaryCompare();
        items.Sort(mc);

        if (items.Count > 0 && Client.MercenaryMgr.ViewMercenarySlotId == -1)
        {
            Client.MercenaryMgr.ViewMercenarySlotId = (items[0] as Mercenary).SlotID;
        }

        for (int i = 0; i < items.Count; i++)
        {
            GameObject obj = NGUITools.AddChild(m_MercenaryList, m_ItemCell);
            MercenaryCell cell = obj.GetComponent<MercenaryCell>();
            cell.SetMercenary(items[i] as Mercenary);

            AddUIDragObject(obj);
        }

        // Asks UIGrid to lay out the newly added children on its next update.
        m_MercenaryList.GetComponent<UIGrid>().repositionNow = true;

        Client.DoRefreshMercenary();
    }

    void RefreshMercenaryList()
    {
        MercenaryCell[] cells = gameObject.GetComponentsInChildren<MercenaryCell>();

        // The length is read once before destroying, and DestroyImmediate removes each old cell at
        // once, so the rebuild starts from an empty grid.
        for (int i = cells.Length, j = 0; j < i; j++)
        {
            DestroyImmediate(cells[j].gameObject);
        }

        OnMercenaryLoaded();
    }

    /// <summary>
    /// Two drag components are added with opposite vertical scales, so dragging a cell scrolls the
    /// list one way and moves the drag button the other way.
    /// </summary>
    void AddUIDragObject(GameObject go)
    {
        UIDragObject uiDrag = go.AddComponent<UIDragObject>();
        uiDrag.target = m_MercenaryList.transform;
        uiDrag.scale = new Vector3(0f, 1f, 0f);
        uiDrag.restrictWithinPanel = true;
        uiDrag.backTop = true;

        UIDragObject btnDrag = go.AddComponent<UIDragObject>();
        btnDrag.target = m_DragBtn.transform;
        btnDrag.scale = new Vector3(0, -1, 0);
        btnDrag.restrictWithinPanel = true;
        btnDrag.backTop = true;
        
    }
}
