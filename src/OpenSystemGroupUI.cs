/*
 * DamageBarUI shows one value as a fraction of a total: it sets a slider, writes a label with an
 * optional floored percentage, and can shift that label over the filled part. DamageUI adds
 * physical, magic and stunt damage together. It then passes that sum as the denominator to each
 * bar, so the total bar is always full unless the sum is zero. DamagePanleUI fills two DamageUI
 * blocks, one for its own side and one for the other side. For each block it sets localized
 * captions and then the values.
 */
using UnityEngine;

public class DamageBarUI : MonoBehaviour 
{
    public UISlider m_Bar;
    public UILabel m_Label;
    public bool m_DisplayPercent = true;
    public bool m_Auto = true;

    public void SetValue(int total, int value)
    {
        float f = 0.0f;
        // With a zero total the fraction stays 0, so the bar is empty and the label shows the raw
        // value with 0%.
        if (total != 0)
        {
            f = (float)value / (float)total;
        }

        int barLength = 0;
        if (m_Bar != null)
        {
            m_Bar.rawValue = f;
            // This is the filled length in bar units. For example, a fullSize.x of 200 and f of
            // 0.25 gives 50.
            barLength = (int)(m_Bar.fullSize.x * f);
        }

        if (m_Label != null)
        {
            string strInfo = value.ToString();
            if (m_DisplayPercent)
            {
                // The percentage is floored. For example, value 64 of total 250 gives f 0.256 and
                // the label "64(25%)".
                strInfo += "(" + Mathf.Floor(f * 100.0f) + "%)";
            }

            m_Label.text = strInfo;

            Vector3 localPosition = m_Label.transform.localPosition;
            // With m_Auto off, the label stays pinned at the bar's left edge.
            localPosition.x = 0;
            if (m_Auto)
            {
                // This centers the label within the filled part. The printed width is multiplied
                // by 24 and taken from barLength, then the result is halved. For example,
                // barLength 200 and width 3 give (200 − 72) / 2 = 64. A label wider than the fill
                // gives a negative value, which is clamped to 0.
                localPosition.x = (barLength - m_Label.font.CalculatePrintedSize(strInfo, 0, true, m_Label.FontSize).x * 24f)/2;
                if (localPosition.x < 0)
                {
                    localPosition.x = 0;
                }
            }
            m_Label.transform.localPosition = localPosition;
        }
    }

    public bool Visible
    {
        get
        {
            return gameObject.activeSelf;
        }
        set
        {
            gameObject.SetActive(value);
        }
    }
}

public class DamagePanleUI : MonoBehaviour
{
    public DamageUI m_OneselfDamage;//自己伤害信息
    public DamageUI m_DuiFangDamage;//对方伤害信息

    public void SetOneselfValue(int physicValue, int mageicValue, int stuntValue)
    {
        if (m_OneselfDamage != null)
        {
            // The captions come from the client text table. This side uses keys 113–116, and the
            // other side uses 117–120.
            m_OneselfDamage.m_TotalLabel.text = CDataMgr.GetText(EClientText.E_CT_113);
            m_OneselfDamage.m_PhysicalLabel.text = CDataMgr.GetText(EClientText.E_CT_114);
            m_OneselfDamage.m_MagicLabel.text = CDataMgr.GetText(EClientText.E_CT_115);
            m_OneselfDamage.m_StuntLabel.text = CDataMgr.GetText(EClientText.E_CT_116);
            m_OneselfDamage.SetValue(physicValue, mageicValue, stuntValue);
        }
    }

    public void SetDuiFangValue(int physicValue, int mageicValue, int stuntValue)
    {
        if (m_DuiFangDamage != null)
        {
            m_DuiFangDamage.m_TotalLabel.text = CDataMgr.GetText(EClientText.E_CT_117);
            m_DuiFangDamage.m_PhysicalLabel.text = CDataMgr.GetText(EClientText.E_CT_118);
            m_DuiFangDamage.m_MagicLabel.text = CDataMgr.GetText(EClientText.E_CT_119);
            m_DuiFangDamage.m_StuntLabel.text = CDataMgr.GetText(EClientText.E_CT_120);
            m_DuiFangDamage.SetValue(physicValue, mageicValue, stuntValue);
        }
    }

    public bool Visible
    {
        get
        {
            return gameObject.active;
        }
        set
        {
            gameObject.SetActive(value);
        }
    }
}

public class DamageUI : MonoBehaviour
{
    public DamageBarUI m_TotalBar;
    public UILabel m_TotalLabel;

    public DamageBarUI m_PhysicalBar;
    public UILabel m_PhysicalLabel;

    public DamageBarUI m_MagicBar;
    public UILabel m_MagicLabel;

    public DamageBarUI m_StuntBar;
    public UILabel m_StuntLabel;

    public void SetValue(int physicValue, int mageicValue, int stuntValue)
    {
        // Each bar divides by this shared sum, so the three part bars together fill one full bar.
        int total = physicValue + mageicValue + stuntValue;

        if (m_TotalBar != null)
        {
            // Passing the total as both arguments gives a fraction of 1, so this bar shows 100%.
            m_TotalBar.SetValue(total, total);
        }

        if (m_PhysicalBar != null)
        {
            m_PhysicalBar.SetValue(total, physicValue);
        }
        if (m_MagicBar != null)
        {
            m_MagicBar.SetValue(total, mageicValue);
        }
        if (m_StuntBar != null)
        {
            m_StuntBar.SetValue(total, stuntValue);
        }
    }

    public bool Visible
    {
        get
        {
            return gameObject.activeSelf;
        }
        set
        {
            gameObject.SetActive(value);
        }
    }
}
