/*
 * Drives an on-screen counter panel that shows either a count as current, separator and total, or
 * a timer as minutes, seconds and hundredths, all written as bitmap-font glyph strings.
 * TransNumToString maps the digits, through m_Nums for the count and m_TimeNums for the time. The
 * Visible property positions the panel under the top of the 2D camera view and switches all three
 * renderers together. The Display methods therefore set it first and then hide the renderers their
 * mode does not use.
 */
using UnityEngine;

public class ScenePlayEffect : MonoBehaviour {

    public EasyMotion2D.BitmapFontTextRenderer FontNum;

    public EasyMotion2D.SpriteRenderer KilledSp;
    public EasyMotion2D.BitmapFontTextRenderer FontTime;
    string m_sTotalNum;
    string[] m_TimeNums = new string[] { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9" };
    /// <summary>
    /// Count digits use letters, so 0 maps to "a" and 9 to "j".
    /// </summary>
    string[] m_Nums = new string[] { "a", "b", "c", "d", "e", "f", "g", "h", "i", "j" };

    string m_sFenGe1 = "k";
    string m_sFenGe2 = "c";
    string m_sFenGe3 = "d";
    EasyMotion2D.Camera2D m_Camera2d;



    public void DisplayAttack(int totalNum)
    {
        Visible = true;
        // Values under 10 get an "a", the zero glyph, in front, so 7 becomes "ah".
        if (totalNum < 10)
        {
            m_sTotalNum = "a" + TransNumToString(totalNum, m_Nums);
        }
        else
        {
            m_sTotalNum = TransNumToString(totalNum, m_Nums);
        }

        SetAttackNum(0);

        FontTime.visible = false;
    }

    public void SetAttackNum(int num)
    {
        string sNum = string.Empty;

        if (num < 10)
        {
            sNum = "a" + TransNumToString(num, m_Nums);
        }
        else
        {
            sNum = TransNumToString(num, m_Nums);
        }

        if (FontNum != null)
        {
            // For num 3 and total 12 this gives "ad" + "k" + "bc", that is "adkbc".
            FontNum.text = sNum + m_sFenGe1 + m_sTotalNum;
        }
    }

    public void DisplayTime(float time, int totalNum)
    {
        Visible = true;
        SetTime(time);
        if (totalNum < 10)
        {
            m_sTotalNum = "a" + TransNumToString(totalNum, m_Nums);
        }
        else
        {
            m_sTotalNum = TransNumToString(totalNum, m_Nums);
        }

        SetAttackNum(0);


        // Visible turned all renderers on, so the count parts are hidden here, though SetAttackNum
        // still wrote their text.
        FontNum.visible = false;
        KilledSp.visible = false;
    }

    public void DisplayTime(float time)
    {
        Visible = true;
        SetTime(time);
        FontNum.visible = false;
        KilledSp.visible = false;
    }

    public void SetTime(float time)
    {
        if (FontTime != null)
        {
            // For time 75.5 this gives 75500 ms, so 1 minute, 15 seconds and 500 ms, written below
            // as "01c15d50".
            int dwTime = (int)(time * 1000);
            int dwmin = dwTime / 60000;
            int dwsec = (dwTime % 60000) / 1000;
            int dwms = (dwTime % 60000) % 1000;

            string sTime = string.Empty;

            if (dwmin < 10)
            {
                sTime += "0" + TransNumToString(dwmin, m_TimeNums) + m_sFenGe2;
            }
            else
            {
                sTime += TransNumToString(dwmin, m_TimeNums) + m_sFenGe2;
            }

            if (dwsec < 10)
            {
                sTime += "0" + TransNumToString(dwsec, m_TimeNums) + m_sFenGe3;
            }
            else
            {
                sTime += TransNumToString(dwsec, m_TimeNums) + m_sFenGe3;
            }

            // Cut to hundredths, so 456 becomes 45 and 50 becomes 05.
            dwms = dwms / 10;
            if (dwms < 10)
            {
                sTime += "0" + TransNumToString(dwms, m_TimeNums);
            }
            else
            {
                sTime += TransNumToString(dwms, m_TimeNums);
            }

            FontTime.text = sTime;
        }
    }

    /// <summary>
    /// Builds the digits from least to most significant, prepending each one; 305 gives "f", then
    /// "af", then "daf". num must be zero or more, because a negative digit indexes outside the
    /// array.
    /// </summary>
    private string TransNumToString(int num, string[] values)
    {
        if (values != null)
        {
            string text = values[num % 10];
            for (int tmp = num / 10; 0 != tmp; tmp /= 10)
            {
                text = values[tmp % 10] + text;
            }
            return text;
        }
        return null;
    }

    public bool Visible
    {
        get
        {
            return gameObject.activeSelf;
        }

        set
        {
            // Position and renderer flags change only when the active state actually changes.
            if (value != gameObject.activeSelf)
            {
                if (m_Camera2d == null)
                {
                    m_Camera2d = GameObject.Find("Camera2D").GetComponent<EasyMotion2D.Camera2D>();
                }
                if (m_Camera2d != null)
                {
                    Vector3 position = transform.position;
                    position.y = m_Camera2d.transform.position.y + m_Camera2d.screenHeight / 2 - 40;
                    transform.position = position;
                }
                FontNum.visible = value;
                KilledSp.visible = value;
                FontTime.visible = value;
                gameObject.SetActive(value);
            }
        }
    }
}
