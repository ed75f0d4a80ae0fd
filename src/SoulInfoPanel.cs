/*
 * Shows a popup describing one ghost. SetMonsterInfo builds a CItem from the ghost id, fills the
 * name, star row, skill and effect lines, unlocked attribute labels and recommended combat, then
 * positions the lower section and stretches the border to fit. OnEnable clamps the panel's local
 * position so its fixed 463×500 box stays inside a screen-sized area centred on the origin.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoulInfoPanel : MonoBehaviour
{
    public Camera UICam;
    public UILabel m_monsterName;
    public UILabel m_skillLabel;
    public UILabel[] m_effectLabel;
    public UILabel m_colorLabel;
    public UILabel[] m_propertys;
    public Transform m_downPart;
    public Transform m_border;
    public UILabel m_PropertyNone;
    public GameObject[] Stars;
    public UILabel RecomFightLbl;
    public UILabel RecomFightLblNum;

    int mWidth = 463;
    int mHeight = 500;

    /// <summary>
    /// Integer arithmetic is used throughout. Example: a 1280-wide screen with x = 500 gives 500 +
    /// 231 &gt; 640, so x becomes (1280 − 463) / 2 = 408.
    /// </summary>
    void SetPos()
    {
        float x = gameObject.transform.localPosition.x;
        float y = gameObject.transform.localPosition.y;
        float z = gameObject.transform.localPosition.z;

        //表单右边屏幕外
        if (x + mWidth / 2 > Screen.width / 2)
        {
            x = (Screen.width - mWidth) / 2;
        }
        //表单上面屏幕外
        if (y + mHeight / 2 > Screen.height / 2)
        {
            y = (Screen.height - mHeight) / 2;
        }
        //表单左边屏幕外
        if (x - mWidth / 2 < -Screen.width / 2)
        {
            x = (-Screen.width + mWidth) / 2;
        }
        //表单下边屏幕外
        if (y - mHeight / 2 < -Screen.height / 2)
        {
            y = (-Screen.height + mHeight) / 2;
        }

        gameObject.transform.localPosition = new Vector3(x, y, z);
    }

    void OnEnable()
    {
        SetPos();
    }

    public void SetMonsterInfo(int ghostID, int level = -1, bool IsShowCombat = true)
    {
        int lastY = 35;
        CItem item = new CItem();
        item.Init(ghostID, 0);
        //设置怪物星星
        int starNum = item.ConstGhost.GetStarNum();
        int maxStarNum = item.ConstGhost.GetMaxStarNum();
        string mainColor = WDB_GhostColor.GetGhostTameColor(starNum);
        string skillColor = WDB_GhostColor.GetSkillColorName(starNum);
        int abilityId = item.ConstGhost.GetAbilityID();
        // Stars up to the maximum star count are shown; starNum only chooses the text colours.
        for (int i = 0; i < Stars.Length; ++i)
        {
            if (i < maxStarNum)
            {
                GameObjectOperator.SetGameObjectActive(Stars[i]);
            }
            else
            {
                Stars[i].SetActive(false);
            }
        }

        //设置怪物品质颜色
        Color curColor = ColorOperation.GetNameColorByQuality(item.ConstGhost.GetQualityLevel());

        m_monsterName.text = item.ConstGhost.GetName();
        m_monsterName.color = curColor;
        //设置技能字段
        m_skillLabel.text = string.Format("[{0}]{1}{2}[-]", mainColor,item.ConstGhost.GetSkillName(),skillColor);
        List<string> attrList = Client.GhostMar.GetSkillEffectList(item.ConstGhost.GetID(), false);
        for (int i = 0; i < m_effectLabel.Length; ++i)
        {
            if (i < attrList.Count)
            {
                m_effectLabel[i].gameObject.SetActive(true);
                m_effectLabel[i].text = string.Format("[{0}]{1}[-]", mainColor, attrList[i]);
            }
            else
            {
                m_effectLabel[i].gameObject.SetActive(false);
            }
        }
        UILabel l;
        int yu = 0;
        // With more than two effect lines, layout anchors on m_effectLabel[3] plus extra spacing
        // yu, which requires at least four effect labels. Otherwise, it anchors on the first
        // label.
        if (attrList.Count >2)
        {
            l = m_effectLabel[3];
            yu = l.lineSpacingY + 15;
        }
        else
        {
            l = m_effectLabel[0];
        }
        //设置能力值
        level = item.MutableGhost.Level;
        int LevelId = item.ConstGhost.GetAbilityID();
        SoulLevel sl = Client.GhostMar.GetSoulLevel(LevelId, level, item.ConstGhost.GetQualityLevel(),item.MutableGhost.BreakLevel,false);
        if (sl != null)
        {
            // Fills the first seven property labels from sl.AttrId. When sl is null, those labels
            // keep their previous text.
            for (int i = 0; i < 7; ++i)
            {
                m_propertys[i].text = CDataMgr.MBuffers.GetData<string>(sl.AttrId[i], WDB_MBuffer.EasyName);
            }
        }
        Vector3 position = Vector3.zero;

        // The anchor label's height is its relative height times the font size, rounded. The lower
        // section starts below it, and moves 30 further down when there are more than four effect
        // lines.
        int height = Mathf.RoundToInt(l.relativeSize.y * l.FontSize);
        position.y = l.transform.localPosition.y - height + l.lineSpacingY;
        if (attrList.Count > 4)
        {
            position.y -= 30;
        }
        m_downPart.localPosition = position;
        //根据已开放的属性来设置隐藏和位置
        int num = 0;
        for (int i = 0; i < m_propertys.Length; ++i)
        {
            if (!Client.GhostMar.IsAttrAdvanced(i, LevelId))
            {
                m_propertys[i].enabled = false;
            }
            else
            {
                m_propertys[i].enabled = true;
                Vector3 attriPosition = Vector3.zero;
                // Visible attributes form a two-column grid with rows 35 apart: num 0 → (0, −30),
                // 1 → (80, −30), 2 → (0, −65). lastY keeps the depth of the last row placed.
                attriPosition.x = (num % 2) * 80;
                attriPosition.y = (-30) - (num / 2) * 35;
                m_propertys[i].transform.localPosition = attriPosition;
                num++;
                lastY = Mathf.Abs((int)attriPosition.y);
            }
        }
        if (IsShowCombat)
        {
            RecomFightLblNum.gameObject.SetActive(true);
            RecomFightLbl.gameObject.SetActive(true);
            RecomFightLblNum.text = item.ConstGhost.GetRecommenedCombat().ToString();
            // Puts the combat line one row below the last attribute row. For example, num 3 gives
            // −30 − 35 − 35 = −100, and num 0 gives −65 because (−1)/2 is 0 in C#.
            int tempY = (-30) - (num - 1) / 2 * 35 - 35;
            RecomFightLbl.transform.localPosition = new Vector3(RecomFightLbl.transform.localPosition.x, tempY, 0);
            RecomFightLblNum.transform.localPosition = new Vector3(RecomFightLblNum.transform.localPosition.x, tempY, 0);
        }
        else
        {
            RecomFightLblNum.gameObject.SetActive(false);
            RecomFightLbl.gameObject.SetActive(false);
        }
        
        // Shown only when no attribute is unlocked.
        m_PropertyNone.enabled = num == 0;
        //修改边框
        m_border.localScale = new Vector3(m_border.localScale.x, 180 + lastY + height + l.lineSpacingY + yu, 0);
    }

    /// <summary>
    /// Tests bit i of status. Example: i = 2, status = 5 (binary 101) gives 4 &amp; 5 = 4, which is
    /// greater than 0, so the result is true.
    /// </summary>
    bool CheckFlag(int i, int status)
    {
        int d = 0x1 << i;
        int a = d & status;
        return a > 0;
    }

    void OnCloseInfo()
    {
        gameObject.SetActive(false);
    }
}
