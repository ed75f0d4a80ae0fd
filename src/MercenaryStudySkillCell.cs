/*
 * Drag handler for one item cell in the learning window's carousel: dragging moves the shared
 * target transform, and a quick release asks the page controller to turn a page.
 */
using UnityEngine;

public class MercenaryStudySkillCell : MonoBehaviour
{
	public MercenaryPageController BagController;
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
			// The drag plane faces the UI camera and passes through the press point, so later
			// touches project onto the same surface.
			this.mPlane = new Plane(transform.rotation * Vector3.back, this.mLastPos);
		}
		else
		{
			float travel = this.target.transform.localPosition.x - this.lastLocalPostionX;
			float elapsed = Time.timeSinceLevelLoad - this.pressLastTime;
			// Speed is local x travel per second. Above 50, a rightward flick sends OnTurnPage 0
			// and a leftward one sends 1; for example, 30 units in 0.2 s gives 150 and page 0.
			float speed = travel / elapsed;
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
		if (base.enabled && base.gameObject.activeInHierarchy && this.target != null)
		{
			Ray ray = UICamera.lastCamera.ScreenPointToRay(UICamera.lastTouchPosition);
			float dist = 0f;
			if (this.mPlane.Raycast(ray, out dist))
			{
				Vector3 currentPos = ray.GetPoint(dist);
				Vector3 offset = currentPos - this.mLastPos;
				this.mLastPos = currentPos;
				if (offset.x != 0f || offset.y != 0f)
				{
					offset = this.target.InverseTransformDirection(offset);
					offset.Scale(Vector3.one);
					offset = this.target.TransformDirection(offset);
				}
				this.target.position += offset;
			}
		}
	}
}
