// A small replacement of the NGUI toolkit, written from its callers.
using UnityEngine;

/// <summary>
/// Tweens the object from one transform's place, rotation and scale to another's.
/// </summary>
public class TweenTransform : UITweener
{
	public Transform from;
	public Transform to;

	protected override void OnUpdate (float factor)
	{
		if (from == null || to == null) return;
		Transform t = transform;
		t.position = from.position * (1f - factor) + to.position * factor;
		t.localScale = from.localScale * (1f - factor) + to.localScale * factor;
		t.rotation = Quaternion.Slerp(from.rotation, to.rotation, factor);
	}
}
