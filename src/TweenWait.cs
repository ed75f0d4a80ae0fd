/*
 * Uses a tweener purely as a timer: Begin starts it with linear timing over the duration, and
 * OnUpdate runs the stored callback once the factor reaches 1.
 */
using UnityEngine;

/// <summary>
/// Waits duration seconds, then calls the function given once.
/// </summary>
public class TweenWait : UITweener
{
    public delegate void OnWaitFinished();

    private OnWaitFinished mOnFinished;

    protected override void OnUpdate(float factor)
    {
        if (factor >= 1f && mOnFinished != null)
        {
            // The callback is cleared before it runs, so it fires at most once, and a callback
            // that calls Begin again keeps its new callback.
            OnWaitFinished onFinished = mOnFinished;
            mOnFinished = null;
            onFinished();
        }
    }

    static public TweenWait Begin(GameObject go, OnWaitFinished onFinished, float duration)
    {
        TweenWait comp = UITweener.Begin<TweenWait>(go, duration);
        comp.method = Method.Linear;
        comp.mOnFinished = onFinished;
        return comp;
    }
}
