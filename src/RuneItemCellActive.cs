/*
 * Stores the ID of the item held by this object's RuneItemCell into
 * Client.RuneMgr.HeritageRightItemID when clicked.
 */
using UnityEngine;

public class RuneItemCellActive : MonoBehaviour
{
    void OnClick()
    {
        RuneItemCell itemCell = this.gameObject.GetComponent<RuneItemCell>();
        // If the cell or its item is missing, the ID stored earlier stays unchanged.
        if (itemCell != null)
        {
            CItem item = itemCell.GetItem();
            if (item != null)
            {
                Client.RuneMgr.HeritageRightItemID = item.m_lItemID;
            }
        }
    }
}
