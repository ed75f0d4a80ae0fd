/*
 * Table view that sends ReqestNextPageData to eventReceiver when a press is released while the
 * last data row is among the active cells, so another page can be requested. It also lets outside
 * code redraw from the first visible cell.
 */
using UnityEngine;

public class GangTableView:LKUITableView
{
    public GameObject eventReceiver;//消息接受者
    public string eventMethod = "ReqestNextPageData";//方法名

    //可重载该方法，以便让他在松开手指后立即通知外界，不必等到动画结束，从而在动画过程中可立即请求新的数据
    public override void Press(bool isPress, GameObject obj)
    {
        base.Press(isPress, obj);
        if (!isPress)
        {
            if (activedCells.Count > 0)
            {
                // Only the last active cell is checked against the final row index.
                LKUITableViewCell lkcell = activedCells[activedCells.Count - 1];
                if (lkcell.cellIndex == dataSource.NumberOfRowsForTableView(this) - 1)
                {
                    if (eventReceiver != null)
                    {
                        eventReceiver.SendMessage("ReqestNextPageData", null, SendMessageOptions.DontRequireReceiver);
                    }
                }
            }
        }
    }

    //供外界调用，避免调用内部成员函数
    public void UpdateTableViewAtCurrentIndex()
    {
        if (activedCells.Count > 0)
        {
            int cellIndex = activedCells[0].cellIndex;
            int maxCount = dataSource.NumberOfRowsForTableView(this);
            //如果是从有数据渲染到无数据，则跳出一个
            if (cellIndex >= maxCount)
            {
                // When the data shrinks below the first visible index, the index is clamped to the
                // last row. With zero rows it becomes -1.
                cellIndex = maxCount - 1;
            }
            this.UpdateCellAtIndex(cellIndex);
        }
    }
}
