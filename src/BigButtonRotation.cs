/*
 * Each click tweens tweenTarget with ease-in-out, alternating between its rotation captured on the
 * first click and that rotation turned by the click Euler angles.
 */
using UnityEngine;

public class BigButtonRotation : MonoBehaviour
{
	
	public UnityEngine.Transform tweenTarget = null;
	private Quaternion mRot;

	
	public Vector3 click = Vector3.zero;

	public float duration = 0.2f;
	
	bool mInitDone = false;
	
	void Init ()
	{
		mInitDone = true;
		mRot  = tweenTarget.localRotation;
	}
	
	private bool mDoRotated = true;
	void OnClick()
	{
		if (enabled)
		{
			// The base rotation is captured at the first click, not at startup.
			if (!mInitDone) Init();
			TweenRotation.Begin(tweenTarget.gameObject, duration, mDoRotated? mRot * Quaternion.Euler(click): mRot).method = UITweener.Method.EaseInOut;
			mDoRotated = !mDoRotated;
		}	
	}
}
