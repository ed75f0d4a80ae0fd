/*
 * Runs a field-boss revive countdown. Awake seeds the elapsed time from the scene's remaining
 * wait, and Update then ticks a per-second label and a shrinking slider.
 */
using UnityEngine;

public class UIFieldBossRelive : MonoBehaviour
{
    public UILabel CostNumLabel;
    public UILabel TimeLabel;
    public UISlider Slider;

    private int mTotalTime;
    private float mTiming;
    private float mSliderTiming;
    private int mCurSecond;

    private void Awake()
    {
        mTotalTime = CDataMgr.GameConfig.GetData<int>(227, WDB_GameConfig.Param);
        mCurSecond = SceneControl.mSelf.SceneFieldBossControl.WaitReliveTime;
        // Both timers start at elapsed time. For example, a total of 10 with 4 seconds left gives
        // 6, so the slider starts at 0.4.
        mTiming = mSliderTiming = mTotalTime - mCurSecond;

        CostNumLabel.text = CDataMgr.GameConfig.GetData<int>(228, WDB_GameConfig.Param).ToString();
        SetTimeLabel();
    }

    private void CostDiamondRelive()
    {
        CClientSendMessage.SendSceneRelive(Client.CurrentScene.ID);
    }

    private void Update()
    {
        var addTime = Time.deltaTime;

        mTiming += addTime;
        if (mTiming >= 1)
        {
            mCurSecond--;
            // Any excess over one second is discarded rather than carried over.
            mTiming = 0;

            if (mCurSecond >= 0)
            {
                SetTimeLabel();
            }
        }

        mSliderTiming += addTime;
        // Once elapsed time passes the total, the slider keeps its last value.
        if (mSliderTiming <= mTotalTime)
        {
            Slider.sliderValue = 1 - (mSliderTiming / mTotalTime);
        }
    }

    private void SetTimeLabel()
    {
        TimeLabel.text = string.Format(CDataMgr.GetText(46134), mCurSecond);
    }
}
