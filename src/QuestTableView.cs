/*
 * Repositions cells in an Advance table after one cell changes height, by restacking the cells
 * that follow it.
 */
using UnityEngine;


public class QuestTableView : LKUITableView
{
    /// <summary>
    /// Update the cell at index in advance table (other types of table won't be supported)
    /// </summary>
    /// <param name="index">Index of the cell to update</param>
    public override void UpdateCellAtIndex(int index)
    {
        if (tableType != TableType.Advance)
        {
            Debug.Log("Method only used for Advance table");
            return;
        }

        int cellCount = activedCells.Count;
        int indexInList = -1;

        // Walks the active cells in list order. After the target is found, each later cell with a
        // higher index goes below the previous list entry. For example, a previous cell at -200
        // with height 100 and padding 10 puts it at -310.
        for (int i = 0; i < cellCount; ++i)
        {
            LKUITableViewCell cell = activedCells[i];

            if (cell.cellIndex == index)
            {
                indexInList = i;
            }

            if (indexInList >= 0 && cell.cellIndex > index)
            {
                try
                {
                    LKUITableViewCell preCell = activedCells[i - 1];
                    cell.localPostionInTableView = preCell.localPostionInTableViewIgnoreOffset + new Vector3(0, -1.0f * (preCell.cellSize.y + cellPadding), 0);
                }
                catch(System.Exception ex)
                {
                    Debug.Log("Error" + ex.Message);
                }
            }
        }

        // After restacking, the visible area is recomputed and the scroll position restricted.
        TailorVisibleArea();
        RestrictTableView();
    }
}
