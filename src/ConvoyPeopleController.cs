/*
 * Builds one selectable cell per convoy-person record and hides the panel on close or when the
 * client raises ReplaceFirstPeople. Start passes each record index and this panel to its cell.
 */
using UnityEngine;
using net_protocol;

public class ConvoyPeopleController : MonoBehaviour {

    public GameObject m_cellPrefab;
    public GameObject m_cellParent;

    private void Awake()
    {
        Singleton<Client>.Instance.ReplaceFirstPeople += OnBeginConvoy;
    }

    private void OnDestroy()
    {
        Singleton<Client>.Instance.ReplaceFirstPeople -= OnBeginConvoy;
    }

    // Use this for initialization
    void Start () {
        int recordcount = CDataMgr.ConvoyPeople.GetRecordCount();
        for(int i = 0;i < recordcount;i++)
        {
            GameObject go = NGUITools.AddChild(m_cellParent, m_cellPrefab);
            PeopleCellController cell = go.GetComponent<PeopleCellController>();
            cell.SetData(i, this.gameObject);
        }

        // This makes the grid lay out the newly added cells.
        m_cellParent.GetComponent<UIGrid>().repositionNow = true;
	}

    void OnCloseClick()
    {
        this.gameObject.SetActive(false);
    }

    void OnBeginConvoy(PBConvoyPlayer player)
    {
        this.gameObject.SetActive(false);
    }
}
