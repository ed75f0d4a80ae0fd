/*
 * Scale pulse for one star: Awake saves the rest scale, and ShowStarEffect tweens from it to 1.5
 * times over 0.3 seconds in ping-pong style, so every pulse starts from the saved scale.
 */
using UnityEngine;

public class RefreshStarEffect : MonoBehaviour
{
    Vector3 localScale;

    void Awake()
    {
        localScale = transform.localScale;
    }

    void ShowStarEffect()
    {
        TweenScale tweenScale = UITweener.Begin<TweenScale>(gameObject, 0.3f);
        tweenScale.from = localScale;
        tweenScale.to = localScale * 1.5f;
        tweenScale.method = UITweener.Method.EaseInOut;
        tweenScale.style = UITweener.Style.PingPong;
        tweenScale.Play(true);
    }
}
