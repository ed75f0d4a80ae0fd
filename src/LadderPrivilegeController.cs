/*
 * Shows a ladder entry's title and lays out its privileges in a two-column grid. The grid's cells
 * are created on demand and reused across refreshes.
 */
using System.Collections.Generic;
using UnityEngine;

public class LadderPrivilegeController : MonoBehaviour
{
    private const int CellCountPerRow = 2;

    public UILabel title;
    public GameObject hook;
    public GameObject privilegeCell;
    public float horizonOffset = 0;
    public float verticalOffset = 0;
    public Vector3 basePos = Vector3.zero;
    public ClipOccur m_PanelClipOccur;
	List<PrivilegeCell> mCache = new List<PrivilegeCell>();
    LadderLineData mData;

    void Start()
    {
        // The clip target is the UIPanel three levels up. Without one, the clip component is left
        // as it was.
        UIPanel panel = transform.parent.parent.parent.GetComponent<UIPanel>();
        if (panel != null)
        {
            m_PanelClipOccur.parent = panel;
            m_PanelClipOccur.enabled = true;
        }
    }

    public void RefreshUI(LadderLineData data)
    {
        mData = data;
        title.text = string.Format(CDataMgr.GetText(45212), mData.LadderName);

        List<PrivilegeLineData> arr = mData.Privileges;
        // Surplus cached cells are hidden and missing ones are created, so cells are never
        // destroyed.
        if (mCache.Count >= arr.Count)
        {
            for (int i = arr.Count; i < mCache.Count; i++)
            {
                mCache[i].gameObject.SetActive(false);
            }
        }
        else
        {
            for (int i = mCache.Count; i < arr.Count; i++)
            {
                GameObject go = NGUITools.AddChild(hook, privilegeCell);
                PrivilegeCell cell = go.GetComponent<PrivilegeCell>();
                
                // Position is fixed at creation, with column i % 2 and row i / 2. For i = 3: x =
                // basePos.x + CellWidth + horizonOffset, and y = basePos.y - (CellHeight +
                // verticalOffset).
                go.transform.localPosition = new Vector3(basePos.x + (i % CellCountPerRow * cell.CellWidth + horizonOffset), basePos.y - (i / CellCountPerRow * cell.CellHeight + verticalOffset), -5.0f);

				mCache.Add(cell);
            }
        }

        // Only the first arr.Count cells are shown, and each is re-initialised with this entry's
        // data.
        for (int i = 0; i < arr.Count; i++)
        {
            mCache[i].gameObject.SetActive(true);

            int type = arr[i].Type;
            mCache[i].Init(type, arr[i], Client.LadderManager.IsArrichSpecificLadder(mData.Ladder), data);
        }
    }
}
