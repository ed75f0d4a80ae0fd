/*
 * Lists every constellation as an upgrade cell and keeps the cells and the summary labels up to
 * date as upgrade results come back. Enabling asks the server for the constellation levels,
 * subscribes to upgrade results, loads the cell prefab and builds one cell per constellation from
 * the rune manager's current data. Disabling unsubscribes and destroys the cells. Each upgrade
 * result updates the summary labels and the one cell with the same id.
 */
using UnityEngine;


//阵法升级 阵法 界面
public class ConstellationUpActivUI : MonoBehaviour
{
    public UILabel Label_ConsNum;       //阵法总数值
    public UILabel Label_ActiveCons;        //激活的阵法总数
    public GameObject parentGo;
    private GameObject prefab;
    private string path = "Prefab/UI/Constellation/ConstellationUpCell";

    System.Collections.Generic.List<ConstellationUpCell> cellList 
        = new System.Collections.Generic.List<ConstellationUpCell>();

    void OnEnable()
    {
        CClientSendMessage.SendConsLevel();
        Client.Instance.ConstellationUp += ConsUpRefresh;
        // The prefab is loaded again on every enable, before Init uses it.
        prefab = Resources.Load(path) as GameObject;
        RefreshMainInfo();
        Init();
    }

    void OnDisable()
    {
        Client.Instance.ConstellationUp -= ConsUpRefresh;

        if (cellList != null)
        {
            foreach (ConstellationUpCell cell in cellList)
            {
                if (cell != null)
                {
                    Destroy(cell.gameObject);
                }
            }
            cellList.Clear();
        }
    }

    void Init()
    {
        if (Client.RuneMgr == null)
        {
            return;
        }

        if (parentGo == null)
        {
            return;
        }

        if (cellList == null)
        {
            cellList = new System.Collections.Generic.List<ConstellationUpCell>();
        }

        cellList.Clear();
        float x = -20;
        float y = 20;
        float length = -135;
        // Ids run from 1 to GetMaxConsNum. Each cell sits 135 units below the one before it, from
        // (-20, 20). For example, id 3 sits at y = 20 - 270 = -250.
        for (int i = 1;i <= Client.RuneMgr.GetMaxConsNum();i++)
        {
            GameObject obj
                = NGUITools.AddChild(parentGo, prefab);

            UIDragObject dragOB = obj.GetComponent<UIDragObject>();
            if(dragOB != null)
            {
                // Dragging any cell moves the shared parent, so the whole list scrolls together.
                dragOB.target = parentGo.transform;
            }

            ConstellationUpCell cell 
                = obj.GetComponent<ConstellationUpCell>();
            if (cell != null)
            {
                cell.id = i;
                cell.InitInfo(Client.RuneMgr.GetSidPBdata(i));
                cell.transform.localPosition = new Vector3(x,y + length*(i-1), 0);
            }

            cellList.Add(cell);
        }
    }

    /// <summary>
    /// 刷新星魂数目和激活的阵法数目
    /// </summary>
    void RefreshMainInfo()
    {
        Label_ConsNum.text 
         = string.Format(CDataMgr.GetText(47657),Client.RuneMgr.RuneStarPower);
        Label_ActiveCons.text
         = string.Format(CDataMgr.GetText(47658), 
                Client.RuneMgr.GetActiveNum(),Client.RuneMgr.GetMaxConsNum());
    }
    /// <summary>
    /// 单个阵法升级的返回结果
    /// </summary>
    void ConsUpRefresh(net_protocol.PBConstellationLevel data)
    {
        if (Client.RuneMgr == null || cellList == null)
        {
            return;
        }
        // Stores the server data first so the active count and GetSidPBdata read the new level.
        Client.RuneMgr.GetNewData(data);
        RefreshMainInfo();

        // Matches the cell by id, so only the upgraded constellation's cell is rebuilt.
        ConstellationUpCell cell = cellList.Find(obj => {
            if(obj.id == data.id)
            {
                return true;
            }
            return false;
        } );

        if (cell == null)
        {
            Debug.Log("cell == null");
            return;
        }
        cell.InitInfo(Client.RuneMgr.GetSidPBdata(data.id));
    }

    #region 按钮事件

    void OnClose()
    {
        Client.DoOpenUI(null,"StarMainUI");
    }

    #endregion
}
