/*
 * Rescales this object once, relative to a 960x640 reference screen, and then removes the
 * component. The camera and root come from the static UIRoot.mSelf when they are not set. Nothing
 * happens until the root's UIRoot reports IsUpdate.
 */
using System;
using UnityEngine;

public class AutoSize : MonoBehaviour
{
	public UnityEngine.Camera cam = null;
	public UnityEngine.Transform root = null;
	public bool ScaleX = true;
	public bool ScaleY = true;
	private void LateUpdate()
	{
		if (base.gameObject.activeSelf)
		{
			if (this.root == null)
			{
				this.root = UIRoot.mSelf.transform;
			}
			if (this.cam == null)
			{
				this.cam = UIRoot.mSelf.mCamera;
			}
			// If the root has no UIRoot or IsUpdate is false, the component waits and tries again
			// next frame.
			UIRoot component = this.root.GetComponent<UIRoot>();
			if (component != null && component.IsUpdate)
			{
				global::UnityEngine.Transform transform = base.transform;
				global::UnityEngine.Vector3 localScale = transform.localScale;
				global::UnityEngine.Vector3 originalScale=localScale;
				localScale.x *= this.root.localScale.x;
				localScale.y *= this.root.localScale.y;
				localScale.z = 0f;
				// The root-scaled scale is projected as a world point, and its pixel offset from
				// the screen centre becomes the divisor below.
				localScale = this.cam.WorldToScreenPoint(localScale);
				if (this.ScaleX)
				{
					// Example: s=100, width 960, projected x 580 gives 100*100/960*960/100 = 100,
					// so the scale stays the same.
					localScale.x = originalScale.x*originalScale.x / 960f * (float)global::UnityEngine.Screen.width / (localScale.x - (float)global::UnityEngine.Screen.width * 0.5f);
				}
				else
				{
					localScale.x = originalScale.x;
				}
				if (this.ScaleY)
				{
					localScale.y = originalScale.y * originalScale.y / 640f * (float)global::UnityEngine.Screen.height / (localScale.y - (float)global::UnityEngine.Screen.height * 0.5f);
				}
				else
				{
					localScale.y = originalScale.y;
				}
				transform.localScale = localScale;
				// Only this component is destroyed, so the scale is applied once.
				global::UnityEngine.Object.Destroy(this);
			}
		}
	}
}
