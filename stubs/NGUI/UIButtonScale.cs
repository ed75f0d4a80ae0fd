// A small replacement of the NGUI toolkit, written from its callers.
using UnityEngine;

/// <summary>
/// Scales the button up while it is pressed.
/// </summary>
public class UIButtonScale : MonoBehaviour
{
	[SerializeField] Vector3 pressed = new Vector3(1.05f, 1.05f, 1.05f);
	[SerializeField] float duration = 0.2f;

	Vector3 mScale;
	bool mStarted = false;

	void Start ()
	{
		if (mStarted) return;
		mStarted = true;
		mScale = transform.localScale;
	}

	void OnDisable ()
	{
		if (mStarted)
		{
			TweenScale tc = GetComponent<TweenScale>();
			if (tc != null)
			{
				tc.scale = mScale;
				tc.enabled = false;
			}
		}
	}

	void OnPress (bool isPressed)
	{
		if (!enabled) return;
		Start();
		TweenScale.Begin(gameObject, duration, isPressed ? Vector3.Scale(mScale, pressed) : mScale).method = UITweener.Method.EaseInOut;
	}
}
