// A small replacement of the NGUI toolkit, written from its callers.
using UnityEngine;

/// <summary>
/// Base of the tweens: moves a factor from 0 to 1 over duration seconds, shapes it by method and
/// hands it to OnUpdate. When a pass ends it sends callWhenFinished to eventReceiver; waitTime
/// seconds after it starts it sends callWhenWait.
/// </summary>
public abstract class UITweener : IgnoreTimeScale
{
	public enum Method
	{
		Linear,
		EaseIn,
		EaseOut,
		EaseInOut,
		Acceler,
		Decelerate,
	}

	/// <summary>
	/// PingPong goes there and back once; PingPongLoop keeps going.
	/// </summary>
	public enum Style
	{
		Once,
		Loop,
		PingPong,
		PingPongLoop,
	}

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public float duration = 1f;
	public bool ignoreTimeScale = true;
	public GameObject eventReceiver;
	public string callWhenFinished;
	public string callWhenWait;
	public float waitTime = 0f;

	float mAmountPerDelta = 1f;
	float mFactor = 0f;
	float mTime = 0f;
	bool mWaitSent = false;
	bool mTurned = false;
	bool mDestroyAfterTween = false;

	float amountPerDelta
	{
		get { return (duration > 0f ? 1f / duration : 1000f) * Mathf.Sign(mAmountPerDelta); }
	}

	void Start () { Sample(mFactor); }

	void Update ()
	{
		float delta = ignoreTimeScale ? UpdateRealTimeDelta() : Time.deltaTime;
		mTime += delta;
		mFactor += amountPerDelta * delta;

		if (!mWaitSent && !string.IsNullOrEmpty(callWhenWait) && mTime >= waitTime)
		{
			mWaitSent = true;
			Notify(callWhenWait);
		}

		bool finished = false;

		if (style == Style.Loop)
		{
			if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
			else if (mFactor < 0f) mFactor -= Mathf.Floor(mFactor);
		}
		else if (style == Style.PingPong || style == Style.PingPongLoop)
		{
			if (mFactor > 1f || mFactor < 0f)
			{
				if (style == Style.PingPong && mTurned)
				{
					finished = true;
				}
				else
				{
					mFactor = mFactor > 1f ? 2f - mFactor : -mFactor;
					mFactor = Mathf.Clamp01(mFactor);
					mAmountPerDelta = -mAmountPerDelta;
					mTurned = true;
				}
			}
		}
		else if (mFactor > 1f || mFactor < 0f)
		{
			finished = true;
		}

		if (finished)
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor);
			enabled = false;
			Notify(callWhenFinished);
			if (mDestroyAfterTween) Destroy(gameObject);
		}
		else
		{
			Sample(mFactor);
		}
	}

	void Notify (string function)
	{
		if (eventReceiver != null && !string.IsNullOrEmpty(function))
		{
			eventReceiver.SendMessage(function, this, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Shapes the factor by method and applies it.
	/// </summary>
	void Sample (float factor)
	{
		float val = Mathf.Clamp01(factor);

		switch (method)
		{
			case Method.EaseIn: val = 1f - Mathf.Cos(val * Mathf.PI * 0.5f); break;
			case Method.EaseOut: val = Mathf.Sin(val * Mathf.PI * 0.5f); break;
			case Method.EaseInOut: val = 0.5f - 0.5f * Mathf.Cos(val * Mathf.PI); break;
			case Method.Acceler: val = val * val; break;
			case Method.Decelerate: val = 1f - (1f - val) * (1f - val); break;
		}
		OnUpdate(val);
	}

	/// <summary>
	/// Plays forward (from 0 towards 1) or in reverse from where the tween stands.
	/// </summary>
	public void Play (bool forward)
	{
		mAmountPerDelta = forward ? 1f : -1f;
		mTime = 0f;
		mWaitSent = false;
		mTurned = false;
		enabled = true;
	}

	/// <summary>
	/// Puts the tween back at the start of its direction.
	/// </summary>
	public void Reset ()
	{
		mFactor = mAmountPerDelta < 0f ? 1f : 0f;
		mTime = 0f;
		mWaitSent = false;
		mTurned = false;
		Sample(mFactor);
	}

	abstract protected void OnUpdate (float factor);

	/// <summary>
	/// Starts a tween of type T on go (added if missing) from its start, over duration seconds.
	/// With destroyAfterTween the object is destroyed when the tween ends.
	/// </summary>
	static public T Begin<T> (GameObject go, float duration, bool destroyAfterTween = false) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.duration = duration;
		comp.mFactor = 0f;
		comp.mAmountPerDelta = 1f;
		comp.mTime = 0f;
		comp.mWaitSent = false;
		comp.mTurned = false;
		comp.mDestroyAfterTween = destroyAfterTween;
		comp.enabled = true;
		return comp;
	}
}
