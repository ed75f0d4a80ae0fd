/*
 * Award popup that shows a title, content and a countdown label. PutData2UI fills the labels and
 * starts the countdown, which Update lowers each frame while refreshing the label. Disabling the
 * object or receiving a TweenColorEnd message destroys it.
 */
using UnityEngine;

public class UIAwardBox : MonoBehaviour
{
    /// <summary>
    /// 界面消失倒计时,间隔时间由外部传入。
    /// </summary>
    public float tick_time = 0.0f;
    bool disappear = false;

    public UILabel m_labelTitle;
    public UILabel m_labelAwardContent;
    public UILabel m_labelAutoCloseDesc;

    public void Start()
    {
        FreshUICloseDesc();
    }

    private void OnDisable()
    {
        GameObject.Destroy(this.gameObject);
    }

    //接收TweenColor播放结束消息
    private void TweenColorEnd()
    {
        GameObject.Destroy(this.gameObject);
    }

    public void PutData2UI(string title,string txt,float interval_forclosehint)
    {
        m_labelTitle.text = title;
        m_labelAwardContent.text = txt;
        tick_time = interval_forclosehint;

        disappear = true;
    }


    void FreshUICloseDesc()
    {
        string desc = string.Empty;
        // Seconds are truncated, not rounded: 2.7 remaining shows as 2.
        desc = string.Format(CDataMgr.GetText(7003), (int)tick_time);
        m_labelAutoCloseDesc.text = desc;
    }

    void Update()
    {
        if (disappear)
        {
            tick_time -= Time.deltaTime;

            // Once the time reaches zero the label keeps its last value.
            if (tick_time > 0)
            {
                FreshUICloseDesc();
            }
        }
    }
}
