/*
 * Shows the roulette award log panel. RouletteController's OnOpenLog activates it and requests the
 * log. The reply arrives through the GetRouletteLog event, and showSumLogUI rebuilds the list of
 * cells. Every cell created here is tracked in prefabs so it can be destroyed on the next rebuild
 * and when the panel closes.
 */
using UnityEngine;
using System.Collections.Generic;
using net_protocol;


public class RouletteAwardLog : MonoBehaviour {


    public GameObject m_CellList;

    /// <summary>
    /// Every cell made by this component, so clearing removes only these cells and not other
    /// children of m_CellList.
    /// </summary>
    private List<GameObject> prefabs = new List<GameObject>();
    void Awake()
    {
        Singleton<Client>.Instance.GetRouletteLog += showSumLogUI;
    }
    void OnDestroy()
    {
        Singleton<Client>.Instance.GetRouletteLog -= showSumLogUI;
    }

    /// <summary>
    /// Clears first so repeated replies replace the list. Only item awards become cells. Each cell
    /// is made from the prefab loaded from Resources and gets its drag target set to the list.
    /// </summary>
    void showSumLogUI(List<PBAward> awards)
    {
        ClearPrefab();
        foreach(var itr in awards){
            if (itr.type == NetCommon.AWARDTYPE_ITEM)
            {
            GameObject cellItem = (GameObject)Resources.Load("Prefab/UI/AwardLogCell", typeof(GameObject));
            GameObject cell=NGUITools.AddChild(m_CellList, cellItem);
            AwardLogCell lineItem = cell.GetComponent<AwardLogCell>();
            lineItem.SetItemData((int)itr.param1, itr.param2);

            UIDragObject dragObj = cell.GetComponent<UIDragObject>();
            dragObj.target = m_CellList.transform;

            prefabs.Add(cell);
            }
        }        
        m_CellList.GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// Adds one cell filled through SetData with the given number and tracks it like the others.
    /// </summary>
    void AddSumLine(int number)
    {
        GameObject cellItem = (GameObject)Resources.Load("Prefab/UI/AwardLogCell", typeof(GameObject));
        GameObject cell = NGUITools.AddChild(m_CellList, cellItem);
        AwardLogCell lineItem = cell.GetComponent<AwardLogCell>();
        lineItem.SetData(string.Empty, 0, number, 1);

        UIDragObject dragObj = cell.GetComponent<UIDragObject>();
        dragObj.target = m_CellList.transform;

        prefabs.Add(cell);
    }

    /// <summary>
    /// Hides the panel and destroys its cells, so the next open starts from an empty list.
    /// </summary>
    void OnCloseLog()
    {
        gameObject.SetActive(false);
        ClearPrefab();
    }

    /// <summary>
    /// 清理数据
    /// </summary>
    void ClearPrefab()
    {
        foreach (GameObject itr in prefabs)
        {
            Destroy(itr);
        }
        prefabs.Clear();
    }
    
}
