/*
 * Drags a target with the pointer and, on release, turns a page if the horizontal swipe was fast
 * enough. A press records the start point, the time and the target's x, and builds a drag plane.
 * Each drag moves the target along that plane. The release turns the x change over the elapsed
 * time into a speed and sends OnTurnPage to BagController.
 */
using UnityEngine;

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
            Transform camTrans = UICamera.lastCamera.transform;
            // The plane faces the camera and passes through the hit point, so later touch rays
            // land at the depth where the press began.
            this.mPlane = new Plane(camTrans.rotation * Vector3.back, this.mLastPos);
        }
        else
        {
            float moveX = this.target.transform.localPosition.x - this.lastLocalPostionX;
            float pressSeconds = Time.timeSinceLevelLoad - this.pressLastTime;
            float speed = moveX / pressSeconds;
            // Speed is in local units per second. For example, 30 units right in 0.5 s gives 60,
            // above 50, so page 0 is sent; -20 in 0.5 s gives -40, so nothing is sent.
            if (Mathf.Abs(speed) > 50f)
            {
                if (speed > 0f)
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
        float distance = 0f;
        if (this.mPlane.Raycast(ray, out distance))
        {
            Vector3 point = ray.GetPoint(distance);
            // The step is measured from the previous drag point, not the press point, because the
            // target moves by increments.
            Vector3 step = point - this.mLastPos;
            this.mLastPos = point;
            if (step.x != 0f || step.y != 0f)
            {
                step = this.target.InverseTransformDirection(step);
                step.Scale(Vector3.one);
                step = this.target.TransformDirection(step);
            }
            this.target.position += step;
        }
    }
}
