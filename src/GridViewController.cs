using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lays a cell made from m_CellPrefab for each item of its data sources out in a grid, m_MaxPerLine
/// to a row (0: all in one row), and hands each BasePageViewCell its item. Dragging a cell drags
/// the grid along its rows (one row) or down its columns; MoveToGrid brings a cell to the start.
/// </summary>
public class GridViewController : MonoBehaviour
{
    public GameObject m_CellPrefab;
    public int m_MaxPerLine = 0;
    public float m_CellWidth = 200f;
    public float m_CellHeight = 200f;

    private List<BasePageViewCell> mCells = new List<BasePageViewCell>();
    private Vector3 mStartPos;

    void Awake()
    {
        mStartPos = transform.localPosition;
    }

    public void SetDataSource<T>(List<T> dataSources)
    {
        foreach (BasePageViewCell cell in mCells)
        {
            GameObject.DestroyImmediate(cell.gameObject);
        }
        mCells.Clear();
        if (dataSources == null || m_CellPrefab == null)
        {
            return;
        }

        for (int i = 0; i < dataSources.Count; ++i)
        {
            GameObject go = NGUITools.AddChildNotLoseScale(gameObject, m_CellPrefab, "Cell" + i);
            GameObjectOperator.SetGameObjectActive(go);
            go.transform.localPosition = GetGridPos(i);
            UIDragObject drag = go.GetOrAddComponent<UIDragObject>();
            drag.target = transform;
            drag.scale = m_MaxPerLine > 0 ? new Vector3(0f, 1f, 0f) : new Vector3(1f, 0f, 0f);
            drag.restrictWithinPanel = true;

            BasePageViewCell cell = go.GetComponent<BasePageViewCell>();
            cell.SetCellData(dataSources[i]);
            mCells.Add(cell);
        }
    }

    /// <summary>
    /// Hands the cells their items again; a list of another length lays the grid out anew.
    /// </summary>
    public void RefreshDataSources<T>(List<T> dataSources)
    {
        if (dataSources == null || dataSources.Count != mCells.Count)
        {
            SetDataSource<T>(dataSources);
            return;
        }
        for (int i = 0; i < dataSources.Count; ++i)
        {
            mCells[i].SetCellData(dataSources[i]);
        }
    }

    private Vector3 GetGridPos(int index)
    {
        if (m_MaxPerLine <= 0)
        {
            return new Vector3(index * m_CellWidth, 0f, 0f);
        }
        return new Vector3((index % m_MaxPerLine) * m_CellWidth, -(index / m_MaxPerLine) * m_CellHeight, 0f);
    }

    void MoveToGrid(int index)
    {
        transform.localPosition = mStartPos - GetGridPos(index);
    }
}
