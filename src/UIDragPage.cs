using UnityEngine;

/// <summary>
/// Dragging this page slides m_Target left and right. A press sends OnPressCell to m_Target; the
/// release sends OnUnPressCell with the speed of the last drag, in units a second, above zero when
/// dragged towards the next page (to the left).
/// </summary>
public class UIDragPage : MonoBehaviour
{
    public Transform m_Target;

    private float mSpeed = 0f;

    void OnPress(bool pressed)
    {
        if (!enabled || m_Target == null)
        {
            return;
        }
        if (pressed)
        {
            mSpeed = 0f;
            m_Target.SendMessage("OnPressCell", SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            m_Target.SendMessage("OnUnPressCell", mSpeed, SendMessageOptions.DontRequireReceiver);
        }
    }

    void OnDrag(Vector2 delta)
    {
        if (!enabled || m_Target == null)
        {
            return;
        }
        m_Target.localPosition += new Vector3(delta.x, 0f, 0f);
        if (Time.deltaTime > 0f)
        {
            mSpeed = -delta.x / Time.deltaTime;
        }
    }
}
