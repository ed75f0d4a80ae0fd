// A small replacement of the NGUI toolkit, written from its callers.
using UnityEngine;

/// <summary>
/// Springs the position towards target; once there it sends OnSpringEnd to EventReceiver.
/// </summary>
public class SpringPosition : IgnoreTimeScale
{
	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public bool worldSpace = false;
	public bool ignoreTimeScale = false;
	public GameObject EventReceiver;

	float mThreshold = 0f;

	Vector3 position
	{
		get { return worldSpace ? transform.position : transform.localPosition; }
		set { if (worldSpace) transform.position = value; else transform.localPosition = value; }
	}

	void Update ()
	{
		float delta = ignoreTimeScale ? UpdateRealTimeDelta() : Time.deltaTime;
		Vector3 pos = position;

		if (mThreshold == 0f) mThreshold = Mathf.Max((target - pos).magnitude * 0.001f, 0.0001f);
		pos = Vector3.Lerp(pos, target, 1f - Mathf.Exp(-strength * delta));

		if ((target - pos).magnitude <= mThreshold)
		{
			position = target;
			enabled = false;
			// Always sends the fixed name OnSpringEnd with no argument, whereas NGUI's spring
			// sends its callWhenFinished name with itself as argument.
			if (EventReceiver != null) EventReceiver.SendMessage("OnSpringEnd", SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			position = pos;
		}
	}

	static public SpringPosition Begin (GameObject go, Vector3 pos, float strength)
	{
		SpringPosition sp = go.GetComponent<SpringPosition>();
		if (sp == null) sp = go.AddComponent<SpringPosition>();
		sp.target = pos;
		sp.strength = strength;
		sp.mThreshold = 0f;
		sp.enabled = true;
		return sp;
	}
}
