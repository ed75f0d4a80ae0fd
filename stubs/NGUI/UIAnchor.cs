// A small replacement of the NGUI toolkit, written from its callers.
using UnityEngine;

/// <summary>
/// Keeps the object at one side of the UI camera's view, moved by ExtraOffset.
/// </summary>
public class UIAnchor : MonoBehaviour
{
	public enum Side
	{
		BottomLeft,
		Left,
		TopLeft,
		Top,
		TopRight,
		Right,
		BottomRight,
		Bottom,
		Center,
	}

	public Camera uiCamera;
	public Side side = Side.Center;
	public Vector3 ExtraOffset = Vector3.zero;

	void Update ()
	{
		if (uiCamera == null) return;

		float x = 0.5f;
		float y = 0.5f;
		if (side == Side.BottomLeft || side == Side.Left || side == Side.TopLeft) x = 0f;
		else if (side == Side.TopRight || side == Side.Right || side == Side.BottomRight) x = 1f;
		if (side == Side.BottomLeft || side == Side.BottomRight || side == Side.Bottom) y = 0f;
		else if (side == Side.TopLeft || side == Side.TopRight || side == Side.Top) y = 1f;

		Transform t = transform;
		Vector3 pos = uiCamera.ViewportToWorldPoint(new Vector3(x, y, 0f));
		pos.z = t.position.z;
		t.position = pos;
		t.localPosition += ExtraOffset;
	}
}
