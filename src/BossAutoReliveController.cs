/*
 * Shows a revive countdown after the player dies in a boss scene. Awake subscribes DeadCDFunc to
 * the client's boss death-cooldown event, and OpenUnNormalRelive calls it directly; each call sets
 * the remaining seconds, the texts and a full progress bar. Update then counts down by frame time
 * and shrinks the bar and the seconds label toward zero. If a call brings a cooldown of zero or
 * less, the close handler runs and the panel destroys itself. The type given to SetCloseHandler
 * chooses which text entries are shown.
 */
using UnityEngine;

/// <summary>
/// 镇妖界面的自动重生界面
/// </summary>
public class BossAutoReliveController : MonoBehaviour
{
    public UISlider m_Slider;
    public UILabel m_lblTime;
    public UILabel m_lblCost;
    public UILabel m_btnTitle;
    public UILabel m_Title;
    public UISprite m_CostIcon;

    private float m_CurrCdTime;
    private bool m_needRelive = false;
    private float m_step;

    public UIImageButton m_BtnSend;

    private OnCloseUI m_handler;

    ActivityBossManager.ActivityBossAutoReliveType m_currType;

    public delegate void OnCloseUI();

    void Awake()
    {
        Singleton<Client>.Instance.ActivityBossDeadCD += new Client.OnActivityBossDeadCD(DeadCDFunc);
    }

    void OnDestroy()
    {
        // A new delegate with the same target and method compares equal, so this removes the
        // handler added in Awake.
        Singleton<Client>.Instance.ActivityBossDeadCD -= new Client.OnActivityBossDeadCD(DeadCDFunc);
    }

    /// <summary>
    /// Call this before any cooldown of zero arrives, since DeadCDFunc then invokes m_handler.
    /// </summary>
    public void SetCloseHandler(OnCloseUI handler, ActivityBossManager.ActivityBossAutoReliveType type = ActivityBossManager.ActivityBossAutoReliveType.ENUM_AUTORELIVE_NORMAL)
    {
        m_handler = handler;
        m_currType = type;
    }

    public void OpenUnNormalRelive(int cd_time)
    {
        DeadCDFunc(cd_time);
    }

    //根据剩余时间设置进度条
    private void DeadCDFunc(int cd_time)
    {
        m_CurrCdTime = cd_time;

        if (m_currType == ActivityBossManager.ActivityBossAutoReliveType.ENUM_AUTORELIVE_UNNORMAL)
        {
            m_btnTitle.text = CDataMgr.GetText(41306); // 点击复活
        }
        else
        {
            m_btnTitle.text = CDataMgr.GetText(10522); // 点击复活
        }

        if (Client.CurrentScene.EBossSceneType == 1) // 世界BOSS
        {
            m_Title.text = CDataMgr.GetText(30100); // 战士，请振作起来！，再接再厉！
        }
        else if(Client.CurrentScene.EBossSceneType == 2) // 个人BOSS
        {
            m_Title.text = CDataMgr.GetText(30133); // 压力好大啊！，我要爆了！
        }

        if (cd_time > 0)
        {
            m_needRelive = true;
            // 还需要消耗几个宝石复活
            m_lblCost.text = string.Format("{0}", CPlayerConfig.ReLiveCoin);
            // The step turns seconds into bar fraction: with cd_time 10 the step is 0.1, so at 6
            // seconds left the bar reads 0.6.
            m_step = 1.0f / cd_time;
            SetSliderValue(1.0f);
        }
        else
        {
            m_handler();
            Destroy(gameObject);
        }
    }

    //在界面未销毁前反复执行
    void Update()
    {
        if (m_needRelive)
        {
            m_CurrCdTime -= Time.deltaTime;
            // Clamping to zero and stopping keeps the bar at exactly 0 and the label at 0 instead
            // of going negative.
            if (m_CurrCdTime <= 0)
            {
                m_needRelive = false;
                m_CurrCdTime = 0;
            }

            if (m_currType == ActivityBossManager.ActivityBossAutoReliveType.ENUM_AUTORELIVE_UNNORMAL)
            {
                // The cast truncates, so 2.7 seconds left shows as 2.
                m_lblTime.text = string.Format(CDataMgr.GetText(41305), (int)m_CurrCdTime); // {0}秒后自动返回
            }
            else
            {
                m_lblTime.text = string.Format(CDataMgr.GetText(30128), (int)m_CurrCdTime); // 等待 {0} 秒后将自动返回
            }

            SetSliderValue(m_step * m_CurrCdTime);
        }
    }

    private void SetSliderValue(float progress)
    {
        m_Slider.sliderValue = progress;
    }

    //宝石复活
    private void CostDiamondRelive()
    {
        CClientSendMessage.SendSceneRelive(Client.CurrentScene.ID);
        // The button is disabled after the request so that one relive is not sent twice.
        m_BtnSend.enable = false;
    }
}
