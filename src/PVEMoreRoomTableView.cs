/// <summary>
/// Extends the table view to track whether a press is in progress and to refresh or look up cells
/// by row index. Press records the press state, so CanRequestNewList returns false while a press is
/// held.
/// </summary>
public class PVEMoreRoomTableView : LKUITableView
{
    private bool mCanUpdate = false;
    public override void Press(bool isPress, UnityEngine.GameObject obj)
    {
        mCanUpdate = isPress;
        base.Press(isPress, obj);
    }
    public void UpdateTableViewAtCurrentIndex()
    {
        if (this.activedCells.Count > 0)
        {
            int index = activedCells[0].cellIndex;
            int rowNumber = dataSource.NumberOfRowsForTableView(this);
            // If the data source shrank, the index is clamped to the last row: first cell index 7
            // with 5 rows becomes 4, and 0 rows gives -1.
            if (index >= rowNumber)
            {
                index = rowNumber-1;
            }
            this.UpdateCellAtIndex(index);
        }
    }
    public LKUITableViewCell GetCellAtIndex(int index)
    {
        
        if (index >= 0 && index < dataSource.NumberOfRowsForTableView(this))
        {
            foreach (LKUITableViewCell cell in activedCells)
            {
                if (cell.cellIndex == index)
                {
                    return cell;
                }
            }
        }
        return null;
    }
    public bool CanRequestNewList()
    {
        return !mCanUpdate;
    }
}
