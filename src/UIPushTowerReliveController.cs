/*
 * Counts down a revive timer of TotalTime seconds on a label and destroys its own object once the
 * time has passed.
 */
using UnityEngine;
/// <summary>
/// 玩家死亡，复活
/// </summary>
public class UIPushTowerReliveController : MonoBehaviour
{
    public UILabel TimeLabel;
    float mTiming = 0;

    int mCurrentTime = 0;

    public int TotalTime
    {
        private get; set;
    }

    void Update()
    {
        mTiming += Time.deltaTime;
        if (mTiming > TotalTime)
        {
            Destroy(gameObject);
        }
        else
        {
            // Rounds the remaining time up. With TotalTime 5, an elapsed time of 0.3 shows 5 and
            // 1.01 shows 4. The label is rewritten only when this whole number changes.
            int t = (int)(TotalTime - mTiming) + 1;
            if (t != mCurrentTime)
            {
                mCurrentTime = t;
                TimeLabel.text = string.Format(CDataMgr.GetText(46134), mCurrentTime);
            }
        }

    }
}
