// A small replacement of the NGUI toolkit, written from its callers.
using UnityEngine;

/// <summary>
/// A progress bar: the value (0..1) fills the foreground and is sent to eventReceiver.
/// </summary>
public class UISlider : MonoBehaviour
{
	public enum Direction
	{
		Horizontal,
		Vertical,
	}

	public Transform foreground;
	public Direction direction = Direction.Horizontal;
	public GameObject eventReceiver;
	public string functionName = "OnSliderChange";

	/// <summary>
	/// The value; set directly, the bar follows on the next frame and nothing is sent.
	/// </summary>
	public float rawValue = 1f;

	[SerializeField] Vector2 mSize = Vector2.zero;
	float mShown = -1f;
	bool mInit;

	public Vector2 fullSize
	{
		get { Init(); return mSize; }
		set { if (mSize != value) { mSize = value; mInit = true; ForceUpdate(); } }
	}

	public float sliderValue
	{
		get { return rawValue; }
		set { Set(value); }
	}

	void Init ()
	{
		if (mInit) return;
		mInit = true;
		if (foreground != null && mSize == Vector2.zero) mSize = foreground.localScale;
	}

	void Start () { Init(); ForceUpdate(); }

	void Update ()
	{
		if (mShown != rawValue) ForceUpdate();
	}

	/// <summary>
	/// A press on the bar takes the value at the touch's place along it, from the foreground's start.
	/// </summary>
	void OnPress (bool pressed)
	{
		if (!pressed || foreground == null) return;
		Init();
		Vector3 at = transform.InverseTransformPoint(UICamera.lastHit.point) - foreground.localPosition;
		Set(direction == Direction.Horizontal ? at.x / mSize.x : at.y / mSize.y);
	}

	public void ShowBar () { if (foreground != null) foreground.gameObject.SetActive(true); }

	public void HideBar () { if (foreground != null) foreground.gameObject.SetActive(false); }

	void Set (float input)
	{
		Init();
		float val = Mathf.Clamp01(input);
		if (rawValue == val) return;
		rawValue = val;
		ForceUpdate();

		if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
		{
			eventReceiver.SendMessage(functionName, sliderValue, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// A filled sprite takes the value as its fill amount; anything else is scaled.
	/// </summary>
	void ForceUpdate ()
	{
		mShown = rawValue;
		if (foreground == null) return;
		float val = sliderValue;
		UIFilledSprite filled = foreground.GetComponent<UIFilledSprite>();

		if (filled != null)
		{
			filled.fillAmount = val;
		}
		else
		{
			Vector3 scale = foreground.localScale;
			if (direction == Direction.Horizontal) scale.x = mSize.x * val;
			else scale.y = mSize.y * val;
			foreground.localScale = scale;
		}
	}
}
