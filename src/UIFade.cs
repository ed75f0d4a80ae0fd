/*
 * Fades every child UIWidget in, keeps them visible for a set time, then fades them out. The end
 * is reported with a TweenColorEnd message to its own GameObject. ShowUI starts the fade-in and
 * re-arms the visible timer. Update starts the fade-out when that timer runs out, and each
 * widget's finished tween calls back into OneWidgetTweenColorEnd.
 */
using UnityEngine;

/// <summary>
/// 用于控制一些Widget的消失，
/// 
/// </summary>
public class UIFade : MonoBehaviour
{
    public float m_KeepVisableInterval = 2.0f;
    public float m_FadeInInterval = 1.0f;
    public float m_FadeOutInterval = 3.0f;

    bool disappear = false;

    private int m_AllWidgetCnt = 0;
    private int m_CurVisiableWidgetCnt = 0;
    private float m_CurrentVisable = 0.0f;



    public void ShowUI()
    {
        // A repeat call during the visible phase only resets the timer and does not restart the
        // fade-in.
        if (!disappear)
        {
            StartGOAlpha(0.0f, 1.0f, m_FadeInInterval);
        }
        
        disappear = true;
        m_CurrentVisable = m_KeepVisableInterval;
    }

    public void SetTime(float inTime, float keepVis, float outTime)
    {
        m_FadeInInterval = inTime;
        m_KeepVisableInterval = keepVis;
        m_FadeOutInterval = outTime;
    }

    void Update()
    {
        if (disappear)
        {
            m_CurrentVisable -= Time.deltaTime;

            if (m_CurrentVisable <= 0)
            {
                StartGOAlpha(1.0f, 0.0f, m_FadeOutInterval);
                disappear = false;
            }
        }
    }

    void OneWidgetTweenColorEnd(TweenColor tc)
    {
        if (tc.to.a == 1.0f)
        {
            m_CurVisiableWidgetCnt++;
        }
        else
        {
            m_CurVisiableWidgetCnt--;
        }

        // Counts finished widgets: with three widgets a fade-in raises the count to 3, and the
        // fade-out lowers it back to 0, at which point the message goes out.
        if (m_CurVisiableWidgetCnt <= 0)
        {
            gameObject.SendMessage("TweenColorEnd",SendMessageOptions.DontRequireReceiver);
        }
    }



    /// <summary>
    /// Each widget's alpha is set to sa right away, so the tween starts from it even if the widget
    /// was at another alpha.
    /// </summary>
    void StartGOAlpha(float sa, float ea, float duration)
    {
        UIWidget[] widgets = gameObject.GetComponentsInChildren<UIWidget>();

        foreach (var wd in widgets)
        {
            var color = wd.color;
            color.a = sa;
            wd.color = color;

            var color2 = wd.color;
            color2.a = ea;
            TweenColor tc = TweenColor.Begin(wd.gameObject, duration, color2);
            tc.callWhenFinished = "OneWidgetTweenColorEnd";
            tc.eventReceiver = this.gameObject;
        }
    }
}
