/*
 * Drives the possess panel inside a GhostInfoUI parent: the list rows, the remaining-uses label
 * and the award sub-panel. When enabled under a parent, it sets the title. If rows already exist,
 * it shows the total and passes the default row id and the remaining total to AwardUI. Clicking a
 * row moves the selection marker to it and points AwardUI at that row. Each soul-possess result
 * recomputes the total, and the parent's UIClose hides AwardUI and destroys this panel.
 */
using UnityEngine;
using net_protocol;


public class GhostAccretaUIController : MonoBehaviour
{

    public GameObject ParentGo;
    public UILabel Lbl_AccTotle;
    public UILabel Lbl_Tishi;

    public GhostAccretaAwardUIController AwardUI;

    /// <summary>
    /// Rows created so far, which is also the index of the last row. Zero means no list yet, and in
    /// that case OnEnable skips the totals and the award panel.
    /// </summary>
    int mCurAccretaCellCount = 0;
    /// <summary>
    /// Id of the first matching record, used as the initial selection.
    /// </summary>
    int mDefaultCellId = 0;
    /// <summary>
    /// Remaining possess uses, recomputed by InitTotleLbl and passed to AwardUI to enable or
    /// disable its send button.
    /// </summary>
    int mCurTotleTimes = 0;

     GhostInfoUI m_ParentUI;

    void Awake()
    {
        Singleton<Client>.Instance.GhostAccretaAward += OnGhostAccretaAward;
    }

    void Start()
    {
        // Start runs after the first OnEnable, which is where m_ParentUI is found, so the close
        // handler can be attached here.
        if (m_ParentUI != null)
            m_ParentUI.UIClose += clearUI;
    }

    void OnDestroy()
    {
        if (m_ParentUI != null)
            m_ParentUI.UIClose -= clearUI;

        Singleton<Client>.Instance.GhostAccretaAward -= OnGhostAccretaAward;
    }

    void OnEnable()
    {
        // Without a parent there is no GhostInfoUI to title, so nothing is set up.
        if(transform.parent == null)
            return;

        m_ParentUI = transform.parent.GetComponent<GhostInfoUI>();

        m_ParentUI.SetTitle(CDataMgr.GetText((int)EClientText.E_CT_7102));

        Lbl_AccTotle.gameObject.SetActive(false);

        if (mCurAccretaCellCount > 0)
        {
            Lbl_Tishi.gameObject.SetActive(false);
            InitTotleLbl();
            AwardUI.gameObject.SetActive(true);
            AwardUI.InitUIData(mDefaultCellId,mCurTotleTimes);
        }
    }

    /// <summary>
    /// Adds a row for each GhostAttaches record whose level range includes level, inclusive at both
    /// ends; e.g. MinLevel 10 and MaxLevel 20 list the record for levels 10 and 20 but not 21.
    /// AttachesID 0 to 2 pick the title, and any other id leaves it empty.
    /// </summary>
    void InitListData(int level)
    {
        for (int i = 0; i < CDataMgr.GhostAttaches.GetRecordCount(); i++)
        {
            WDBSheetLine line = CDataMgr.GhostAttaches.GetDataByNumber(i);
            if (line != null
                && line.GetData<int>(WDB_GhostAttachesField.MinLevel) <= level
                && line.GetData<int>(WDB_GhostAttachesField.MaxLevel) >= level)
            {
                int titleId = line.GetData<int>(WDB_GhostAttachesField.AttachesID);
                string title = string.Empty;
                switch (titleId)
                {
                    case 0: title = CDataMgr.GetText((int)EClientText.E_CT_5105); break;
                    case 1: title = CDataMgr.GetText((int)EClientText.E_CT_7109); break;
                    case 2: title = CDataMgr.GetText((int)EClientText.E_CT_7110); break;
                }


                string cell1 = line.GetData<string>(WDB_GhostAttachesField.Attaches);//内容


                //检查今日附体次数
                int CurCount = 3;
                foreach (PBCount getPBDayCount in (Singleton<Client>.Instance.m_HeroDayCountList))
                {
                    if (getPBDayCount.id == line.GetData<int>(WDB_GhostAttachesField.AttachesSence))
                    {
                        CurCount = (getPBDayCount == null) ? 3 : getPBDayCount.count;
                    }
                }

                string cell2 = string.Format("{0:d}", CurCount);
                int idVal = line.GetData<int>(WDB_GhostAttachesField.ID);

                // The first matching record becomes the default selection.
                if (mCurAccretaCellCount == 0)
                {
                    mDefaultCellId = idVal;
                }

                mCurAccretaCellCount++;

                // The title fills the content label and the record text fills the name label,
                // following CreateListCell's parameter order.
                CreateListCell(mCurAccretaCellCount, title, cell1, cell2, idVal);
            }
        }
    }

    void CreateListCell(int idx, string content,string name,string num,int ID)
    {
        GameObject Prefab = (GameObject)Resources.Load("Prefab/UI/Ghost/GhostAccretaCell", typeof(GameObject));
        if (Prefab == null)
            return;
        Transform tt = Prefab.transform;
        GameObject go = (GameObject)GameObject.Instantiate(Prefab, tt.position, tt.rotation);
        if (go == null)
            return;

        go.transform.parent = ParentGo.transform;
        // Rows stack downward 40 units apart from 245: index 1 sits at 205 and index 2 at 165.
        go.transform.localPosition = new Vector3(go.transform.localPosition.x, 245.0f - (idx) * 40f, -1.0f);
        go.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        go.GetComponent<UIDragObject>().target = ParentGo.transform;

        GhostAccretaUICell cellcon = go.GetComponent<GhostAccretaUICell>();
        if (cellcon != null)
        {
            // The callback walks every child of ParentGo, shows the marker only on the row with
            // the clicked index and hides it on the rest, then points AwardUI at the clicked id
            // with the current remaining total.
            cellcon.InitCellData(idx, ID, content, name, num, 
                (int itemid,int cellId) =>{
                    for (int i = 0; i < ParentGo.transform.GetChildCount(); i++)
                    {
                        GhostAccretaUICell tmpItemScreen = ParentGo.transform.GetChild(i).GetComponent<GhostAccretaUICell>();
                        if (tmpItemScreen != null)
                        {
                            if (tmpItemScreen.ItemIndex == itemid)
                            {
                                if (!tmpItemScreen.SelectItem.active)
                                    tmpItemScreen.SelectItem.SetActive(true);
                            }
                            else
                            {
                                tmpItemScreen.SelectItem.SetActive(false);
                            }
                        }
                    }

                    AwardUI.InitUIData(cellId,mCurTotleTimes);
                });
        }
    }

    /// <summary>
    /// Remaining equals the configured total for quality 0 minus today's used count from the
    /// SOUL_POSSESS day entry, clamped at zero. For example, a total of 5 with 2 used shows 3/5,
    /// and with 7 used it shows 0/5. With no such entry the used count stays 0.
    /// </summary>
    void InitTotleLbl()
    {
        mCurTotleTimes = 0;
        foreach (PBDayCount getpbDayCount in (Singleton<Client>.Instance.m_DayCountList))
        {
            if (getpbDayCount.type == ((int)EDayPlayType.E_DAYPLAY_SOUL_POSSESS))
            {
                mCurTotleTimes = getpbDayCount == null ? mCurTotleTimes : getpbDayCount.count;
                break;
            }
        }
        int quality = 0;//紫色
        int total = WDB_GhostColor.GetGhostAccretaTotleTimes(quality);
        mCurTotleTimes = (total - mCurTotleTimes);
        if (mCurTotleTimes < 0)
        {
            mCurTotleTimes = 0;
        }
        Lbl_AccTotle.gameObject.SetActive(true);
        Lbl_AccTotle.text = CDataMgr.GetText((int)EClientText.E_CT_7122) + " " +
                            string.Format("[{0:s}]{1:d}{2:s}", "6fff21", mCurTotleTimes, "[-]")
                            + "/" + total.ToString() + " " + CDataMgr.GetText((int)EClientText.E_CT_7123);
    }

    /// <summary>
    /// Handler for the parent's close event. It hides the award panel, which is a separate object,
    /// then destroys this panel.
    /// </summary>
    void clearUI()
    {
        if (AwardUI != null)
        {
            AwardUI.gameObject.SetActive(false);
        }
        Destroy(gameObject);
    }

    void OnGhostAccretaAward(S2CSoulPossess data)
    {
        if (data == null)
        {
            return;
        }

        InitTotleLbl();
    }
}
