using UnityEngine;

/// <summary>
/// A bar that stands for MultiTimes full bars (a boss's life in several layers): for a value
/// from 0 to 1, CurrentTimes is how many bars are left, the one being emptied counted.
/// </summary>
public class UIMultiTimesSliderController : MonoBehaviour
{
    public int MultiTimes = 1;

    private int mCurrentTimes = 1;

    public int CurrentTimes
    {
        get { return mCurrentTimes; }
    }

    public void SetValue(float value)
    {
        mCurrentTimes = Mathf.Clamp(Mathf.CeilToInt(value * MultiTimes), 0, MultiTimes);
    }
}
