/*
 * Animates a reward marker with NGUI tweens. StartShow bobs the object 50 units up and back in a
 * 0.8-second ease-in-out ping-pong loop. StartClose fades it from opaque to transparent over 0.8
 * seconds and then deactivates it.
 */
using UnityEngine;

public class RewardAnimateController : MonoBehaviour {

    #region 初始的数字和图标的本地坐标和颜色
    public UILabel mNum;
    public UISlicedSprite mSoulIcon;
    #endregion

    void Start()
    {
    }

    private void StartShow()
    {
        TweenPosition twp = UITweener.Begin<TweenPosition>(gameObject, 0.8f);
        // The bob is relative to the position at call time, so calling StartShow again after
        // moving the object re-anchors the loop.
        twp.from = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
        twp.to = new Vector3(transform.localPosition.x, transform.localPosition.y + 50, transform.localPosition.z);
        twp.method = UITweener.Method.EaseInOut;
        twp.style = UITweener.Style.PingPongLoop;
    }

    private void StartClose()
    {
        TweenColor twp = UITweener.Begin<TweenColor>(gameObject, 0.8f);
        twp.from = new Color(Color.white.r,Color.white.g,Color.white.b, 1);
        twp.to = new Color(Color.white.r, Color.white.g, Color.white.b, 0);
        twp.method = UITweener.Method.EaseInOut;
        twp.style = UITweener.Style.Once;
        // The tween calls this method by its string name when the fade ends, so renaming
        // SetGameObjectDisActive silently stops the object from hiding.
        twp.callWhenFinished = "SetGameObjectDisActive";

    }

    private void SetGameObjectDisActive()
    {
        gameObject.SetActive(false);
    }
    // Update is called once per frame
    void Update()
    {
    
    }
}
