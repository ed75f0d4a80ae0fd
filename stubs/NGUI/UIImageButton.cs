// A small replacement of the NGUI toolkit, written from its callers.
using UnityEngine;

/// <summary>
/// Swaps the target sprite with the button's state. A button that is not enabled shows
/// disableSprite and takes no touches (its collider is off).
/// </summary>
public class UIImageButton : MonoBehaviour
{
	public UISprite target;
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;
	public string disableSprite;

	[SerializeField] bool mEnable = true;

	public bool enable
	{
		get { return mEnable; }
		set
		{
			mEnable = value;
			Collider col = GetComponent<Collider>();
			if (col != null) col.enabled = value;
			UpdateImage();
		}
	}

	void OnEnable () { UpdateImage(); }

	void OnHover (bool isOver)
	{
		if (mEnable && target != null) target.spriteName = isOver ? hoverSprite : normalSprite;
	}

	void OnPress (bool pressed)
	{
		if (mEnable && target != null) target.spriteName = pressed ? pressedSprite : normalSprite;
	}

	void UpdateImage ()
	{
		if (target == null) return;
		string name = mEnable ? normalSprite : disableSprite;
		if (!string.IsNullOrEmpty(name)) target.spriteName = name;
	}
}
