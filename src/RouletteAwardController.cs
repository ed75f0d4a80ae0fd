/*
 * Shows the player's roulette score and a draggable grid of level-award rows taken from
 * Client.RouletteMgr.awardList. Start builds one prefab row per award entry, and RefreshUI then
 * pushes each entry's level, status and awards into the rows by index. OnEnable refreshes the rows
 * again. The score label follows the UpdateRouletteScore event, which is subscribed in Awake and
 * removed in OnDestroy.
 */
using UnityEngine;
using System.Timers;
using net_protocol;
public class RouletteAwardController : MonoBehaviour {
    public UILabel m_score;
    public GameObject m_LevelPrefab;

    public GameObject m_LevelParent;

    void Awake()
    {
        Singleton<Client>.Instance.UpdateRouletteScore += UpdateScoreText;
    }
    void OnDestroy()
    {
        Singleton<Client>.Instance.UpdateRouletteScore -= UpdateScoreText;
    }

    void Start()
    {
        UpdateScoreText();
        InitPrefab();
        RefreshUI();
    }

    void OnEnable()
    {
        RefreshUI();
    }
    void  UpdateScoreText()
    {
        m_score.text = string.Format("{0} {1:d}", CDataMgr.GetText(EClientText.E_CT_7207), Client.RouletteMgr.MyScore);
    }

    /// <summary>
    /// Runs once from Start. A null award list creates no rows.
    /// </summary>
    void InitPrefab()
    {
        int maxLevel = 0;
        if (Client.RouletteMgr.awardList != null)
        {
            maxLevel = Client.RouletteMgr.awardList.Count;
        }
        for (int i = 0; i < maxLevel; i++)
        {
            GameObject levelGo = NGUITools.AddChild(m_LevelParent, m_LevelPrefab);
            if (levelGo != null)
            {
                UIDragObject dragObj = levelGo.GetComponent<UIDragObject>();
                // Points each row's drag at the parent so dragging any row moves the whole grid.
                dragObj.target = m_LevelParent.transform;
            }
        }
        // Asks the UIGrid to lay out the new rows.
        m_LevelParent.GetComponent<UIGrid>().repositionNow = true;
    }
    /// <summary>
    /// Rows are matched to award entries by position. If the row count differs from the entry
    /// count, nothing is updated. On the first OnEnable, which runs before Start builds the rows,
    /// this skips any non-empty list.
    /// </summary>
    void RefreshUI()
    {

        RouletteAwardItemController[] levels = m_LevelParent.GetComponentsInChildren<RouletteAwardItemController>();
        int dataSize = 0;
        if (Client.RouletteMgr.awardList != null)
        {
            dataSize = Client.RouletteMgr.awardList.Count;
        }
        if (levels.Length == dataSize)
        {
            for (int i = 0; i < dataSize; i++)
            {
                S2CRouletteLevelAwards item = Client.RouletteMgr.awardList[i];
                levels[i].SetData(item.level, item.status, item.awards);
            }
        }
    }

   
}
