using UnityEngine;

/// <summary>
/// A row of a TableViewController: the table hands it the item of its row through SetCellData,
/// again each time the row is reused for another item.
/// </summary>
public class BaseTableViewCell : MonoBehaviour
{
    public virtual void SetCellData(object cellData)
    {
    }
}
