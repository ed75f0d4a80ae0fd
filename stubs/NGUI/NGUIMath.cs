// A small replacement of the NGUI toolkit, written from its callers.
using UnityEngine;

static public class NGUIMath
{
	public const float AngleToRad = Mathf.PI / 180f;

	/// <summary>
	/// Pixel rect (y counted from the top) to texture coordinates (y counted from the bottom).
	/// </summary>
	static public Rect ConvertToTexCoords (Rect rect, int width, int height)
	{
		if (width == 0 || height == 0) return rect;
		return new Rect(rect.xMin / width, 1f - rect.yMax / height, rect.width / width, rect.height / height);
	}

	/// <summary>
	/// Slows the velocity down and returns how far it moves in this step.
	/// </summary>
	static public Vector3 SpringDampen (ref Vector3 velocity, float strength, float deltaTime)
	{
		float dampen = 1f - Mathf.Clamp01(strength * 0.001f);
		int ms = Mathf.RoundToInt(deltaTime * 1000f);
		Vector3 offset = Vector3.zero;
		for (int i = 0; i < ms; ++i)
		{
			offset += velocity * 0.06f;
			velocity *= dampen;
		}
		return offset;
	}

	static public Bounds CalculateRelativeWidgetBounds (Transform trans)
	{
		return CalculateRelativeWidgetBounds(trans, trans);
	}

	/// <summary>
	/// Bounds of every widget under content, in the local space of relativeTo.
	/// </summary>
	static public Bounds CalculateRelativeWidgetBounds (Transform relativeTo, Transform content)
	{
		UIWidget[] widgets = content.GetComponentsInChildren<UIWidget>();
		if (widgets.Length == 0) return new Bounds(Vector3.zero, Vector3.zero);

		bool first = true;
		Bounds b = new Bounds(Vector3.zero, Vector3.zero);

		foreach (UIWidget w in widgets)
		{
			Vector2 size = w.relativeSize;
			Vector2 offset = w.pivotOffset;
			Transform t = w.cachedTransform;

			for (int i = 0; i < 4; ++i)
			{
				float x = (offset.x + ((i & 1) == 0 ? 0f : 1f)) * size.x;
				float y = (offset.y - ((i & 2) == 0 ? 0f : 1f)) * size.y;
				Vector3 v = relativeTo.InverseTransformPoint(t.TransformPoint(new Vector3(x, y, 0f)));

				if (first) { b = new Bounds(v, Vector3.zero); first = false; }
				else b.Encapsulate(v);
			}
		}
		return b;
	}
}
