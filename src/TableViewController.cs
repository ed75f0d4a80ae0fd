using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A list that scrolls up and down inside ClipPanel: item i of its data sources shows in a row made
/// from CellPrefab, mCellHeight + m_CellScpace below the row before it (the height is measured off
/// the prefab when none is set), and its BaseTableViewCell gets the item through SetCellData. Only
/// the rows that can be seen have a cell; dragging a cell drags the list, and a cell that scrolls
/// out of sight is reused for the row that comes into sight. With no clipping every row has a cell.
/// </summary>
public class TableViewController : MonoBehaviour
{
    public GameObject CellPrefab;
    public UIPanel ClipPanel;
    public float mCellHeight = 0f;
    public float m_CellScpace = 0f;
    /// <summary>
    /// How far a flick carries the list on; the drag here stops with the finger, so it is kept as a
    /// setting only.
    /// </summary>
    public float mMomentumAmount = 35f;

    private List<object> mDataSources = new List<object>();
    private Dictionary<int, BaseTableViewCell> mShownCells = new Dictionary<int, BaseTableViewCell>();
    private List<BaseTableViewCell> mFreeCells = new List<BaseTableViewCell>();
    private Vector3 mStartPos;
    private bool mHasStartPos = false;
    private int mFirstRow = -1;
    private int mLastRow = -1;

    public int CellCount
    {
        get { return mDataSources.Count; }
    }

    /// <summary>
    /// Empties the list; the first call also keeps the list's position as its start.
    /// </summary>
    public void Init()
    {
        if (!mHasStartPos)
        {
            mStartPos = transform.localPosition;
            mHasStartPos = true;
        }
        foreach (BaseTableViewCell cell in mShownCells.Values)
        {
            Destroy(cell.gameObject);
        }
        foreach (BaseTableViewCell cell in mFreeCells)
        {
            Destroy(cell.gameObject);
        }
        mShownCells.Clear();
        mFreeCells.Clear();
        mDataSources.Clear();
        mFirstRow = mLastRow = -1;
    }

    /// <summary>
    /// Shows these items, each row handed its item again; with resetPosition the list scrolls back
    /// to its start.
    /// </summary>
    public void SetDataSources<T>(List<T> dataSources, bool resetPosition = false)
    {
        mDataSources.Clear();
        if (dataSources != null)
        {
            foreach (T data in dataSources)
            {
                mDataSources.Add(data);
            }
        }
        if (resetPosition && mHasStartPos)
        {
            transform.localPosition = mStartPos;
        }
        RefreshCells(true);
    }

    void LateUpdate()
    {
        RefreshCells(false);
    }

    private float Step
    {
        get
        {
            if (mCellHeight <= 0f && CellPrefab != null)
            {
                mCellHeight = NGUIMath.CalculateRelativeWidgetBounds(CellPrefab.transform).size.y * CellPrefab.transform.localScale.y;
            }
            return mCellHeight + m_CellScpace;
        }
    }

    /// <summary>
    /// Gives each row in sight a cell; with all, the rows that kept their cells get their items again.
    /// </summary>
    private void RefreshCells(bool all)
    {
        int first = 0;
        int last = mDataSources.Count - 1;
        if (ClipPanel == null)
        {
            ClipPanel = UIPanel.Find(transform);
        }
        float step = Step;
        if (ClipPanel != null && ClipPanel.clipping != UIDrawCall.Clipping.None && step > 0f)
        {
            // The list's top and the clipped area, in the panel's space; row i spans top - i * step
            // down to top - (i + 1) * step.
            Vector4 clip = ClipPanel.clipRange;
            float top = ClipPanel.cachedTransform.InverseTransformPoint(transform.position).y;
            first = Mathf.Max(first, Mathf.FloorToInt((top - (clip.y + clip.w * 0.5f)) / step));
            last = Mathf.Min(last, Mathf.FloorToInt((top - (clip.y - clip.w * 0.5f)) / step));
        }
        if (!all && first == mFirstRow && last == mLastRow)
        {
            return;
        }
        mFirstRow = first;
        mLastRow = last;

        List<int> rows = new List<int>(mShownCells.Keys);
        foreach (int row in rows)
        {
            if (row < first || row > last)
            {
                BaseTableViewCell cell = mShownCells[row];
                mShownCells.Remove(row);
                GameObjectOperator.SetGameObjectUnActive(cell.gameObject);
                mFreeCells.Add(cell);
            }
        }

        for (int row = first; row <= last; ++row)
        {
            BaseTableViewCell cell;
            if (mShownCells.TryGetValue(row, out cell))
            {
                if (all)
                {
                    cell.SetCellData(mDataSources[row]);
                }
                continue;
            }
            cell = GetFreeCell();
            if (cell == null)
            {
                return;
            }
            mShownCells[row] = cell;
            cell.transform.localPosition = new Vector3(0f, -row * step, 0f);
            GameObjectOperator.SetGameObjectActive(cell.gameObject);
            cell.SetCellData(mDataSources[row]);
        }
    }

    private BaseTableViewCell GetFreeCell()
    {
        if (mFreeCells.Count > 0)
        {
            BaseTableViewCell free = mFreeCells[mFreeCells.Count - 1];
            mFreeCells.RemoveAt(mFreeCells.Count - 1);
            return free;
        }
        if (CellPrefab == null)
        {
            return null;
        }
        GameObject go = NGUITools.AddChildNotLoseScale(gameObject, CellPrefab);
        GameObjectOperator.SetGameObjectActive(go);
        UIDragObject drag = go.GetOrAddComponent<UIDragObject>();
        drag.DragObjectConnectToTarget(gameObject);
        drag.restrictWithinPanel = true;
        return go.GetComponent<BaseTableViewCell>();
    }
}
