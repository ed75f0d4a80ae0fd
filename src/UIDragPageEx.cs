using UnityEngine;

/// <summary>
/// Dragging this page slides the pages of mPageContro left and right; on release they turn to the
/// next or the previous page when dragged a third of a page that way, else back to the current one.
/// </summary>
public class UIDragPageEx : MonoBehaviour
{
    public UIPageControllerEx mPageContro;

    private float mDragX = 0f;

    void OnPress(bool pressed)
    {
        if (!enabled || mPageContro == null)
        {
            return;
        }
        if (pressed)
        {
            mDragX = 0f;
            mPageContro.ShowAllPages();
            return;
        }
        int page = mPageContro.CurPage;
        if (mDragX < -mPageContro.PageSize / 3f)
        {
            ++page;
        }
        else if (mDragX > mPageContro.PageSize / 3f)
        {
            --page;
        }
        mPageContro.SimulatorOnClickTurnPage(page);
    }

    void OnDrag(Vector2 delta)
    {
        if (enabled && mPageContro != null)
        {
            mDragX += delta.x;
            mPageContro.transform.localPosition += new Vector3(delta.x, 0f, 0f);
        }
    }
}
