/*
 * Shows one row of a PVE ranking list: the rank, a name, and one or two values, with a highlight
 * that only one sibling row has at a time. InitItemCellInfo picks a three-column or four-column
 * layout depending on whether a second value is given. The layout moves only the x positions of
 * the labels. The list reads CurrentItemHeight to stack the rows.
 */
using UnityEngine;

public class PveRankItemInfo : MonoBehaviour
{
    public UnityEngine.GameObject ChooseNode = null;
    public UILabel EmictionLable = null;
    public UILabel NameLable = null;
    public UILabel ValueLabe1 = null;
    public UILabel ValueLabe2 = null;

    private int mCurrentCell;
    public int CurrentCell { get { return mCurrentCell; } }
    public int ItemCellIdx = 0;
    /// <summary>
    /// Vertical space this row takes; PveRankList subtracts it when placing the next row.
    /// </summary>
    public float CurrentItemHeight = 58.0f;
    /// <summary>
    /// Each component holds an x coordinate rather than a point: x is for the rank label, y for the
    /// name and z for the first value.
    /// </summary>
    Vector3 commonPosition = new Vector3(-254, -59, 194);
    /// <summary>
    /// Same scheme for the four-column layout, with w holding the x of the second value.
    /// </summary>
    Vector4 ladderPosition = new Vector4(-254, -84, 93, 252);

    public void InitItemCellInfo(int cellIdx, int rankIdx, long roleId, string rankName, object rankValue1, object rankValue2 = null)
    {
        if (rankValue2 != null) 
        {
            AjustLabelsPosition(4);
            ValueLabe2.gameObject.SetActive(true);
            ValueLabe2.text = rankValue2.ToString();
        }
        else
        {
            AjustLabelsPosition(3);
            ValueLabe2.gameObject.SetActive(false);
        }
        // The row must carry a ChatShowPlayerName component; it receives the role id of the ranked
        // player.
        gameObject.GetComponent<ChatShowPlayerName>().PlayerId = roleId;
        ItemCellIdx = cellIdx;
        EmictionLable.text = rankIdx.ToString();
        NameLable.text = rankName;
        ValueLabe1.text = rankValue1.ToString();
    }

    public void ChooseRoleCell(bool bRole)
    {
        ChooseNode.SetActive(bRole);
    }

    void OnClick()
    {
        PveRankItemInfo[] items = transform.parent.GetComponentsInChildren<PveRankItemInfo>();
        for (int i = 0; i < items.Length; ++i)
        {
            // Only the clicked row keeps its highlight; every other sibling row turns its
            // highlight off.
            items[i].ChooseNode.SetActive(this == items[i]);
        }
    }

    void AjustLabelsPosition(int labelCount)
    {
        Vector3 emiction = this.EmictionLable.transform.localPosition;
        Vector3 name = this.NameLable.transform.localPosition;
        Vector3 value = this.ValueLabe1.transform.localPosition;

        if (labelCount == 4)
        {
            Vector3 value2 = this.ValueLabe2.transform.localPosition;
            EmictionLable.transform.localPosition = new Vector3(ladderPosition.x, emiction.y, emiction.z);
            NameLable.transform.localPosition = new Vector3(ladderPosition.y, name.y, name.z);
            ValueLabe1.transform.localPosition = new Vector3(ladderPosition.z, value.y, value.z);
            ValueLabe2.transform.localPosition = new Vector3(ladderPosition.w, value2.y, value2.z);
        }
        else 
        {
            // In the three-column case ValueLabe2 is hidden, so it is left where it is.
            EmictionLable.transform.localPosition = new Vector3(commonPosition.x, emiction.y, emiction.z);
            NameLable.transform.localPosition = new Vector3(commonPosition.y, name.y, name.z);
            ValueLabe1.transform.localPosition = new Vector3(commonPosition.z, value.y, value.z);
        }
    }

}
