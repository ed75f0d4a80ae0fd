using UnityEngine;

/// <summary>
/// A page of a PageViewController or a cell of a GridViewController: it is handed the item it
/// shows through SetCellData, again each time it is reused for another item.
/// </summary>
public class BasePageViewCell : MonoBehaviour
{
    public object m_Data;

    public virtual void SetCellData(object cellData)
    {
        m_Data = cellData;
    }

    public virtual void SetCellData<T>(T data)
    {
        m_Data = data;
        SetCellData((object)data);
    }
}
