/*
 * Fills the passive skill icon grid from the role's passive skill data, and scrolls the icon
 * parent with a spring so a chosen skill's row comes into view. Enabling refreshes the grid,
 * selects the first icon and subscribes to level and skill updates, which trigger further
 * refreshes; disabling unsubscribes. Each refresh gives every icon a running index and counts the
 * filled icons. The scroll target uses both, measured from the parent's first recorded y.
 */
using UnityEngine;

public class SkillPassivePageController : MonoBehaviour {

    const float RowHeight = 106; // 106为基本被动技能间高度
    const int RowCountPerPage = 3;
    const int SkillCountPerRow = 4;
    public GameObject iconsParent;
    public SkillPassiveCollectGroup[] skills;
    int mSkillsCount;
    float mStartPos;
    /// <summary>
    /// Set once so that mStartPos keeps the parent's first local y; a later enable would otherwise
    /// read a y that a spring has already moved.
    /// </summary>
    bool mStartPosCaptured;

    public static Color arrow_disable_color = new Color(0.25f, 0.25f, 0.25f, 1.0f);
    public static Color arrow_normal_color = Color.white;

    void OnEnable()
    {
        if (!mStartPosCaptured)
        {
            mStartPos = iconsParent.transform.localPosition.y;
            mStartPosCaptured = true;
        }
        OnEnterResp();

        Client.Instance.ExpLevelChanged += OnExpLevelChanged;
        Client.Instance.SkillDataUpdate += OnSkillDataUpdate;
    }

    void OnDisable()
    {
        Client.Instance.ExpLevelChanged -= OnExpLevelChanged;
        Client.Instance.SkillDataUpdate -= OnSkillDataUpdate;
    }

    void RefreshAll()
    {
        InitSkills();
    }

    void InitSkills()
    {
        // Counts only slots that received data; CalculateSprintTargetPos derives the row count
        // from this number.
        mSkillsCount = 0;

        for (int page_index = 0; page_index < skills.Length; page_index++)
        {
            SkillPassiveCollectGroup group = skills[page_index];

            for (int skill_index = 0; skill_index < group.skill_line.Length; skill_index++)
            {
                RoleSkillData skill_data = Client.RoleSkills.GetSkillPassiveData(page_index, skill_index);

                if (skill_data != null)
                {
                    group.skill_line[skill_index].skillId = skill_data.GetID();
                    group.skill_line[skill_index].icon.SetIcon(skill_data);
                    // Running index across pages. For example, page 1 with 8 slots and slot 2
                    // gives 10, which FocuOnChoosedIcon turns into row 10 / 4 = 2.
                    group.skill_line[skill_index].index = page_index * group.skill_line.Length + skill_index;

                    UISprite arrow = group.skill_line[skill_index].arrow;
                    if (arrow != null)
                        arrow.color = skill_data.CanIconDisplay() ? arrow_normal_color : arrow_disable_color;

                    mSkillsCount++;
                }
            }
        }
    }

    void OnEnterResp()
    {
        RefreshAll();
        skills[0].skill_line[0].icon.gameObject.SendMessage("OnChooseButton", SendMessageOptions.DontRequireReceiver);
    }

    void OnExpLevelChanged(bool levelup)
    {
        if (levelup)
        {
            RefreshAll();
        }
    }

    void OnSkillDataUpdate(int skill_index)
    {
        RefreshAll();
    }

    /// <summary>
    /// 人物点击聊天栏里的技能链接，进来打开技能界面。
    /// </summary>
    void SetUIOpenData(object skillID)
    {
        // The argument must be a boxed int or the cast throws. Every matching icon is chosen and
        // focused, so the last match decides the scroll.
        int web_skill_id = (int)skillID;
        for (int thePage = 0; thePage < skills.Length; thePage++)
        {
            for (int itheLine = 0; itheLine < skills[thePage].skill_line.Length; itheLine++)
            {
                if (skills[thePage].skill_line[itheLine].skillId == web_skill_id)
                {
                    skills[thePage].skill_line[itheLine].icon.gameObject.SendMessage("OnChooseButton", SendMessageOptions.DontRequireReceiver);
                    FocuOnChoosedIcon(skills[thePage].skill_line[itheLine].index);
                }
            }
        }
    }

    void FocuOnChoosedIcon(int skillIndex)
    {
        Vector3 pos = CalculateSprintTargetPos(skillIndex / SkillCountPerRow);
        SpringPosition sp = SpringPosition.Begin(iconsParent, pos, 10);
        sp.ignoreTimeScale = true;
        sp.worldSpace = false;
    }

    Vector3 CalculateSprintTargetPos(int rowIndex)
    {
        Vector3 v = Vector3.zero;
        int firstRowCount = 2;
        // Example with 20 filled icons: rowCount is 5, so rows 0 and 1 keep mStartPos, row 2
        // (below 5 - 2) moves up one RowHeight, and rows 3 and 4 clamp to mStartPos + 2 * 106.
        int rowCount = Mathf.CeilToInt((float)mSkillsCount / SkillCountPerRow);

        if (rowIndex < firstRowCount)
        {
            v.y = mStartPos;
        }
        else if (rowIndex < rowCount - firstRowCount)
        {
            v.y = mStartPos + (rowIndex - firstRowCount + 1) * RowHeight;
        }
        else
        {
            v.y = mStartPos + (rowCount - firstRowCount - 1) * RowHeight;
        }

        return v;
    }
}
