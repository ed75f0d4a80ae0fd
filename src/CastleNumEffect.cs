/*
 * Shows two counters, pass of total and group of total, on bitmap-font renderers, mapping each
 * digit through its own string table. Displaying either counter makes the object visible first,
 * which places it relative to the 2D camera.
 */
using UnityEngine;
using EasyMotion2D;

public class CastleNumEffect : MonoBehaviour
{
    public BitmapFontTextRenderer PassNum;
    public SpriteRenderer PassSp;
    public BitmapFontTextRenderer GroupNum;
    public SpriteRenderer GroupSp;

    /// <summary>
    /// Looked up by name on the first visibility change and reused after that.
    /// </summary>
    private Camera2D m_Camera2d = null;

    private string[] m_GroupNums = { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9" };
    private string[] m_Nums = { "a", "b", "c", "d", "e", "f", "g", "h", "i", "j" };

    private string mFenHao1 = "k";
    private string mFenHao2 = "e";

    public bool Visible
    {
        get { return this.gameObject.activeSelf; }
        set
        {
            // Only a real change repositions and toggles the renderers, so setting the same value
            // again does nothing.
            if (value != gameObject.activeSelf)
            {
                if (m_Camera2d == null)
                {
                    m_Camera2d = GameObject.Find("Camera2D").GetComponent<Camera2D>();
                }

                if (m_Camera2d != null)
                {
                    Vector3 pos = this.transform.position;
                    // Placed 50 units left of the camera and 80 units below a point half the
                    // screen height above it.
                    pos.x = m_Camera2d.transform.position.x - 50;
                    pos.y = m_Camera2d.transform.position.y + m_Camera2d.screenHeight / 2.0f - 80;
                    this.transform.position = pos;
                }

                PassNum.visible = value;
                PassSp.visible = value;
                GroupNum.visible = value;
                GroupSp.visible = value;
                gameObject.SetActive(value);
            }
        }
    }

    public void DisPlayPassEffect(int pass, int totle)
    {
        if (!Visible)
        {
            Visible = true;
        }

        string sPass = string.Empty;
        // Values below 10 get a leading "a", which is m_Nums[0], so each side has at least two
        // symbols; for example, pass 7 of total 12 gives "ah" + "k" + "bc".
        if (pass < 10)
            sPass = "a" + TransNumToString(pass, m_Nums);
        else
            sPass = TransNumToString(pass, m_Nums);
        string sTotle = string.Empty;
        if (totle < 10)
            sTotle = "a" + TransNumToString(totle, m_Nums);
        else
            sTotle = TransNumToString(totle, m_Nums);
        if (PassNum != null)
            PassNum.text = sPass + mFenHao1 + sTotle;
    }

    public void DisPlayGroupEffect(int group, int totle)
    {
        if (!Visible)
        {
            Visible = true;
        }

        string sGroup = string.Empty;
        // Padded the same way with "0" and joined by mFenHao2; group 3 of 15 gives "03e15".
        if (group < 10)
            sGroup = "0" + TransNumToString(group, m_GroupNums);
        else
            sGroup = TransNumToString(group, m_GroupNums);
        string sTotle = string.Empty;
        if (totle < 10)
            sTotle = "0" + TransNumToString(totle, m_GroupNums);
        else
            sTotle = TransNumToString(totle, m_GroupNums);
        if(GroupNum != null)
            GroupNum.text = sGroup + mFenHao2 + sTotle;
    }

    /// <summary>
    /// Builds the base-10 digits from least to most significant by prepending values[digit]; 123
    /// yields values[1]+values[2]+values[3], zero yields values[0], and a null table returns null.
    /// </summary>
    private string TransNumToString(int num, string[] values)
    {
        if (values != null)
        {
            string ret = values[num % 10];

            for (int o = num / 10; o != 0; o = o / 10)
            {
                ret = values[o % 10] + ret;
            }

            return ret;
        }
        return null;
    }
}
