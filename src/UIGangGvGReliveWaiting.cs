/*
 * Counts down a GvG wait whose length is game config entry 258 for a death wait and 259 otherwise,
 * showing whole seconds left. At the end it calls the scene's GvG control and destroys itself.
 */
using UnityEngine;

public class UIGangGvGReliveWaiting : MonoBehaviour
{
    public UILabel TimeLabel;
    private float mTiming;
    private int mCurrentTime;
    private float mTotalTime;

    void Awake()
    {
        int type = Client.GangGvGMgr.WaitType == GangGvGWaitType.DeathWait ? 258 : 259;

        mTotalTime = CDataMgr.GameConfig.GetData<int>(type, WDB_GameConfig.Param);
    }

    void Update()
    {
        mTiming += Time.deltaTime;
        if (mTiming > mTotalTime)
        {
            SceneControl.mSelf.GangGvGControl.DoWhenWaitingEnd();
            Destroy(gameObject);
        }
        else
        { 
            //刷新时间显示
            int remainTime = (int)(mTotalTime - mTiming) + 1;
            if (remainTime != mCurrentTime)
            {
                mCurrentTime = remainTime;
                TimeLabel.text = string.Format(CDataMgr.GetText(47125), mCurrentTime);
            }
        }
    }
}
