/*
 * Runs the title screen. On Awake it asks the server for the title list and builds a TitleManager;
 * it then swaps between the sort panel and one page per sort. While enabled it reacts to client
 * title events, keeping Client.TitleList and the static best-title-per-sort array current. Once
 * the data arrives, it counts down each held title's time every second. A close first returns from
 * an open page to the sort panel; only a second close hides the whole screen.
 */
using System;
using net_protocol;
using UnityEngine;

public class TitleMainUIController : MonoBehaviour
{
    public GameObject TitleSort;
    public GameObject TitlePage;
    public BackgroundGenerator BackgroundGen;
    public static int currentTitleSort = -1;
    /// <summary>
    /// Holds one best title per sort, indexed by sort-sheet row. SetMaxTitle clears it in place, so
    /// it must already hold an array at least as long as the sort sheet's record count; OnDisable
    /// sets it to null.
    /// </summary>
    public static TitleData[] maxTitles;

    private TitleManager mTitleMgr;
    private bool mIsTitlePageOpen;
    private GameObject mTitlePageClone;

    void OnClose()
    {      
        if (mIsTitlePageOpen)
        {          
            RefreshTitleSort();
            Destroy(mTitlePageClone);
            TitleSort.SetActive(true);
            mIsTitlePageOpen = false;
            BackgroundGen.SetTitle(43001);
        }
        else
            transform.parent.gameObject.SetActive(false);
    }
    void OnEnable()
    {
        Singleton<Client>.Instance.TitleExpire += OnTitleExpire;
        Singleton<Client>.Instance.GetTitleData += OnGetTitleData;
        Singleton<Client>.Instance.TitleAdd += OnTitleAdd;
    }

    void Awake()
    {
        CClientSendMessage.SendGetTitleList();
        mTitleMgr = new TitleManager();
    }
    
    void OnDisable()
    {
        maxTitles = null;
        Singleton<Client>.Instance.TitleExpire -= OnTitleExpire;
        Singleton<Client>.Instance.TitleAdd -= OnTitleAdd;
        Singleton<Client>.Instance.GetTitleData -= OnGetTitleData;       
    }

    void OnGetTitleData()
    {
        // Starts at once and repeats every second.
        InvokeRepeating("UpdateTitleLeftTime", 0, 1);
    }

    void UpdateTitleLeftTime()
    {
        for (int i = 0; i < Singleton<Client>.Instance.TitleList.Count; i++)
        {
            Singleton<Client>.Instance.TitleList[i].CountDown();
        }
    }

    /// <summary>
    /// The chosen sort is stored in the static field before the page is cloned. The background
    /// title text comes from that sort's row.
    /// </summary>
    void OpenTitlePage(int sort)
    {
        currentTitleSort = sort;
        mTitlePageClone = NGUITools.AddChild(gameObject, TitlePage);
        mTitlePageClone.transform.localPosition = new Vector3(-32,32,-5);
        TitleSort.SetActive(false);
        mIsTitlePageOpen = true;
        BackgroundGen.SetTitleStr(CDataMgr.TitleSort.GetData<string>(currentTitleSort, WDB_Title_Sort.Sort));
    }

    void RefreshTitleSort()
    {       
        TitleSort.SendMessage("OnGetTitleData",SendMessageOptions.DontRequireReceiver);
    }

    void OnTitleExpire(PBTitle title)
    {
        for (int i = 0; i < Singleton<Client>.Instance.TitleList.Count;i++)
        {
            // Only the first entry with the expired id is removed.
            if (Singleton<Client>.Instance.TitleList[i].TitleInfo.title_id == title.title_id)
            {
                Singleton<Client>.Instance.TitleList.RemoveAt(i);
                break;
            }
        }
        SetMaxTitle();    
    }

    void OnTitleAdd(PBTitle title)
    {
        Singleton<Client>.Instance.TitleList.Add(new CTitle(title));
        SetMaxTitle();
        RefreshTitleSort();
    }

    /// <summary>
    /// For each held title, finds its sort's row and keeps the title with the larger GetPro; on
    /// ties the earlier held title stays. Sorts with no held title stay null.
    /// </summary>
    void SetMaxTitle()
    {
        int count = CDataMgr.TitleSort.GetRecordCount();
        System.Array.Clear(maxTitles, 0, maxTitles.Length);
        for (int i = 0; i < Singleton<Client>.Instance.TitleList.Count; i++)
        {
            TitleData data = mTitleMgr.GetTitleById(Singleton<Client>.Instance.TitleList[i].TitleInfo.title_id);

            for (int j = 0; j < count; j++)
            {
                int tid = CDataMgr.TitleSort.GetDataByNumber<int>(j, WDB_Title_Sort.Id);
                if (tid == data.GetSort())
                {
                    if (maxTitles[j] == null)
                    {
                        maxTitles[j] = data;
                    }
                    else
                    {
                        if (maxTitles[j].GetPro() < data.GetPro())
                        {
                            maxTitles[j] = data;
                        }
                    }
                }
            }
        }
    }
}
