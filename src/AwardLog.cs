/*
 * Fills a scrollable award log from the client's award list events; GetAuthurMapSumLog and
 * GetAuthurMapLog both go to the same handler, so whichever arrives last replaces the list. Each
 * call destroys the cells made before, then builds one placed, draggable cell per award. The award
 * with item_id 99 gets no cell and only updates a separate notice label. Created cells are tracked
 * in prefabs so that a later call, or closing the log, can destroy them.
 */
using UnityEngine;
using net_protocol;
using System.Collections.Generic;

public class AwardLog : MonoBehaviour
{

    public GameObject m_CellList = null;
    public Transform Target;

    /// <summary>
    /// Cells created by showSumLogUI; emptied by ClearPrefab after each one is destroyed.
    /// </summary>
    private HashSet<GameObject> prefabs = new HashSet<GameObject>();

    public GameObject TiShiGo;
    public UILabel Lbl_Count;

    void Awake()
    {
        Singleton<Client>.Instance.GetAuthurMapSumLog += showSumLogUI;
        Singleton<Client>.Instance.GetAuthurMapLog += showSumLogUI;
    }
    void OnDestroy()
    {
        Singleton<Client>.Instance.GetAuthurMapSumLog -= showSumLogUI;
        Singleton<Client>.Instance.GetAuthurMapLog -= showSumLogUI;
    }

    // Use this for initialization
    void Start()
    {

    }

    private void showSumLogUI(List<S2CAuthurMapAward> awards)
    {
        this.ClearPrefab();
        // Counts only the cells actually created, so skipped item_id 99 entries leave no gap in
        // the column.
        int awardPosIndex = 0;
        for (int index = 0; index < awards.Count; index++)
        {
            S2CAuthurMapAward award = awards[index];
            long tokenCount = -1;
            // Item 99 gets no cell: the notice shows only for a positive count, and its text is
            // left unchanged otherwise. If several such entries arrive, the last one decides.
            if (award.item_id == 99)
            {
                tokenCount = award.item_count;
                TiShiGo.SetActive(tokenCount > 0);

                if (tokenCount > 0)
                {
                    Lbl_Count.text = string.Format(CDataMgr.GetText(7380), tokenCount);
                }
            }
            else
            {
                GameObject awardlogCellRes = (GameObject)Resources.Load("Prefab/UI/AwardLogCell", typeof(GameObject));
                GameObject awardlogCell = NGUITools.AddChild(m_CellList, awardlogCellRes);
                AwardLogCell cell = awardlogCell.GetComponent<AwardLogCell>();
                string cellText = BuildStrByAward(award.item_id, award.item_count);
                cell.SetData(cellText, 0);

                // The prefab's own drag component moves the cell list vertically; the second one
                // added below drags Target with a y scale of -1, the opposite direction.
                UIDragObject listDrag = awardlogCell.GetComponent<UIDragObject>();
                listDrag.target = m_CellList.transform;
                listDrag.scale = new Vector3(0, 1, 0);
                listDrag.restrictWithinPanel = true;
                listDrag.backTop = true;

                UIDragObject targetDrag = awardlogCell.AddComponent<UIDragObject>();
                targetDrag.target = Target;
                targetDrag.scale = new Vector3(0, -1, 0);
                targetDrag.restrictWithinPanel = true;
                targetDrag.backTop = true;

                Vector3 local = awardlogCell.transform.localScale;
                local.Set(1.0f, 1.0f, 1.0f);
                awardlogCell.transform.localScale = local;

                Vector3 localPosition = awardlogCell.transform.localPosition;
                localPosition.x = -25;
                // Cells stack downward 86 units apart from y = 140: the first cell sits at 140,
                // the third at 140 - 2 * 86 = -32.
                localPosition.y = 140 - awardPosIndex * 86;
                localPosition.z = 0;
                awardlogCell.transform.localPosition = localPosition;
                this.prefabs.Add(awardlogCell);
                awardPosIndex++;
            }
        }
    }

    /// <summary>
    /// Turns an award type and count into a label with NGUI colour markup: a localized name, two
    /// spaces, then the count in white. The count is prefixed with x for every listed type except
    /// cash and score. Experience and any type not listed give an empty string.
    /// </summary>
    string BuildStrByAward(int awardType, int count)
    {
        string Text = string.Empty;
        switch ((EnumAwardType)awardType)
        {
            case EnumAwardType.AWARD_TYPE_CASH:
                Text = CDataMgr.GetText(3004) + "  " + string.Format("[ffffff]{0}[-]", count);
                break;
            case EnumAwardType.AWARD_TYPE_ITEM:
                Text = CDataMgr.GetText(7006) + "  " + string.Format("[ffffff]{0}[-]", "x" + count);
                break;
            case EnumAwardType.AWARD_TYPE_SKILL:
                Text = CDataMgr.GetText(3067) + "  " + string.Format("[ffffff]{0}[-]", "x" + count);
                break;
            case EnumAwardType.AWARD_TYPE_RMB:
                Text = CDataMgr.GetText(3068) + "  " + string.Format("[ffffff]{0}[-]", "x" + count);
                break;
            case EnumAwardType.AWARD_TYPE_VOUCHER:
                Text = CDataMgr.GetText(3069) + "  " + string.Format("[ffffff]{0}[-]", "x" + count);
                break;
            case EnumAwardType.AWARD_TYPE_EXP:
                Text = string.Empty;
                break;
            case EnumAwardType.AWARD_TYPE_SCORE:
                Text = CDataMgr.GetText(3005) + "  " + string.Format("[ffffff]{0}[-]", count);
                break;
            case EnumAwardType.AWARD_TYPE_CARD:
                Text = CDataMgr.GetText(3101) + "  " + string.Format("[ffffff]{0}[-]", "x" + count);
                break;
            case EnumAwardType.AWARD_TYPE_PREFIX_STUFF:
                Text = CDataMgr.GetText(42001) + "  " + string.Format("[ffffff]{0}[-]", "x" + count);
                break;
            case EnumAwardType.AWARD_TYPE_LIANDUN:
                Text = CDataMgr.GetText(42002) + "  " + string.Format("[ffffff]{0}[-]", "x" + count);
                break;
            case EnumAwardType.AWARD_TYPE_STRATEGY:
                Text = CDataMgr.GetText(42003) + "  " + string.Format("[ffffff]{0}[-]", "x" + count);
                break;
            case EnumAwardType.AWARD_TYPE_FUSE:
                Text = CDataMgr.GetText(42004) + "  " + string.Format("[ffffff]{0}[-]", "x" + count);
                break;
            case EnumAwardType.AWARD_TYPE_GEAR_STEP_UP:
                Text = CDataMgr.GetText(46609) + "  " + string.Format("[ffffff]{0}[-]", "x" + count);
                break;
            case EnumAwardType.AWARD_TYPE_GEAR_LEVEL_UP:
                Text = CDataMgr.GetText(46610) + "  " + string.Format("[ffffff]{0}[-]", "x" + count);
                break;
        }
        return Text;
    }

    void OnCloseLog()
    {
        this.gameObject.SetActive(false);
        // Hiding first and then clearing leaves no cells behind for the next showing; new ones
        // appear only when an award event arrives.
        this.ClearPrefab();
    }

    void ClearPrefab()
    {
        foreach (GameObject prefab in prefabs)
        {
            Destroy(prefab);
        }

        prefabs.Clear();
    }
}
