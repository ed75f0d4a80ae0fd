/*
 * Shows a corner badge on its GameObject while any award in the Client's AwardGuideDic that
 * matches m_Type is claimable. RefreshCont runs on Start and on the AwardGuideStatus and
 * ChangeAwardEffect events. It creates the badge from the prefab once, then only shows or hides
 * it.
 */
using UnityEngine;

public class AwardTapsGuide : MonoBehaviour {
    public string cornerName = "HeroAward/AwardCorner";
    public Vector3 pos = new Vector3(71f, 18f);
    [HideInInspector]
    private int m_Type;

    GameObject m_ConnerFlag;
    private void Awake()
    {
        Singleton<Client>.Instance.AwardGuideStatus += RefreshCont;
        Singleton<Client>.Instance.AwardGuideStatus += HandleAwardGuideStatus;
        Singleton<Client>.Instance.ChangeAwardEffect += RefreshCont;
    }

    void Start()
    {
        RefreshCont();
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.AwardGuideStatus -= HandleAwardGuideStatus;
        Singleton<Client>.Instance.ChangeAwardEffect -= RefreshCont;
        Singleton<Client>.Instance.AwardGuideStatus -= RefreshCont;
    }

    /// <summary>
    /// Only stores the type; the badge is not rechecked until the next refresh, and m_Type is 0
    /// before this call.
    /// </summary>
    public void SetData(int type)
    {
        m_Type = type;
    }

    void HandleAwardGuideStatus()
    {
        RefreshCont();
    }

    void RefreshCont()
    {
        bool isOk = false;
        foreach(AwardCell cell in Singleton<Client>.Instance.AwardGuideDic.Values)
        {
            int lv = CDataMgr.DB_Award.GetData<int>(cell.ID, WDB_AwardTableField.ShowLv);
            int show = CDataMgr.DB_Award.GetData<int>(cell.ID, WDB_AwardTableField.Show);
            int type = CDataMgr.DB_Award.GetData<int>(cell.ID, WDB_AwardTableField.Type);
            // An entry counts when its table type equals m_Type, the role level reaches ShowLv,
            // Show is 1 and count is positive; the first match ends the search.
            if(type == m_Type && Client.ClientRole.level >= lv && show == 1 && cell.count > 0)
            {
                isOk = true;
                break;
            }
        }

        if(isOk)
        {
            if (m_ConnerFlag == null)
            {
                m_ConnerFlag = NGUITools.AddChild(this.gameObject, Resources.Load(UIPrefabDummy.GetUIPrefabPath(cornerName)) as GameObject);
            }
            m_ConnerFlag.transform.localPosition = pos;
            m_ConnerFlag.transform.localScale = new Vector3(0.8f, 0.8f);
        }

        // Also runs when isOk is false, hiding a badge made earlier; if no badge was ever made,
        // nothing is created.
        if (m_ConnerFlag != null)
        {
            m_ConnerFlag.SetActive(isOk);
        }
    }
}
