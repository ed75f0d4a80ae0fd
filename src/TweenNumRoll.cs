using UnityEngine;

/// <summary>
/// Rolls the number of the label on this object up from 0 to RequireNum over duration seconds.
/// </summary>
public class TweenNumRoll : UITweener
{
    public long RequireNum = 0;

    private UILabel mLabel;

    protected override void OnUpdate(float factor)
    {
        if (mLabel == null)
        {
            mLabel = GetComponent<UILabel>();
        }
        if (mLabel != null)
        {
            mLabel.text = ((long)(RequireNum * factor)).ToString();
        }
    }
}
