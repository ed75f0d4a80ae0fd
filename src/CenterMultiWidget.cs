using UnityEngine;

/// <summary>
/// Centres the shown widgets under it on this object, left to right, by moving its children:
/// RePos at once, CenterNow at the end of the frame.
/// </summary>
public class CenterMultiWidget : MonoBehaviour
{
    public bool CenterNow = false;

    void LateUpdate()
    {
        if (CenterNow)
        {
            CenterNow = false;
            RePos();
        }
    }

    public void RePos()
    {
        Bounds b = NGUIMath.CalculateRelativeWidgetBounds(transform);
        if (b.size == Vector3.zero)
        {
            return;
        }
        Vector3 move = new Vector3(-b.center.x, 0f, 0f);
        for (int i = 0; i < transform.childCount; ++i)
        {
            transform.GetChild(i).localPosition += move;
        }
    }
}
