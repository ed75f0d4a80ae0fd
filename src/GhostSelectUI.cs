/*
 * Builds a scrollable list of ghost-bag cells from which the player picks ghosts for merging or
 * for heritage, depending on m_SelectType. Start copies that type into
 * Client.GhostMar.m_selectType and then calls Init. Init resets the list position, destroys old
 * cells, creates one empty cell per bag slot and fills cells from the front with the filtered,
 * sorted bag items. The client's GhostSelectMerge and GhostSelectHeritage events then pass the
 * selected cells' item IDs back to the client.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using net_protocol;


public class GhostSelectUI : MonoBehaviour
{
    public UIImageButton m_OKBtn;
    public UIImageButton m_CancelBtn;
    public GameObject m_CellPrefab;
    public GameObject m_GhostList;
    public int m_Height;

    public GS_Type m_SelectType;

    void Start()
    {
        Singleton<Client>.Instance.GhostSelectMerge += SelectMerge;
        Singleton<Client>.Instance.GhostSelectHeritage += SelectHeritage;
        // Must come before Init, because OnItemLoaded picks its filter from
        // Client.GhostMar.m_selectType.
        Client.GhostMar.m_selectType = m_SelectType;
        // Captured before Init so that Init can move the list back to where it started.
        CellParentOriPos = m_GhostList.transform.localPosition;
        Init();
    }


    void OnDestroy()
    {
        Singleton<Client>.Instance.GhostSelectMerge -= SelectMerge;
        Singleton<Client>.Instance.GhostSelectHeritage -= SelectHeritage;
        m_cells.Clear();
    }

    List<GhostSelectCell> m_cells = new List<GhostSelectCell>();

    public void Init()
    {
        if (m_GhostList.transform.localPosition != CellParentOriPos)
        {
            m_GhostList.transform.localPosition = CellParentOriPos;
        }

        ClearItems();
        InitBag();

        OnItemLoaded();
    }

    void InitBag()
    {
        CContainer bag = Client.Inventory.GetGhostBag();
        int max = bag.GetCapability();
        // One cell per bag slot, so every item that passes the filter has a cell to go into.
        for (int i = 0; i < max; ++i)
        {
            GameObject go = AddItemCell(i);
            GhostSelectCell cell = go.GetComponent<GhostSelectCell>();
            cell.Clear();
            m_cells.Add(cell);
        }
    }


    void OnItemLoaded()
    {

        CContainer bag = Client.Inventory.GetGhostBag();
        int max = bag.GetCapability();

        ArrayList gOneStarGhost = new ArrayList();

        for (int i = 0; i < max; ++i)
        {
            CItem item = bag.LookItem(i);
            if (item != null)
            {
                bool bAdd = false;
                // Merge mode accepts ghosts with no break level that are not among the equipped
                // item IDs. Other modes accept ghosts whose ConstGhost allows a change, except the
                // one being viewed.
                if (Client.GhostMar.m_selectType == GS_Type.merge_sel)
                {
                    bAdd = true;
                    if (item.MutableGhost.BreakLevel > 0)
                        bAdd = false;

                    for (int j = 0; j < Client.GhostMar.CurEquipItemsID.Count; ++j)
                    {
                        if (item.m_lItemID == Client.GhostMar.CurEquipItemsID[j])
                        {
                            bAdd = false;
                            break;
                        }
                    }
                }
                else
                    bAdd = item.ConstGhost.CanChange() && !(item.m_lItemID == Client.GhostMar.ViewItemID);

                if (bAdd)
                {
                    gOneStarGhost.Add(item);
                }
            }
        }

        //整理item
        GhostMergeCompare comp = new GhostMergeCompare();
        gOneStarGhost.Sort(comp);

        // Cells are filled by position in the sorted list, so a skipped entry leaves its cell
        // empty instead of shifting later items up.
        for(int i= 0; i < gOneStarGhost.Count; i++)
        {
            if ( (gOneStarGhost[i] as CItem).MutableGhost.BreakLevel>0)
            {
                continue;
            }

            if (gOneStarGhost[i] == null) continue;
            m_cells[i].SetItem(gOneStarGhost[i] as CItem);
        }

    }

  
   


    GameObject AddItemCell(int index)
    {
        GameObject go = NGUITools.AddChild(m_GhostList, m_CellPrefab);
        Vector3 locPos = go.transform.localPosition;
        // Cells stack downward 68 units apart from m_Height; with m_Height 200, cell 3 sits at y =
        // -4.
        locPos.y = m_Height - index * 68;
        go.transform.localPosition = locPos;

        UIDragObject dragObj = go.GetComponent<UIDragObject>();
        // Dragging any cell moves the whole list, which is how the list scrolls.
        dragObj.target = m_GhostList.gameObject.transform;
        return go;
    }

    void ClearItems()
    {
        foreach (GhostSelectCell item in m_cells) Destroy(item.gameObject);
        m_cells.Clear();
    }

    void SelectMerge()
    {
        // Every selected cell is collected; with nothing selected the client receives an empty
        // list.
        List<long> Ghosts = new List<long>();
        foreach (GhostSelectCell item in m_cells)
        {
            if (item.IsSelected())
                Ghosts.Add(item.GetItemID());
        }
        Client.DoSelectedGhost(Ghosts);
    }

    void SelectHeritage()
    {
        // Stays 0 when no cell is selected; otherwise only the first selected cell counts.
        long itemId = 0;
        foreach (GhostSelectCell item in m_cells)
        {
            if (item.IsSelected())
            {
                itemId = item.GetItemID();
                break;
            }
        }
        Client.DoHeritageGhost(itemId);
    }

    Vector3 CellParentOriPos;
}
