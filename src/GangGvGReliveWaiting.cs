/*
 * Counts down a relive wait whose length is game config entry 258, showing whole seconds left,
 * then ends the wait through the scene's GvG control and destroys itself. On wake it also switches
 * on the local role's common protection.
 */
using UnityEngine;

public class GangGvGReliveWaiting : MonoBehaviour
{
    public UILabel TimeLabel;
    private float mTiming;
    private int mCurrentTime;
    private float mTotalTime;
    void Awake()
    {
        mTotalTime = CDataMgr.GameConfig.GetData<int>(258, WDB_GameConfig.Param);
        if (SceneControl.mSelf != null)
        {
            SceneControl.mSelf.RoleModelGo.CUnderAttack.CommonProtecting = true;
        }
    }

    void Update()
    {
        mTiming += Time.deltaTime;
        if (mTiming > mTotalTime)
        {
        	if (SceneControl.mSelf!=null)
        	{
                SceneControl.mSelf.GangGvGControl.DoWhenWaitingEnd();
        	}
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
