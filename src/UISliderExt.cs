/*
 * Shows a second fill bar on top of a UISlider, sized as a fraction of the slider's full size, and
 * pulses its color to black and back while it is shown. OnEnable hides the bar and stores the
 * slider's direction, its full size and the sprite's starting color. SetMiddle relies on those
 * stored values, so it needs OnEnable to have run with m_middleGround assigned.
 */
using UnityEngine;

[RequireComponent(typeof(UISlider))]
public class UISliderExt : MonoBehaviour
{
    public GameObject m_middleGround;

    private UISlider.Direction m_direct;
    Vector2 fullSize = Vector2.zero;

    private Transform mForeTrans;
    private Color m_color;
    private void OnEnable()
    {
        if (m_middleGround != null)
        {
            HiddenMiddle();
            var s = gameObject.GetComponent<UISlider>();
            m_direct = s.direction;
            fullSize = s.fullSize;
            mForeTrans = m_middleGround.transform;
            m_color = m_middleGround.GetComponent<UISlicedSprite>().color;
        } 
    }
   
    public void SetMiddle(float input)
    {
        m_middleGround.SetActive(true);

        float value = Mathf.Clamp01(input);

        // The scale starts from the full size with z left at 0; for example, fullSize (200, 20)
        // with input 0.25 on a horizontal slider gives (50, 20, 0).
        Vector3 localScale = fullSize;

        if (m_direct == UISlider.Direction.Horizontal)
        { 
            localScale.x *=   value;
        }
        else
        { 
            localScale.y *= value;
        }

        if (mForeTrans != null)
        {
           
            mForeTrans.localScale = localScale;
            // The stored color is put back before the tween begins, so each call restarts the
            // pulse from the original tint and not from a shade partway through the tween.
            m_middleGround.GetComponent<UISlicedSprite>().color = m_color;
            var tweenColor = TweenColor.Begin(m_middleGround.gameObject,0.5f, Color.black);
            tweenColor.method = UITweener.Method.Linear;
            tweenColor.style = UITweener.Style.PingPongLoop;
           
        }

    }

    public void HiddenMiddle()
    {
        if (m_middleGround != null)
        {
            var tweenColor = m_middleGround.GetComponent<TweenColor>();
            if (tweenColor != null)
            {
                tweenColor.enabled = false;
            }
            m_middleGround.SetActive(false); 
        }
    }
}
