/*
 * Snaps a UI arrow's z rotation to allowed angles whenever its rotation has changed. LateUpdate
 * watches the transform and, when no tween is running, starts a 0.2 second TweenRotation toward a
 * clamped or step-aligned angle. SetTweenRotationCallback turns watching off and routes the
 * tween's finish to OnTweenRotationEnd, which waits one frame and turns it back on, so every tween
 * is followed by another check.
 */
using UnityEngine;
using System.Collections;

// middlecircle ui arrow rotates as round surface
public class PokerMiddleCircle : MonoBehaviour
{
	Transform target;
	TweenRotation rotation;
	public bool mUpdate;
	/// <summary>
	/// Starts at -1 so the first changed-angle check always passes, since local z lies in 0 to 360.
	/// </summary>
	float lastZAngle = -1f;

	// init align
	public static float RightAngle = -18f;

	public static float LeftAngle = 42f;

	public Vector3 Offset = Vector3.zero;

	void OnEnable()
	{
		target = this.gameObject.GetComponent<Transform>();
				
		rotation = this.GetComponent<TweenRotation>();
	}

	void OnTweenRotationEnd()
	{
		StartCoroutine(WaitToBeginUpdate());
	}

	IEnumerator WaitToBeginUpdate()
	{
		yield return 1;
		
		mUpdate = true;
		PokerMainUIController.IsDeactiveChild =true;
	}

	//设置旋转回调函数
	public void SetTweenRotationCallback(TweenRotation tr)
	{
		// Stops LateUpdate from starting another tween until this one finishes.
		mUpdate = false;
		tr.eventReceiver = this.gameObject;
		tr.callWhenFinished = "OnTweenRotationEnd";
	}
	
	// ui arrow rotates with the principle of round surface
	void LateUpdate()
	{
		if (!mUpdate)
			return;
        
		if (rotation.enabled) 
			return; // rotation is driving the target?

		if (target.localEulerAngles.z == lastZAngle)
			return; // target is stationary?
		
		lastZAngle = target.localEulerAngles.z;
        
		if (target.localEulerAngles.z > 0) {
		
			// Local z from 181 to 342 snaps to 342, and from 42 to 179 snaps to LeftAngle; angles
			// outside both bands go on to step snapping.
			if (target.localEulerAngles.z < 360 + RightAngle && target.localEulerAngles.z > 181.0f) {
			
				rotation = TweenRotation.Begin(target.gameObject, 0.2f, Quaternion.AngleAxis(360 + RightAngle, Vector3.forward));
				SetTweenRotationCallback(rotation);
				return;
			}

			if (target.localEulerAngles.z < 179.0f && target.localEulerAngles.z > LeftAngle) {
			
				rotation = TweenRotation.Begin(target.gameObject, 0.2f, Quaternion.AngleAxis(LeftAngle, Vector3.forward));
				SetTweenRotationCallback(rotation);
				return;
			}

			// angle step
			float border = Mathf.Min(6.2f, 2 * 360 * 0.5f / (10 * Mathf.PI * 1.0f));
			
			float zAngle = target.localEulerAngles.z;
			
			if (target.eulerAngles.z > 179.0f) {
			
				if (target.localEulerAngles.z < 360) {
				
					zAngle = 360 - target.localEulerAngles.z;
				}
			}
			
			// Tenths of a degree; the +1 keeps 6.2 * 100 from truncating below 620, so exact
			// multiples of 6.2 give angle % 62 == 0 and are left alone.
			int angle = (int)(zAngle * 100 + 1) / 10;

			int borderAngle = 62;
			
			if (angle % borderAngle != 0) {

				// Rounds down to a whole step. For example, z = 20 gives steps = 3, so the arrow
				// goes to 18.6.
				int steps = (int)(zAngle * 10 / (border * 10));
				
				float newZAngle = steps * border;
                
                if (Offset.x < 0)
                {
                    if (target.eulerAngles.z > 0 && target.localEulerAngles.z < 179.0f)
                    {
                        newZAngle += border;
                    }
                }
                else
                {
                    if (target.eulerAngles.z > 181.0f && target.localEulerAngles.z < 360)
                    {
                        newZAngle += border;
                    }
                }
                
				// For local and world z of 350, zAngle is 10 and steps is 1, giving 6.2; one extra
				// step makes 12.4, mirrored to 347.6.
				if (target.eulerAngles.z > 181.0f) {
				
					if (target.localEulerAngles.z < 360) {

				        newZAngle = 360 - newZAngle;
			        }			
		        }
		
				rotation = TweenRotation.Begin(target.gameObject, 0.2f, Quaternion.AngleAxis(newZAngle, Vector3.forward));
				SetTweenRotationCallback(rotation);
			}
		}
	}
}
