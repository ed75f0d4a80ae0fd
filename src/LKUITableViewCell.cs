using UnityEngine;
/// <summary>
/// cell的左上角为节点位置 所以cell内部嘅Bounds值需要经过修正
/// 
/// 
/// tableview在锚点是middle center的前提下
/// col0 row1
/// col1 row2
/// col0.x <= col1.x
/// col0.y >= col1.y
/// 
/// </summary>
public class LKUITableViewCell : MonoBehaviour
{
    private Transform mTransform;

    public string cachedCellName = string.Empty;
    public Vector2 cellSize = Vector2.zero;
    public Vector2 offsetForTopLeft = Vector2.zero;
    
    /// <summary>
    /// -1 marks a cell that has no index assigned yet.
    /// </summary>
    public int cellIndex = -1;

    // Use this for initialization
    void OnEnable()
    {
        // mTransform is only set here, so the position members must not run before the cell is
        // first enabled.
        mTransform = transform;
    }

    public Vector3 localPostionInTableView
    {
        set
        {
            // The stored local position is the top-left corner plus offsetForTopLeft, so the
            // getters below subtract it back out.
            mTransform.localPosition = value + (Vector3)offsetForTopLeft;
        }
    }
    /// <summary>
    /// 座標不包含偏差值
    /// </summary>
    public Vector3 localPostionInTableViewIgnoreOffset
    {
        get
        {
            return mTransform.localPosition - (Vector3)offsetForTopLeft;
        }
    }

    /// <summary>
    /// 最左上角的座標点 可用于鼠标点击是否在item上
    /// </summary>
    public Vector3 topLeftLocalPostionInTableView
    {
        get
        {
            return localPostionInTableViewIgnoreOffset;
        }
    }
    /// <summary>
    /// 最右下角的座標点 可用于鼠标点击是否在item上
    /// </summary>
    public Vector3 bottomRightLocalPostionInTableView
    {
        get
        {
            // Local y grows upward, so the bottom edge is cellSize.y below the top; a 100x40 cell
            // at (0,0) ends at (100,-40).
            return topLeftLocalPostionInTableView + new Vector3(cellSize.x, cellSize.y * -1, 0f);
        }
    }
}
