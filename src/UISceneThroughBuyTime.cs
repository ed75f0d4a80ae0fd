/*
 * A countdown dialog that lets the player pick one of two time purchases while a scene-through
 * stage is paused. OnEnable subscribes to the client's SceneThroughBuyTime event and resets the
 * choice and the countdown from game config. Update then drains the countdown into the slider and
 * label. Checking a box records the option, and OK sends the purchase request. The dialog ends
 * either when the server reply reaches OnTimeBuy, which adds the granted time, or when the
 * countdown runs out. Both paths resume the scene, clear the controller's IsBuyingTime flag and
 * destroy the object.
 */
using UnityEngine;

public class UISceneThroughBuyTime : MonoBehaviour 
{
    public UICheckbox mTimeCkbLeft;
    public UICheckbox mTimeCkbRight;
    public UILabel mOkBtnLabel;

    public UISlider mSlider;
    public UILabel mTimeCountLabel;

    public enum TimeType
    {
        TimeNone = -1,
        TimeLess = 0,
        TimeMore = 1,
    }

    /// <summary>
    /// Stays TimeNone until a checkbox is checked, and OnOKBtnClick branches on it.
    /// </summary>
    private TimeType mChoosedTimeType;
    private float mTotalTime;
    private float mCurTime;

    private float XLEFT = 27;           //slider上面的小十字架左侧坐标
    private float XWIDTH = 410;         //slider上面的小十字架


    void Awake()
    {
        mTotalTime = CDataMgr.GameConfig.GetData<int>((int)(WDB_GameConfig.eExpression.SceneThroughExtend), WDB_GameConfig.Param);
        mCurTime = mTotalTime;
    }

	void Update ()
    {
        mCurTime -= Time.deltaTime;
        // A configured total of zero or less ends the dialog on the first frame, before
        // UpdateSlider ever divides by mTotalTime.
        if (mCurTime <= 0)
        {
            TimeOver();
        }
        else
        {
            UpdateSlider();
        }
	}

    void OnEnable()
    {
        // The handler is removed in OnDisable, which also runs when Destroy removes this object,
        // so it never fires on a destroyed dialog.
        Singleton<Client>.Instance.SceneThroughBuyTime += OnTimeBuy;

        mChoosedTimeType = TimeType.TimeNone;
        // Re-read here rather than relying on Awake, so every activation restarts the countdown
        // from the full configured value.
        mTotalTime = CDataMgr.GameConfig.GetData<int>((int)(WDB_GameConfig.eExpression.SceneThroughExtend), WDB_GameConfig.Param);
        mCurTime = mTotalTime;
        ResetBtn(false);
    }

    void OnDisable()
    {
         Singleton<Client>.Instance.SceneThroughBuyTime -= OnTimeBuy;
    }

    private void OnTimeBuy(int time)
    {
        SceneControl.mSelf.SceneThroughBuyTimeController.IsBuyingTime = false;
        // The server-granted amount extends the stage timer; the common protect flag is also
        // cleared here, which TimeOver does not do.
        SceneControl.mSelf.TotalTime += time;
        SceneControl.mSelf.ResumePause();
        SceneControl.mSelf.SetAllCommonProtect(false);
        DestroySelf();
    }

    void OnCheckChanged(bool isChecked)
    {
        // Uncheck notifications are ignored, so only a newly checked box updates the choice.
        if (!isChecked)
        {
            return;
        }
        if (mTimeCkbLeft.isChecked)
        {
            mChoosedTimeType = TimeType.TimeLess;
        }
        else if (mTimeCkbRight.isChecked)
        {
            mChoosedTimeType = TimeType.TimeMore;
        }
        
        // Once an option is chosen, the OK label switches from the text that OnEnable set to the
        // confirm text.
        ResetBtn(true);
    }

    void ResetBtn(bool enable)
    {
        if (enable)
        {
            mOkBtnLabel.text = CDataMgr.GetText(41108);
        }
        else
        {
            mOkBtnLabel.text = CDataMgr.GetText(7382);
        }
    }

    void OnOKBtnClick()
    {
        switch (mChoosedTimeType)
        {
            // With no option picked, OK behaves exactly like the countdown running out.
            case TimeType.TimeNone:
                TimeOver();
                break;
            case TimeType.TimeLess:
                // The left box sends 0 and the right box sends 1; the dialog stays open until
                // OnTimeBuy receives the reply.
                CClientSendMessage.SendSceneThroughBuyTime(0);
                break;
            case TimeType.TimeMore:
                CClientSendMessage.SendSceneThroughBuyTime(1);
                break;
        }
    }

    private void TimeOver()
    {
        SceneControl.mSelf.ResumePause();
        DestroySelf();
    }

    private void DestroySelf()
    {
        SceneControl.mSelf.SceneThroughBuyTimeController.IsBuyingTime = false;
        Destroy(gameObject);
    }

    private void UpdateSlider()
    {
        // Worked example: with a total of 30 and 12.4 remaining, the slider shows 0.413 and the
        // label shows 13.
        mSlider.sliderValue = mCurTime / mTotalTime;
        mTimeCountLabel.text = string.Format(CDataMgr.GetText(41033), Mathf.CeilToInt(mCurTime));
    }
}
