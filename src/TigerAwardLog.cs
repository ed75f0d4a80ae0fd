/*
 * Shows the slot-machine award log as a list of cells built from the award list in Client's
 * TigerLog event. The handler is subscribed in Awake and removed in OnDestroy. Each event clears
 * the previous cells and spawns one AwardLogCell prefab per award under m_CellList, stacking them
 * downward. Award types 0 to 3 map to text entries, and OnCloseLog hides the panel and destroys
 * the cells.
 */
using System.Collections.Generic;
using UnityEngine;

using net_protocol;

public class TigerAwardLog : MonoBehaviour
{

    public GameObject m_CellList;
    /// <summary>
    /// Tracks the spawned cells so that ClearPrefab can destroy them.
    /// </summary>
    HashSet<GameObject> prefabs = new HashSet<GameObject>();
    void Awake()
    {
        Singleton<Client>.Instance.TigerLog += showLogUI;
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.TigerLog -= showLogUI;
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Rebuilds the list from scratch, so each event replaces the whole log rather than adding to
    /// it.
    /// </summary>
    void showLogUI(List<S2CSlotAward> awards)
    {
        ClearPrefab();
        int count = 0; 
        foreach (S2CSlotAward award in awards)
        {
            GameObject _cellPrefab = (GameObject)Resources.Load("Prefab/UI/AwardLogCell", typeof(GameObject));
            GameObject _newCell = NGUITools.AddChild(m_CellList, _cellPrefab);
            AwardLogCell script = _newCell.GetComponent<AwardLogCell>();
            long extent = -1;
            // Only type 99 passes its award value as extent; all other types pass -1.
            if (99 == award.awardType)
            {
                extent = award.award;
            }
            script.SetData(BuildStrByAward(award.awardType), award.award, extent, 1);

            UIDragObject drag = _newCell.GetComponent<UIDragObject>();
            drag.target = m_CellList.transform;

            Vector3 scale = _newCell.transform.localScale;
            scale.Set(1f, 1f, 1f);
            _newCell.transform.localScale = scale;
            Vector3 positon = _newCell.transform.localPosition;
            positon.x = 0f;
            // Cells are 35 units apart starting at y 60, so the first three sit at 60, 25 and -10.
            positon.y = 60 - count * 35;
            positon.z = 0f;

            _newCell.transform.localPosition = positon;
            prefabs.Add(_newCell);

            count++;
        }
    }
    void OnCloseLog()
    {
        gameObject.SetActive(false);
        ClearPrefab();
    }
    void ClearPrefab()
    {
        foreach (GameObject obj in prefabs)
        {
            GameObject.Destroy(obj);
        }
        prefabs.Clear();
    }
    /// <summary>
    /// Types 0 to 3 map to text entries; any other type gives an empty string.
    /// </summary>
    public string BuildStrByAward(int awardType)
    {
        string msg = string.Empty;
        switch (awardType)
        {
            case 0: //元空
                msg = CDataMgr.GetText(4031);
                break;
            case 1: //精金
                msg = CDataMgr.GetText(3004);
                break;
            case 2: //水晶
                msg = CDataMgr.GetText(7006);
                break;
            case 3: //灵元
                msg = CDataMgr.GetText(3005);
                break;
        }

        return msg;
    }
}
