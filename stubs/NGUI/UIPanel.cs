// A small replacement of the NGUI toolkit, written from its callers.
using UnityEngine;

/// <summary>
/// Groups the widgets under it and clips them to clipRange (centre x, y and size z, w).
/// </summary>
public class UIPanel : MonoBehaviour
{
	public enum DebugInfo
	{
		None,
		Gizmos,
		Geometry,
	}

	public DebugInfo debugInfo = DebugInfo.Gizmos;
	public bool ChangeMtl = false;

	[SerializeField] UIDrawCall.Clipping mClipping = UIDrawCall.Clipping.None;
	[SerializeField] Vector4 mClipRange = Vector4.zero;
	[SerializeField] Vector2 mClipSoftness = new Vector2(40f, 40f);

	Transform mTrans;

	public Transform cachedTransform
	{
		get { if (mTrans == null) mTrans = transform; return mTrans; }
	}

	public UIDrawCall.Clipping clipping
	{
		get { return mClipping; }
		set { mClipping = value; }
	}

	public Vector4 clipRange
	{
		get { return mClipRange; }
		set { mClipRange = value; }
	}

	public Vector2 clipSoftness
	{
		get { return mClipSoftness; }
		set { mClipSoftness = value; }
	}

	/// <summary>
	/// The panel that holds the given transform: the nearest one up its parents.
	/// </summary>
	static public UIPanel Find (Transform trans)
	{
		for (Transform t = trans; t != null; t = t.parent)
		{
			UIPanel p = t.GetComponent<UIPanel>();
			if (p != null) return p;
		}
		return null;
	}

	public void UpdateTransforms () { }

	public void UpdateWidgets () { }

	public void UpdateDrawcalls () { ChangeMtl = false; }

	/// <summary>
	/// How far a rect (in the panel's space) must move to lie inside the clipped area. A rect
	/// larger than the area is kept over its top-left part.
	/// </summary>
	public Vector3 CalculateConstrainOffset (Vector2 min, Vector2 max)
	{
		if (mClipping == UIDrawCall.Clipping.None) return Vector3.zero;

		float hx = mClipRange.z * 0.5f;
		float hy = mClipRange.w * 0.5f;
		Vector2 areaMin = new Vector2(mClipRange.x - hx, mClipRange.y - hy);
		Vector2 areaMax = new Vector2(mClipRange.x + hx, mClipRange.y + hy);

		if (mClipping == UIDrawCall.Clipping.SoftClip)
		{
			areaMin += mClipSoftness;
			areaMax -= mClipSoftness;
		}

		Vector3 offset = Vector3.zero;
		float extraX = (max.x - min.x) - (areaMax.x - areaMin.x);
		float extraY = (max.y - min.y) - (areaMax.y - areaMin.y);
		if (extraX > 0f) areaMax.x += extraX;
		if (extraY > 0f) areaMin.y -= extraY;

		if (min.x < areaMin.x) offset.x += areaMin.x - min.x;
		if (max.x > areaMax.x) offset.x -= max.x - areaMax.x;
		if (min.y < areaMin.y) offset.y += areaMin.y - min.y;
		if (max.y > areaMax.y) offset.y -= max.y - areaMax.y;
		return offset;
	}

	/// <summary>
	/// Moves the target so that its bounds lie inside the clipped area, at once or with a spring.
	/// </summary>
	public bool ConstrainTargetToBounds (Transform target, ref Bounds targetBounds, bool immediate)
	{
		Vector3 offset = CalculateConstrainOffset(targetBounds.min, targetBounds.max);
		if (offset.sqrMagnitude <= 0f) return false;

		if (immediate)
		{
			target.localPosition += offset;
			targetBounds.center += offset;
		}
		else
		{
			SpringPosition sp = SpringPosition.Begin(target.gameObject, target.localPosition + offset, 13f);
			sp.ignoreTimeScale = true;
			sp.worldSpace = false;
		}
		return true;
	}
}
