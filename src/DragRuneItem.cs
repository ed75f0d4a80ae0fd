using UnityEngine;

/// <summary>
/// Drags the target along a plane facing the UI camera and, on release, turns a page on the bag
/// controller when the horizontal swipe speed exceeds 50 local units per second.
/// </summary>
public class DragRuneItem : MonoBehaviour
{
    public RuneHeriBagController BagController;

    public Transform target;

    private Plane mPlane;

    private float lastLocalPostionX;

    private float pressLastTime;

    private Vector3 mLastPos;

    private void OnPress(bool pressed)
    {
        if (pressed)
        {
            this.mLastPos = UICamera.lastHit.point;
            this.pressLastTime = Time.timeSinceLevelLoad;
            this.lastLocalPostionX = this.target.transform.localPosition.x;
            Transform transform = UICamera.lastCamera.transform;
            // Plane through the hit point facing the camera, so later drag rays land at the same
            // depth as the press.
            this.mPlane = new Plane(transform.rotation * Vector3.back, this.mLastPos);
        }
        else
        {
            float num = this.target.transform.localPosition.x - this.lastLocalPostionX;
            float num2 = Time.timeSinceLevelLoad - this.pressLastTime;
            // Speed in local units per second; e.g. 30 units over 0.2 s gives 150, which turns a
            // page. A release in the same frame as the press divides by zero.
            float num3 = num / num2;
            if (Mathf.Abs(num3) > 50f)
            {
                // Rightward swipe sends page argument 0, leftward sends 1.
                if (num3 > 0f)
                {
                    this.BagController.SendMessage("OnTurnPage", 0, SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    this.BagController.SendMessage("OnTurnPage", 1, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }

    private void OnDrag(Vector2 delta)
    {
        if (!base.enabled || !base.gameObject.active || !this.target)
        {
            return;
        }
        Ray ray = UICamera.lastCamera.ScreenPointToRay(UICamera.lastTouchPosition);
        float num = 0f;
        if (this.mPlane.Raycast(ray, out num))
        {
            Vector3 point = ray.GetPoint(num);
            Vector3 b = point - this.mLastPos;
            this.mLastPos = point;
            // Only the x and y of the step decide whether to rescale it; a pure z step is applied
            // unchanged.
            if (b.x != 0f || b.y != 0f)
            {
                b = this.target.InverseTransformDirection(b);
                b.Scale(Vector3.one);
                b = this.target.TransformDirection(b);
            }
            this.target.position += b;
        }
    }
}
