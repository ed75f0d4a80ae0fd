/*
 * Shows the cell only when it gets non-null data, and stores that data.
 */
using UnityEngine;

public class PageViewCell : BasePageViewCell
{
    public override void SetCellData<T>(T data)
    {
        gameObject.SetActive(data != null);
        m_Data = data;
    }
}
