/*
 * Counts down a wait whose length is read from config, showing whole seconds left. When the wait
 * is over, it notifies the field-boss control and destroys itself.
 */
using UnityEngine;

public class UIFieldBossWaiting : MonoBehaviour
{
    public UILabel TimeLabel;

    private float mTiming;
    private int mCurrentTime;
    private float mTotalTime;

    private void Awake()
    {
        mTotalTime = CDataMgr.GameConfig.GetData<int>(230, WDB_GameConfig.Param);
    }

    private void Update()
    {
        mTiming += Time.deltaTime;
        if (mTiming > mTotalTime)
        {
            SceneControl.mSelf.SceneFieldBossControl.DoWhenWaitingEnd();
            Destroy(gameObject);
        }
        else
        {
            // Rounds up, so with a total of 3 and 0.4 elapsed, (int)2.6 + 1 gives 3.
            int leftTime = (int) (mTotalTime - mTiming) + 1;
            if (leftTime != mCurrentTime)
            {
                mCurrentTime = leftTime;

                TimeLabel.text = string.Format(CDataMgr.GetText(47125), mCurrentTime);
            }
        }
    }
}
