using UnityEngine;

/// <summary>
/// Dragging this object slides target (a page controller) left and right. A press sends
/// open_all_page to target; on release target is told x_postion_notify_name with its x and
/// page_moved_name with the page nearest to where it stands: pages are pageSize apart, page 0 where
/// target stood at SetEdge (or at the first press), up to pageCount - 1.
/// </summary>
public class UIDragXPage : MonoBehaviour
{
    public Transform target;
    public int pageSize;
    public int pageCount = 1;
    public string page_moved_name = "OnTurnPage";
    public string x_postion_notify_name = "OnDragLastMoveX";
    public string open_all_page = "dragPage";

    private bool mHasEdge = false;
    private float mStartX;

    public void SetPageInformation(Transform target, int pageSize, int pageCount)
    {
        this.target = target;
        this.pageSize = pageSize;
        this.pageCount = pageCount;
        SetEdge();
    }

    /// <summary>
    /// Takes where target stands now as the place of the first page.
    /// </summary>
    public void SetEdge()
    {
        if (target != null)
        {
            mStartX = target.localPosition.x;
            mHasEdge = true;
        }
    }

    void OnPress(bool pressed)
    {
        if (!enabled || target == null)
        {
            return;
        }
        if (pressed)
        {
            if (!mHasEdge)
            {
                SetEdge();
            }
            target.gameObject.SendMessage(open_all_page, SendMessageOptions.DontRequireReceiver);
            return;
        }

        float x = target.localPosition.x;
        target.gameObject.SendMessage(x_postion_notify_name, x, SendMessageOptions.DontRequireReceiver);
        int page = pageSize > 0 ? Mathf.RoundToInt((mStartX - x) / pageSize) : 0;
        target.gameObject.SendMessage(page_moved_name, Mathf.Clamp(page, 0, Mathf.Max(pageCount - 1, 0)), SendMessageOptions.DontRequireReceiver);
    }

    void OnDrag(Vector2 delta)
    {
        if (enabled && target != null)
        {
            target.localPosition += new Vector3(delta.x, 0f, 0f);
        }
    }
}
