using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A list of rows that scrolls up and down. Its data source tells it how many rows there are and
/// makes (or takes back from GetUnactivedCell) the cell of each row; each cell stands cellPadding
/// below the one before by its own cellSize. Only the rows in the view have a cell, kept in
/// activedCells by row; a cell that leaves the view is put aside for the data source to reuse.
/// The view is tableSize, centred on this object, or else the clipped area of its panel; with
/// neither, every row has a cell. Dragging a cell (through its LKUITableViewEventReceiver) scrolls
/// the rows; on release they are pulled back so that no gap shows above the first row or below
/// the last.
/// </summary>
public class LKUITableView : MonoBehaviour
{
    public ILKUITableViewDataSourceInterface dataSource;
    public TableType tableType = TableType.Normal;
    public float cellPadding = 0f;
    public Vector2 tableSize = Vector2.zero;

    public List<LKUITableViewCell> activedCells = new List<LKUITableViewCell>();
    private List<LKUITableViewCell> mUnactivedCells = new List<LKUITableViewCell>();

    /// <summary>
    /// A put-aside cell made under this identifier, active again (its OnEnable resets it before the
    /// data source fills it), or null.
    /// </summary>
    public LKUITableViewCell GetUnactivedCell(string cellName)
    {
        for (int i = 0; i < mUnactivedCells.Count; ++i)
        {
            LKUITableViewCell cell = mUnactivedCells[i];
            if (cell != null && cell.cachedCellName == cellName)
            {
                mUnactivedCells.RemoveAt(i);
                GameObjectOperator.SetGameObjectActive(cell.gameObject);
                return cell;
            }
        }
        return null;
    }

    /// <summary>
    /// The rows come as the table starts: a screen may choose its page before it hands the table its data source.
    /// </summary>
    void Start()
    {
        ReloadData();
    }

    /// <summary>
    /// Lays the rows out anew from the first, at the top of the view.
    /// </summary>
    public void ReloadData()
    {
        float top;
        float bottom;
        GetViewArea(out top, out bottom);
        Reload(0, top);
    }

    /// <summary>
    /// The rows from index on changed: their cells are made again from the data source, index
    /// standing where its cell stood (at the top of the view when it had none).
    /// </summary>
    public virtual void UpdateCellAtIndex(int index)
    {
        float top;
        float bottom;
        GetViewArea(out top, out bottom);
        foreach (LKUITableViewCell cell in activedCells)
        {
            if (cell.cellIndex == index)
            {
                top = cell.localPostionInTableViewIgnoreOffset.y;
            }
        }
        Reload(Mathf.Max(index, 0), top);
    }

    /// <summary>
    /// A row was added at the end: it gets a cell if it can be seen.
    /// </summary>
    public void InsertCellAtLast()
    {
        if (activedCells.Count == 0)
        {
            ReloadData();
            return;
        }
        TailorVisibleArea();
    }

    public virtual void Press(bool isPress, GameObject obj)
    {
        if (!isPress)
        {
            RestrictTableView();
        }
    }

    public void Drag(Vector2 delta, GameObject obj)
    {
        MoveCells(delta.y);
        TailorVisibleArea();
    }

    private void Reload(int index, float top)
    {
        for (int i = activedCells.Count - 1; i >= 0; --i)
        {
            if (activedCells[i].cellIndex >= index)
            {
                PutAside(i);
            }
        }
        if (activedCells.Count == 0 && dataSource != null && index < dataSource.NumberOfRowsForTableView(this))
        {
            AddCell(index, top, false);
        }
        TailorVisibleArea();
        RestrictTableView();
    }

    /// <summary>
    /// Puts aside the cells that have left the view and gives a cell to each row that has come into
    /// it.
    /// </summary>
    public void TailorVisibleArea()
    {
        if (dataSource == null)
        {
            return;
        }
        float top;
        float bottom;
        bool bounded = GetViewArea(out top, out bottom);
        int rowCount = dataSource.NumberOfRowsForTableView(this);

        for (int i = activedCells.Count - 1; i >= 0; --i)
        {
            LKUITableViewCell cell = activedCells[i];
            if (cell.cellIndex >= rowCount || (bounded && (cell.bottomRightLocalPostionInTableView.y > top || cell.topLeftLocalPostionInTableView.y < bottom)))
            {
                PutAside(i);
            }
        }
        if (activedCells.Count == 0)
        {
            if (rowCount > 0)
            {
                AddCell(0, top, false);
            }
            else
            {
                return;
            }
        }

        while (activedCells[0].cellIndex > 0 && (!bounded || activedCells[0].topLeftLocalPostionInTableView.y < top))
        {
            LKUITableViewCell first = activedCells[0];
            if (!AddCell(first.cellIndex - 1, first.topLeftLocalPostionInTableView.y + cellPadding, true))
            {
                break;
            }
        }
        while (activedCells[activedCells.Count - 1].cellIndex < rowCount - 1 && (!bounded || activedCells[activedCells.Count - 1].bottomRightLocalPostionInTableView.y > bottom))
        {
            LKUITableViewCell last = activedCells[activedCells.Count - 1];
            if (!AddCell(last.cellIndex + 1, last.bottomRightLocalPostionInTableView.y - cellPadding, false))
            {
                break;
            }
        }
    }

    /// <summary>
    /// Moves the rows back so that the first row starts at the top of the view, or the last row
    /// ends at its bottom when the rows are longer than the view.
    /// </summary>
    public void RestrictTableView()
    {
        float top;
        float bottom;
        if (dataSource == null || activedCells.Count == 0 || !GetViewArea(out top, out bottom))
        {
            return;
        }
        LKUITableViewCell first = activedCells[0];
        LKUITableViewCell last = activedCells[activedCells.Count - 1];
        float firstTop = first.topLeftLocalPostionInTableView.y;
        float dy = 0f;
        if (last.cellIndex >= dataSource.NumberOfRowsForTableView(this) - 1 && last.bottomRightLocalPostionInTableView.y > bottom)
        {
            dy = bottom - last.bottomRightLocalPostionInTableView.y;
        }
        if (first.cellIndex == 0 && firstTop + dy < top)
        {
            dy = top - firstTop;
        }
        if (dy != 0f)
        {
            MoveCells(dy);
            TailorVisibleArea();
        }
    }

    private bool AddCell(int index, float top, bool above)
    {
        LKUITableViewCell cell = dataSource.TableViewCellAtIndexPath(this, index);
        if (cell == null)
        {
            return false;
        }
        mUnactivedCells.Remove(cell);
        cell.transform.parent = transform;
        GameObjectOperator.SetGameObjectActive(cell.gameObject);
        cell.gameObject.GetOrAddComponent<LKUITableViewEventReceiver>().tableView = this;
        cell.cellIndex = index;
        float y = above ? top + cell.cellSize.y : top;
        cell.localPostionInTableView = new Vector3(-cell.cellSize.x * 0.5f, y, 0f);
        if (above)
        {
            activedCells.Insert(0, cell);
        }
        else
        {
            activedCells.Add(cell);
        }
        return true;
    }

    private void PutAside(int i)
    {
        LKUITableViewCell cell = activedCells[i];
        activedCells.RemoveAt(i);
        GameObjectOperator.SetGameObjectUnActive(cell.gameObject);
        mUnactivedCells.Add(cell);
    }

    private void MoveCells(float dy)
    {
        foreach (LKUITableViewCell cell in activedCells)
        {
            cell.localPostionInTableView = cell.localPostionInTableViewIgnoreOffset + new Vector3(0f, dy, 0f);
        }
    }

    /// <summary>
    /// The top and bottom of the view in this object's space; false when the view is unbounded.
    /// </summary>
    private bool GetViewArea(out float top, out float bottom)
    {
        top = 0f;
        bottom = 0f;
        if (tableSize.y > 0f)
        {
            top = tableSize.y * 0.5f;
            bottom = -top;
            return true;
        }
        UIPanel panel = UIPanel.Find(transform);
        if (panel == null || panel.clipping == UIDrawCall.Clipping.None)
        {
            return false;
        }
        Vector4 clip = panel.clipRange;
        top = transform.InverseTransformPoint(panel.cachedTransform.TransformPoint(new Vector3(clip.x, clip.y + clip.w * 0.5f, 0f))).y;
        bottom = transform.InverseTransformPoint(panel.cachedTransform.TransformPoint(new Vector3(clip.x, clip.y - clip.w * 0.5f, 0f))).y;
        return true;
    }
}
