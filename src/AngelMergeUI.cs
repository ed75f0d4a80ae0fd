/*
 * Merge panel: on Start it builds one cell per GodCraft record and selects the first, and each
 * selection event refills the cost label and the item cells. The first two item cells show the
 * names of the two ingredient ids from the selected record, and the last cell shows the selected
 * result itself. OnMergeGod sends the chosen id with the item ids of the first two cells. Awake
 * subscribes and OnDestroy unsubscribes from the Client selection event, so the panel reacts to a
 * click on any cell.
 */
using UnityEngine;

public class AngelMergeUI : MonoBehaviour
{
    public GameObject m_CellPrefab;
    public GameObject m_CellParent;
    public AngelBlessItemCell[] m_ItemCells;
    public UILabel m_Expend;//消耗护法碎片数量

    int m_SelectID = 0;


    void Awake()
    {
        Singleton<Client>.Instance.SelectAngelForMerge += new Client.OnSelectAngelForMerge(RefreshUI);
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.SelectAngelForMerge -= new Client.OnSelectAngelForMerge(RefreshUI);
    }

    void Start()
    {
        InitCell();        
    }

    void OnEnable()
    {
        //清空
        m_Expend.text = "0";
        int itemCount = m_ItemCells.Length;
        for (int i = 0; i < itemCount; i++)
        {
            m_ItemCells[i].Clear();
        }

        // Reselecting the first cell each time the panel is shown refills the cleared cells and
        // cost; on the very first enable no cells exist yet, because OnEnable runs before Start,
        // and InitCell's click does the same job.
        AngelMergeCellUI[] cells = m_CellParent.GetComponentsInChildren<AngelMergeCellUI>();
        if(cells.Length>0)
        {
            cells[0].OnClick();
        }
    }

    void InitCell()
    {
        int cnt = CDataMgr.GodCraft.GetRecordCount();
        for (int i=0;i<cnt;i++)
        {
            int gid = CDataMgr.GodCraft.GetDataByNumber<int>(i,WDB_GodCraft.ID);
            GameObject obj = NGUITools.AddChild(m_CellParent,m_CellPrefab);
            AngelMergeCellUI ui = obj.GetComponent<AngelMergeCellUI>();
            ui.SetData(gid);

            UIDragObject drag = obj.GetComponent<UIDragObject>();
            drag.target = m_CellParent.transform;

            if(i==0)
            {
                ui.OnClick();
            }
        }

        m_CellParent.GetComponent<UIGrid>().repositionNow = true;
    }

    void RefreshUI(int gid)
    {
        m_SelectID = gid;

        int expend = CDataMgr.GodCraft.GetData<int>(gid, WDB_GodCraft.Expend);

        // The cost turns red when it exceeds the role's piece count; an equal count counts as
        // affordable.
        if(expend > Client.ClientRole.godpower_piece)
        {
            m_Expend.text = string.Format("[ff0000]{0}[-]", expend);
        }
        else
        {
            m_Expend.text = expend.ToString();
        }

        int effGodId1 = CDataMgr.GodCraft.GetData<int>(gid, WDB_GodCraft.Eff_1_1);
        int effGodId2 = CDataMgr.GodCraft.GetData<int>(gid, WDB_GodCraft.Eff_1_2);

        // The order matches the cells: two ingredients first, then the result in the last cell.
        int[] effGodId = new int[]
        {
            effGodId1,
            effGodId2,
            m_SelectID,
        };

        int itemCount = m_ItemCells.Length;
        for (int i = 0; i < itemCount; i++)
        {
            bool isLast =  i == (itemCount-1);
            RefreshCell(m_ItemCells[i], effGodId[i], isLast);
        }

    }

    void RefreshCell(AngelBlessItemCell cell,int gid,bool isLast)
    {       
        CItem item = new CItem();
        item.Init(gid,0,0,string.Empty,null);

        if (isLast)
        {
            cell.SetItem(item);
        }
        else
        {
            cell.SetItemName(item);

        }
        
    }

    void OnMergeGod()
    {
        // Only a selected id with exactly three cells proceeds; if either ingredient cell has no
        // item, a message is shown instead of sending.
        if(m_SelectID>0 && m_ItemCells.Length==3)
        {
            CItem item1 = m_ItemCells[0].GetItem();
            CItem item2 = m_ItemCells[1].GetItem();

            if (item1 != null && item2 != null)
            {
                long item1ID = item1.m_lItemID;
                long item2ID = item2.m_lItemID;
                CClientSendMessage.SendGodPowerGraft(m_SelectID, item1ID, item2ID);
            }
            else
            {
                Client.ShowSystemText(EClientText.E_CT_3237);
            }
        }
    }
}
