/*
 * Shows a cooldown on the field boss line-change button: a fill that drains as time passes, and a
 * collider that stays off until the cooldown ends. The elapsed time starts from the boss manager's
 * value. A client event resets it to the total minus the remaining seconds it reports.
 */
using UnityEngine;

public class UIFieldBossChangeLineButton : MonoBehaviour
{
    public UIFilledSprite FilledSprite;
    public UILabel LineLabel;

    private int mTotalCD;
    private float mCurTiming;

    void Awake()
    {
        LineLabel.text = string.Format(CDataMgr.GetText(47132), CDataMgr.FieldBossConfig.GetData<string>(Client.FieldBossMgr.SceneLineId,
            WDB_FiledBossConfig.SceneName));
        mTotalCD = CDataMgr.GameConfig.GetData<int>(223, WDB_GameConfig.Param);
        mCurTiming = Client.FieldBossMgr.ChangeLineCD;
        Update_Impl();
        Singleton<Client>.Instance.FieldBossChangeLineCDChange += new Client.OnFieldBossChangeLineCDChange(OnFieldBossChangeLineCDChange);
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.FieldBossChangeLineCDChange -= new Client.OnFieldBossChangeLineCDChange(OnFieldBossChangeLineCDChange);
    }

    void Update()
    {
        // While elapsed time has not passed the total, it keeps advancing and clicks stay off;
        // e.g. a total of 30 with 12 elapsed gives a fill of 0.6.
        if (mCurTiming <= mTotalCD)
        {
            Update_Impl();
            if (collider.enabled)
                collider.enabled = false;
        }
        else
        {
            if (!collider.enabled)
                collider.enabled = true;
        }
    }

    private void Update_Impl()
    {
        mCurTiming += Time.deltaTime;
        FilledSprite.fillAmount = 1 - mCurTiming / mTotalCD;
    }

    private void OnFieldBossChangeLineCDChange(int time)
    {
        mCurTiming = mTotalCD - time;
        Update_Impl();
    }
}
