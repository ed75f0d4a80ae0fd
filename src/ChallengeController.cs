/*
 * Lays out challenge quest cells in a four-column grid, rebuilding them from the challenge
 * manager's list on start and whenever a challenge is finished. Cells are cached by quest index,
 * so a refresh reuses existing cells and only instantiates prefabs for quests it has not seen
 * before.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChallengeController : MonoBehaviour
{

    public GameObject m_ChallengePrefab;
    public GameObject m_PageCells;
    //cache
    List<ChallengeCell> cells = new List<ChallengeCell>();

    void Start()
    {
        RefreshUI();
        Client.Instance.FinishedChallenge += RefreshUI;
    }

    void RefreshUI()
    {
        List<Challenge> allQuests = Client.ChallengeMgr.GetChallengeQuestList();

        Vector3 pos = Vector3.zero;
        int baseX = -305;
        int baseY = 180;
        int count = allQuests.Count;
        for (int i = 0; i < count; i++)
        {
            Challenge quest = allQuests[i];

            ChallengeCell cell = GetCell(quest.questIndex);
            if (cell == null)
            {
                GameObject item = NGUITools.AddChild(m_PageCells, m_ChallengePrefab);
                cell = item.GetComponent<ChallengeCell>();
                 cell.SetData(quest.questTitle, quest.questIndex, quest.isFinished);
                UIDragObject drag = item.GetComponent<UIDragObject>();
                // Dragging any cell moves the whole page container.
                drag.target = m_PageCells.transform;

                cells.Add(cell);
            }
            else
            {
                cell.SetData(quest.questTitle, quest.questIndex, quest.isFinished);
            }

            // Columns are 200 apart starting at -305 and rows are 160 apart starting at 180; for
            // example, i = 5 gives x = -305 + 1*200 = -105 and y = 180 - 1*160 = 20.
            pos.x = baseX + i % 4 * 200;

            pos.y = baseY - (i / 4) * 160;
            cell.transform.localPosition = pos;
        }
    }

    /// <summary>
    /// Matches the FinishedChallenge event's int parameter; the task ID itself is not used.
    /// </summary>
    void RefreshUI(int taskID)
    {
        RefreshUI();
    }

    ChallengeCell GetCell(int index)
    {
        foreach (ChallengeCell cell in cells)
        {
            if (cell.questIndex == index)
                return cell;
        }
        return null;
    }


    void OnDestroy()
    {
        Client.Instance.FinishedChallenge -= RefreshUI;
        cells.Clear();
    }


    void Update()
    {
        Client.Instance.Update();
    }
}
