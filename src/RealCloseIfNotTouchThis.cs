/*
 * Closes a target UI element when a touch lands outside it. Each frame with a touch inside the UI
 * camera's viewport, a box collider is fitted to the target's widget bounds and the touch ray is
 * tested against it. A miss destroys or deactivates m_DeactiveTarget, which defaults to Target,
 * which in turn defaults to this object.
 */
using UnityEngine;

public class RealCloseIfNotTouchThis : MonoBehaviour
{
    public GameObject Target = null;
    public GameObject m_DeactiveTarget = null;
    BoxCollider mBoxCollider = null;
    Camera uiCamera;
    public bool DestoryWhenClose = true;
    void OnEnable()
    {
        if (Target == null)
        {
            Target = gameObject;
        }
        if (m_DeactiveTarget == null)
        {
            m_DeactiveTarget = Target;
        }
        uiCamera = NGUITools.FindCameraForLayer(Target.layer);
        mBoxCollider = GameObjectOperator.GetOrAddComponent<BoxCollider>(Target);
        mBoxCollider.isTrigger = false;
        // The collider is pushed 500 units along z when enabled. Update resets its center to the
        // widget bounds before any test.
        mBoxCollider.center += 500f * Vector3.forward;
    }

    void Update()
    {
        if (Target == null)
        {
            return;
        }
        Vector3 touchPos;
        // Only the first touch is checked, and frames without touches do nothing.
        if (Input.touchCount > 0)
        {
            touchPos = Input.GetTouch(0).position;
        }
        else return;

        if (uiCamera == null)
        {
            return;
        }
        Vector3 pos = uiCamera.ScreenToViewportPoint(touchPos);
        // Touches outside the UI camera's viewport are ignored rather than counted as misses.
        if (pos.x < 0 || pos.x > 1 || pos.y < 0 || pos.y > 1)
        {
            return;
        }
        Ray ray = uiCamera.ScreenPointToRay(touchPos);
        Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(Target.transform);
        mBoxCollider.center = bounds.center;
        // Depth is zero, so the box is a flat rectangle on the widget plane.
        mBoxCollider.size = new Vector3(bounds.size.x, bounds.size.y, 0);
        mBoxCollider.isTrigger = false;
        if (!mBoxCollider.bounds.IntersectRay(ray))
        {
            if (DestoryWhenClose)
            {
                Destroy(m_DeactiveTarget);
            }
            else
            {
                GameObjectOperator.SetGameObjectUnActive(m_DeactiveTarget);
            }
        }
    }
}
