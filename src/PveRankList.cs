/*
 * Stacks PVE rank rows vertically by their heights, and can put the list back at the local
 * position it had at Start.
 */
using UnityEngine;

public class PveRankList : MonoBehaviour
{
    Vector3 StartTrans = Vector3.zero;
    // Use this for initialization
    void Start()
    {
        StartTrans = transform.localPosition;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ReFreshMyPosition()
    {
        transform.localPosition = StartTrans;
    }
    public void SetItemCellPosition()
    {
        Transform trans = this.transform;
        // The first row sits at y = 130, and each next row is lower by the height of the row
        // before it. With the default 58 the rows land at 130, 72 and 14. Every child must carry
        // PveRankItemInfo.
        float itemHeight = 130;

        for (int i = 0; i < trans.childCount; ++i)
        {
            Transform childTransform = trans.GetChild(i);
            Vector3 childCellPosition = childTransform.localPosition;
            childCellPosition.x = 0;
            childCellPosition.y = itemHeight;
            childCellPosition.z = 0;
            childTransform.localPosition = childCellPosition;

            PveRankItemInfo itemInfo = childTransform.GetComponent<PveRankItemInfo>();
            itemHeight -= itemInfo.CurrentItemHeight;
        }
    }
}
