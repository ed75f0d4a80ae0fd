// A small replacement of the NGUI toolkit, written from its callers.
using UnityEngine;

/// <summary>
/// Dragging this object moves target by the drag times scale; with restrictWithinPanel the target
/// is pulled back inside its panel's clipped area on release.
/// </summary>
public class UIDragObject : MonoBehaviour
{
	public Transform target;
	public Vector3 scale = Vector3.one;
	public bool restrictWithinPanel = false;
	public bool backTop = false;

	UIPanel mPanel;

	/// <summary>
	/// Makes go the object that this drag moves, up and down: scaleY -1 moves it against the drag
	/// (a scroll button beside a list).
	/// </summary>
	public void DragObjectConnectToTarget (GameObject go, float scaleY = 1f)
	{
		target = go != null ? go.transform : null;
		scale = new Vector3(0f, scaleY, 0f);
		mPanel = null;
	}

	void OnPress (bool pressed)
	{
		if (!enabled || target == null) return;
		if (mPanel == null) mPanel = UIPanel.Find(target);
		if (!pressed && restrictWithinPanel && mPanel != null)
		{
			Bounds b = NGUIMath.CalculateRelativeWidgetBounds(mPanel.cachedTransform, target);
			mPanel.ConstrainTargetToBounds(target, ref b, false);
		}
	}

	void OnDrag (Vector2 delta)
	{
		if (!enabled || target == null) return;
		target.localPosition += Vector3.Scale(new Vector3(delta.x, delta.y, 0f), scale);
	}
}
