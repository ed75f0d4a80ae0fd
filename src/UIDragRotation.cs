/*
 * Rotates a target about its z axis as the pointer drags, then on release tweens it to a star
 * angle. OnPress stores the hit point and a camera-facing plane, which OnDrag raycasts against to
 * turn pointer movement around the parent's origin into z rotation and smoothed momentum.
 * LateUpdate keeps any TweenRotation disabled while pressed.
 */
using UnityEngine;

public class UIDragRotation : IgnoreTimeScale
{
	public Transform target;
	private Plane mPlane;
	private Vector3 mLastPos;
	private bool mPressed;
	private float mMomentum;

	public float momentumAmount = 35f;

    void OnPress (bool pressed)
	{
		if (this.enabled && this.gameObject.activeSelf && this.target != null)
		{
			mPressed = pressed;

			if (pressed)
			{
				mMomentum = 0f;
				TweenRotation tw = target.GetComponent<TweenRotation>();
				if (tw != null) { 
					tw.enabled = false;
				}
				mLastPos = UICamera.lastHit.point;
				mPlane = new Plane(UICamera.lastCamera.transform.rotation * Vector3.back, mLastPos);
			}
			else
			{
				// Momentum projects the release forward: momentum 2 adds 24 degrees before the
				// nearest star is chosen.
				float releaseAngle = target.localEulerAngles.z + mMomentum * 12f;
				int starIndex = StarMainUIController.GetIndexByRotationZ(releaseAngle);
				float snapAngle = StarMainUIController.GetStarRightRotation(starIndex);
				// Faster flicks tween longer: momentum 6 gives 0.2 + 0.2 = 0.4 seconds.
				TweenRotation snap = TweenRotation.Begin(target.gameObject, Mathf.Abs(mMomentum) / 30f + 0.2f, Quaternion.AngleAxis(snapAngle, Vector3.forward));
				snap.method = UITweener.Method.EaseIn;
			}
		}
	}

	void OnDrag (Vector2 delta)
	{
		if (this.enabled && this.gameObject.activeSelf && this.target != null)
		{
			Ray ray = UICamera.lastCamera.ScreenPointToRay(UICamera.lastTouchPosition);
			float dist = 0f;
			if (mPlane.Raycast(ray, out dist))
			{
				Vector3 currentPos = ray.GetPoint(dist);
				Vector3 prevPos = target.parent.InverseTransformPoint(mLastPos);
				mLastPos = currentPos;
				Vector3 targetShiftPos = target.parent.InverseTransformPoint(currentPos);
				
                float angle1 =  Vector3.Angle(Vector3.up, targetShiftPos);
                float angle2 =  Vector3.Angle(Vector3.up, prevPos);
                float angle = angle1 - angle2;
                // Vector3.Angle is unsigned (0 to 180), so the sign is flipped on the right of the
                // up axis.
                if (targetShiftPos.x > 0)
                    angle = -angle;

				// The 0.5 factor averages the new drag speed with the previous momentum.
				mMomentum = Mathf.Lerp(mMomentum, angle * (realTimeDelta * momentumAmount), 0.5f);
				target.localEulerAngles += new Vector3(0f, 0f, angle);
			}
		}
	}

	void LateUpdate ()
	{
		float delta = UpdateRealTimeDelta();

        if (target == null) return;

		if (mPressed)
		{
            TweenRotation tw = target.GetComponent<TweenRotation>();

            if (tw != null)
            {
                tw.enabled = false;
            }
		}
	}
}
