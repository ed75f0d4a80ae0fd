/*
 * One selectable entry in the merge list: SetData fills its quality-coloured name and its
 * description from the GodCraft table, and a click shows its mark and broadcasts its id through
 * the Client's SelectAngelForMerge event. Every cell listens to that event and hides its own mark
 * when another id is chosen, so only one mark stays shown.
 */
using UnityEngine;

public class AngelMergeCellUI : MonoBehaviour
{
    public GameObject m_mark;
    public UILabel m_nameLabel;
    public UILabel m_descLabel;

    /// <summary>
    /// Stays 0 until SetData runs, and clicks are ignored while it is 0.
    /// </summary>
    int godID = 0;

    void Awake()
    {
        Singleton<Client>.Instance.SelectAngelForMerge += new Client.OnSelectAngelForMerge(RefreshSelState);
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.SelectAngelForMerge -= new Client.OnSelectAngelForMerge(RefreshSelState);
    }

    public void SetData(int gid)
    {
        this.godID = gid;
        string name = CDataMgr.GodCraft.GetData<string>(gid, WDB_GodCraft.Name);
        int quality = CDataMgr.GodCraft.GetData<int>(gid, WDB_GodCraft.Quality);
        m_nameLabel.text = string.Format("[{0}]{1}[-]",CItemProto.QuanlityColorString[quality],name);

        string desc = CDataMgr.GodCraft.GetData<string>(gid, WDB_GodCraft.Desc);
        m_descLabel.text = desc;
    }

    void OnEnable()
    {
        m_mark.SetActive(false);
    }

    public void OnClick()
    {
        if (godID > 0)
        {
            m_mark.SetActive(true);
            Client.DoSelectAngelForMerge(godID);
        }

    }

    void RefreshSelState(int gid)
    {
        if(gid != this.godID)
        {
            m_mark.SetActive(false);
        }
    }

}
