// A small replacement of the NGUI toolkit, written from its callers.
using UnityEngine;

/// <summary>
/// Tweens the colour of the widget on the object (or under it).
/// </summary>
public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	UIWidget mWidget;

	UIWidget widget
	{
		get { if (mWidget == null) mWidget = GetComponentInChildren<UIWidget>(); return mWidget; }
	}

	public Color color
	{
		get { return widget != null ? widget.color : Color.white; }
		set { if (widget != null) widget.color = value; }
	}

	public Color CruColor { get { return color; } }

	protected override void OnUpdate (float factor) { color = Color.Lerp(from, to, factor); }

	static public TweenColor Begin (GameObject go, float duration, Color color)
	{
		TweenColor comp = UITweener.Begin<TweenColor>(go, duration);
		comp.from = comp.color;
		comp.to = color;
		return comp;
	}
}
