/*
 * Fills the quest detail panel for the quest whose number the challenge manager holds as current:
 * title, description, one row per condition and one icon per award. The content is built into two
 * container children on each enable and destroyed on disable, so reopening the panel rebuilds it.
 * While enabled, it listens for finished challenges and swaps the submit button for the finished
 * mark when the shown task completes. The background texture is loaded on wake and released on
 * destroy.
 */
using UnityEngine;
using System;

public class ChallengeDetailController : MonoBehaviour
{

    public UILabel m_questTitle;
    public UILabel m_questDesc;
    public GameObject m_cellPrefab;
    public GameObject m_itemPrefab;

    /// <summary>
    /// Containers for the generated condition rows and award icons; destroying a container removes
    /// all its children at once.
    /// </summary>
    private GameObject m_conditions;
    private GameObject m_items;

    int m_TaskID;
    public GameObject m_finishPrint;
    public GameObject m_submitButton;
    public UITexture m_background;

    // Use this for initialization
    void Awake()
    {
        DownloadBgTexture();
    }

    void OnDestroy()
    {
        ClearBgTextrue();
    }

    void OnEnable()
    {
        Client.Instance.FinishedChallenge += FinishedTask;


        WDBSheetLine line = CDataMgr.ChallengeQuest.GetDataByNumber(Client.ChallengeMgr.CurIndex);
        if (line != null)
        {
            // Created only when the quest line exists; OnDisable destroys them, so each enable
            // starts with empty containers.
            m_conditions = NGUITools.AddChild(this.gameObject);
            m_items = NGUITools.AddChild(this.gameObject);

            int taskID = line.GetData<int>((int)ChallengeQuestFieldIndex.ID);
            m_questTitle.text = line.GetData<string>((int)ChallengeQuestFieldIndex.QuestTitle);
            m_questDesc.text = line.GetData<string>((int)ChallengeQuestFieldIndex.QuestDesc);

            ShowQuestCondition(line);
            ShowAwardItem(line);

            // Kept for FinishedTask and OnSubmitQuest.
            m_TaskID = line.GetData<int>((int)ChallengeQuestFieldIndex.ID);

            if (Client.ChallengeMgr.IsFinished(taskID))
            {
                m_finishPrint.SetActive(true);
                m_submitButton.SetActive(false);
            }
            else
            {
                m_finishPrint.SetActive(false);
                m_submitButton.SetActive(true);
            }
        }
    }

    void DownloadBgTexture()
    {
        string prefabPath = "Textures/UITexture/Challenge/changebusiness_back";
        Texture2D res = m_background.AysnLoadTex(prefabPath, ".png");
        if (res != null)
        {
            m_background.material.mainTexture = res;
        }
    }

    void ClearBgTextrue()
    {
        m_background.material.mainTexture = null;
        m_background = null;
    }


    void OnDisable()
    {
        Client.Instance.FinishedChallenge -= FinishedTask;
        // 销毁克隆出来的UI
        if (m_conditions != null)
        {
            Destroy(m_conditions);
        }
        if (m_items != null)
        {
            Destroy(m_items);
        }
    }

    /// <summary>
    /// Ignores completions of other tasks; m_TaskID is 0 until a quest line has been shown.
    /// </summary>
    void FinishedTask(int taskID)
    {
        if (m_TaskID == taskID)
        {
            m_finishPrint.SetActive(true);
            m_submitButton.SetActive(false);
        }
    }

    void ShowQuestCondition(WDBSheetLine line)
    {
        Vector3 rootLocalPosition = new Vector3(-120, 0, 0);
        int conditionIndex = 0;
        // Each condition occupies five fields: its type at i, its first value at i + 1 and its
        // description at i + 4.
        for (int i = (int)ChallengeQuestFieldIndex.Condition1_Type;
        i < (int)ChallengeQuestFieldIndex.Condition4_Desc;
            i += 5)
        {
            int conditonType = line.GetData<int>(i);
            int value1 = line.GetData<int>(i + 1);
            string descContent = line.GetData<string>(i + 4);
            // A type of 0 or less marks an empty slot and gets no row.
            if (conditonType > 0)
            {
                GameObject cellObj = NGUITools.AddChild(m_conditions,
                    m_cellPrefab);
                // Rows step down 35 from -10, counting only the conditions that are shown, so
                // empty slots leave no gaps; the third shown row sits at -80.
                rootLocalPosition.y = -10 - conditionIndex * 35;
                cellObj.transform.localPosition = rootLocalPosition;

                //判断是否满足条件

                bool isFinished = false;

                // Condition types other than these two are shown as not met.
                switch ((ConditionTypes)conditonType)
                {
                    case ConditionTypes.CT_PassScene:
                        isFinished = Client.BattleMgr.ContainsPassedScene(value1);
                        break;
                    case ConditionTypes.CT_BattleStar:
                        isFinished = BattleUI.GetBattleStarNumBySceneId(value1);
                        break;
                }

                ChallengeConditionCell controller =
                    cellObj.GetComponent<ChallengeConditionCell>();
                controller.SetData(descContent, isFinished);
                conditionIndex++;
            }
        }
    }

    void ShowAwardItem(WDBSheetLine line)
    {
        Vector3 rootLocalPosition = new Vector3(0, -200, 0);
        int conditionIndex = 0;
        // Each award occupies three fields: a have-award flag that must be 1, the item ID as text,
        // and a count.
        for (int i = (int)ChallengeQuestFieldIndex.Award1_HaveAward;
        i <= (int)ChallengeQuestFieldIndex.Award3_Count;
            i += 3)
        {
            int haveAward = line.GetData<int>(i);
            if (haveAward == 1)
            {
                string award = line.GetData<string>(i + 1);
                int count = line.GetData<int>(i + 2);
                int itemID = Convert.ToInt32(award);
                if (itemID > 0)
                {
                    GameObject cellObj = NGUITools.AddChild(m_items, m_itemPrefab);
                    // Icons sit 100 apart starting at -100, at a height of -200, so three awards
                    // land at -100, 0 and 100.
                    rootLocalPosition.x = -100 + conditionIndex * (100);
                    cellObj.transform.localPosition = rootLocalPosition;

                    ItemCellProto controller = cellObj.GetComponent<ItemCellProto>();
                    controller.SetItemProto(itemID);
                    // A count of 0 or less leaves the item cell's default count display.
                    if (count > 0) {
                        // 设置数目
                        controller.SetItemCountAdColor(count);
                    }
                    conditionIndex++;
                }
            }
        }
    }

    void OnCloseQuest()
    {
        this.gameObject.SetActive(false);
    }

    void OnSubmitQuest()
    {
        // Nothing is sent before a quest line has set the task ID.
        if (m_TaskID > 0)
        {
            CClientSendMessage.SendOccupationTaskSubmit(m_TaskID);
        }
    }
}
