/*
 * Animates a slider change by laying a second filled sprite over the span between the old and new
 * fill and tweening its width to zero. Set looks up the components on first use and, when the
 * multi-times controller has more than one bar, turns both values into fractions of the current
 * bar. It then sets the value, places and sizes the overlay for the fill direction and starts a
 * linear scale tween.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(UISlider))]
[AddComponentMenu("NGUI/Examples/UISliderAnimation")]
public class UISliderAnimation : MonoBehaviour
{
	private UISlider mSlider;
	public Transform changeforeground;
	public UIMultiTimesSliderController MultiTimesSliderController;
	private UIFilledSprite mSprite;
	private UIFilledSprite mSliderSprite;
	public float TweenSpeed = 0.5F;
	public void Set(float oldval,float newval){
		// Components are fetched lazily, so changeforeground must be assigned before the first
		// call.
		if(mSliderSprite == null || mSlider == null||mSprite==null)
		{
			mSlider= GetComponent<UISlider>();
			mSprite = changeforeground.GetComponent<UIFilledSprite>();
			mSliderSprite = mSlider.foreground.GetComponent<UIWidget>() as UIFilledSprite;
		}
		if(MultiTimesSliderController != null && MultiTimesSliderController.MultiTimes > 1) 
		{
			MultiTimesSliderController.SetValue(newval);
			oldval *= MultiTimesSliderController.MultiTimes;
			newval *= MultiTimesSliderController.MultiTimes;
			// Example with MultiTimes 3: old 0.5 becomes 1.5 and new 0.3 becomes 0.9, CeilToInt
			// gives 2 - 1 > 0, so the overlay runs from 0.9 to a full bar.
			if (Mathf.CeilToInt(oldval) - Mathf.CeilToInt(newval) > 0&&!Mathf.Approximately(newval, 0))
				oldval = 1;
			else
				oldval -= Mathf.FloorToInt(oldval);
			newval -= Mathf.FloorToInt(newval);
			// An old value on an exact bar boundary counts as a full bar while some new value
			// remains.
			if(Mathf.Approximately(oldval,0)&&newval>0)
				oldval = 1;
		}
		else
			mSlider.sliderValue = newval;
		float fval,new_x;
		if(mSliderSprite.fillDirection == UIFilledSprite.FillDirection.TowardRight)
		{
			mSprite.pivot = UIWidget.Pivot.TopLeft;
			// Widths in slider units; the overlay's x scale is their difference.
			fval = mSlider.fullSize.x* oldval;
			new_x = mSlider.fullSize.x* newval;
			Transform spriteTrans = mSprite.transform;
			Vector3 pos = spriteTrans.localPosition;
			pos.x= mSliderSprite.transform.localPosition.x+new_x;
			pos.y = mSliderSprite.transform.localPosition.y;
			spriteTrans.localPosition = pos;
			Vector3 scale = spriteTrans.localScale;
			scale.x = fval-new_x;
			scale.y = mSliderSprite.transform.localScale.y;
			spriteTrans.localScale = scale;
			var scaleValue = TweenScale.Begin(changeforeground.gameObject, TweenSpeed, new Vector3(0, scale.y, 1));
			scaleValue.method = UITweener.Method.Linear;
		}
		else if(mSliderSprite.fillDirection == UIFilledSprite.FillDirection.TowardLeft)
		{
			mSprite.pivot = UIWidget.Pivot.TopRight;
			fval = mSlider.fullSize.x* oldval;
			new_x = mSlider.fullSize.x* newval;
			Transform spriteTrans = mSprite.transform;
			Vector3 pos = spriteTrans.localPosition;
			// With a TopRight pivot, the overlay sits fullSize.x*(1-newval) from the foreground's
			// left position.
			pos.x= mSliderSprite.transform.localPosition.x+mSlider.fullSize.x*(1-newval);
			pos.y = mSliderSprite.transform.localPosition.y;
			spriteTrans.localPosition = pos;
			Vector3 scale = spriteTrans.localScale;
			scale.x = fval-new_x;
			scale.y = mSliderSprite.transform.localScale.y;
			spriteTrans.localScale = scale;
			var scaleValue = TweenScale.Begin(changeforeground.gameObject, TweenSpeed, new Vector3(0, scale.y, 1));
			scaleValue.method = UITweener.Method.Linear;
		}
	}
}
