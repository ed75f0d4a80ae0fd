// A small replacement of the NGUI toolkit, written from its callers.
using UnityEngine;

/// <summary>
/// Base of the behaviours that run on real time, so they keep going when the game is paused.
/// </summary>
public class IgnoreTimeScale : MonoBehaviour
{
	float mTimeStart = 0f;
	float mTimeDelta = 0f;
	bool mTimeStarted = false;

	/// <summary>
	/// Real seconds between the last two calls of UpdateRealTimeDelta.
	/// </summary>
	public float realTimeDelta { get { return mTimeDelta; } }

	protected virtual void OnEnable ()
	{
		mTimeStarted = true;
		mTimeDelta = 0f;
		mTimeStart = Time.realtimeSinceStartup;
	}

	protected float UpdateRealTimeDelta ()
	{
		float rt = Time.realtimeSinceStartup;
		mTimeDelta = mTimeStarted ? Mathf.Max(0f, rt - mTimeStart) : 0f;
		mTimeStarted = true;
		mTimeStart = rt;
		return mTimeDelta;
	}
}
