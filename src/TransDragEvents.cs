/*
 * Forwards press and drag events to target, passing a drag on only when the touch has moved far
 * enough sideways and little enough vertically since the press. OnPress records the press point
 * and a plane through it, and OnDrag projects the current touch onto that plane.
 */
using UnityEngine;

public class TransDragEvents : MonoBehaviour
{
    public GameObject target;
    public int m_minOffsetX = 20;
    public int m_minOffsetY = 20;

    private Vector3 m_ScreenLstPos;
    private Plane m_Plane;
    private Camera m_camera;

    void Awake()
    {
        if (m_camera == null)
        {
            // Offsets are measured in this camera's screen space.
            m_camera = GameObject.Find("Camera").GetComponent<Camera>();
        }        
    }
    /// <summary>
    /// 处理滚动条拖动问题
    /// </summary>
    void OnPress(bool pressed)
    {
        if (pressed)
        {
            Vector3 touchPos = UICamera.lastHit.point;
            m_ScreenLstPos = m_camera.WorldToScreenPoint(touchPos);
            m_Plane = new Plane(transform.rotation * Vector3.back, touchPos);
        }

        if (target != null)
        {
            target.SendMessage("OnPress", pressed, SendMessageOptions.DontRequireReceiver);
        }
    }

    void OnDrag(Vector2 delta)
    {
        Ray ray = UICamera.lastCamera.ScreenPointToRay(UICamera.lastTouchPosition);
        float dist = 0;
        if (m_Plane.Raycast(ray, out dist))
        {
            Vector3 touchPos = ray.GetPoint(dist);
            Vector3 screenPos = m_camera.WorldToScreenPoint(touchPos);
            Vector3 screenOffset = screenPos - m_ScreenLstPos;
            // The offset is measured from the press, not from the last drag: with the defaults of
            // 20 and 20, (25, 10) passes, while (15, 5) or (30, 25) is dropped.
            if (Mathf.Abs(screenOffset.x) < m_minOffsetX || Mathf.Abs(screenOffset.y) > m_minOffsetY)
            {
                return;
            }
            if (target != null)
            {
                target.SendMessage("OnDrag", delta, SendMessageOptions.DontRequireReceiver);
            }
        }
    }   
   

}
