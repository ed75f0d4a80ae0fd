/*
 * An NGUI tweener that moves an object in world space from one point to another while keeping its
 * current world z.
 */
using UnityEngine;

/// <summary>
/// Tween the object's position.
/// </summary>

[AddComponentMenu("NGUI/Tween/WorldPosition")]
public class TweenWorldPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	Transform mTrans;

	public Vector3 position { get { return mTrans.position; } set { mTrans.position = value; } }

	void Awake () { mTrans = transform; }

	/// <summary>
	/// Tween's update function.
	/// </summary>

	protected override void OnUpdate (float factor)
	{
        Vector3 tmpPos = mTrans.position;
        float z = tmpPos.z;
        // The blend is linear. With factor 0.25 from (0,0) to (8,4), the result is (2,1). z is
        // then restored from the current position.
        Vector3 pos = from * (1f - factor) + to * factor;
        pos.z = z;
		mTrans.position = pos;
	}

	/// <summary>
	/// Start the tweening operation.
	/// </summary>
	static public TweenWorldPosition Begin (GameObject go, float duration, Vector3 pos, bool destroyAfterTween = false)
	{
		// from is taken from the current world position, so the tween starts where the object
		// already is.
		TweenWorldPosition comp = UITweener.Begin<TweenWorldPosition>(go, duration, destroyAfterTween );
		comp.from = comp.position;
		comp.to = pos;
		return comp;
	}
}
