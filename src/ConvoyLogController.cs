/*
 * Shows convoy log entries in a table view. Enabling the panel requests the logs. When the client
 * raises ConvoyLogs, RefreshUI turns each log into one localized line in cells, makes itself the
 * table's data source and reloads it. The table then reads its row count and each row's text back
 * from cells.
 */
using UnityEngine;
using System.Collections.Generic;
using net_protocol;

public class ConvoyLogController : MonoBehaviour, ILKUITableViewDataSourceInterface
{

    /// <summary>
    /// These are the row texts, one per log in the order received. Both data-source methods read
    /// this list, so its count sets the table's rows.
    /// </summary>
    List<string> cells = new List<string>();
    #region ILKUITableViewDataSourceInterface Members
    public LKUITableView ghostTableView;
    public GameObject m_cellPrefab;
    public GameObject m_cellParent;

    private void Awake()
    {
        // Subscribing in Awake rather than OnEnable keeps the handler attached while the panel is
        // inactive. OnDestroy removes it.
        Singleton<Client>.Instance.ConvoyLogs += RefreshUI;
    }

    private void OnDestroy()
    {
        Singleton<Client>.Instance.ConvoyLogs -= RefreshUI;
    }

    void OnEnable()
    {
        // Each show sends a fresh request, and the list changes only when the reply arrives
        // through ConvoyLogs.
        CClientSendMessage.SendConvoyLog();
    }

    void RefreshUI(List<PBConvoyLog> logs)
    {
        // Clearing first makes each reply replace the whole list instead of appending to it.
        cells.Clear();
        
        foreach (PBConvoyLog each in logs)
        {
            string text = string.Empty;
            // The three success formats take name, money and experience, and the two failure
            // formats take only the name. A type matching no case leaves text empty but still adds
            // a blank row.
            switch ((ConvoyLogType)each.type)
            {
                case ConvoyLogType.CONVOY_SUCCESS:
                    {
                        text = string.Format(CDataMgr.GetText(EClientText.E_CT_3206), each.obj_name, each.money, each.exp);    
                    }
                    break;
                case ConvoyLogType.CONVOY_WREST_SUCCESS:
                    {
                        text = string.Format(CDataMgr.GetText(EClientText.E_CT_3207), each.obj_name, each.money, each.exp);  
                    }
                    break;
                case ConvoyLogType.CONVOY_WREST_FAILED:
                    {
                        text = string.Format(CDataMgr.GetText(EClientText.E_CT_3208), each.obj_name);  
                    }
                    break;
                case ConvoyLogType.CONVOY_ROBBED_SUCCESS:
                    {
                        text = string.Format(CDataMgr.GetText(EClientText.E_CT_3209), each.obj_name, each.money, each.exp);
                    }
                    break;
                case ConvoyLogType.CONVOY_ROBBED_FAILED:
                    {
                        text = string.Format(CDataMgr.GetText(EClientText.E_CT_3211), each.obj_name);  
                    }
                    break;
            }

            cells.Add(text);
        }

        // Assigning the data source here means the table has nothing to query before the first
        // reply.
        ghostTableView.dataSource = this;
        ghostTableView.ReloadData();
    }

    void OnCloseClick()
    {
        this.gameObject.SetActive(false);
    }

    public LKUITableViewCell TableViewCellAtIndexPath(LKUITableView tableView, int index)
    {
        LKUITableViewCell cell = null;


        // Reuses an inactive cell from the table when one exists, otherwise instantiates the
        // prefab.
        cell = tableView.GetUnactivedCell("ConvoyLogCell");
        if (cell == null)
        {
            GameObject go = Instantiate(m_cellPrefab) as GameObject;
            cell = go.GetComponent<LKUITableViewCell>();
        }


        UILabel label =  cell.GetComponentInChildren<UILabel>();

        // An index past the list gets an empty label instead of throwing.
        if (index < cells.Count)
        {
            label.text = cells[index];
        }
        else
        {
            label.text = string.Empty;
        }
       
        return cell;
    }

    public int NumberOfRowsForTableView(LKUITableView tableView)
    {
        return cells.Count;
    }
#endregion
}
