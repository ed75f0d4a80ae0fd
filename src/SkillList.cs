/*
 * Builds and holds a role's skills from the Skills and SkillTree tables. Active skills are grouped
 * per class into RoleActiveSkills. Constellation skills fill a 12×2 grid of head and follow-up
 * pairs, and mercenary and fairy skills sit in flat lists. Init(profession) must run first: it
 * fills the fairy list, rebuilds the classes, links each skill to its prerequisite in the same
 * class and fills the grid. SetSkillInfo then applies stored level and slot values to the matching
 * objects. The remaining methods search these structures by ID or flat index, or gather equipped
 * skills (skillPos other than -1) into ArrayLists of GameUseableSkill.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;


/// <summary>
/// Wrapper put into the ArrayLists returned by the Get...ToGame methods; it holds a reference to
/// the live skill object.
/// </summary>
public class GameUseableSkill
{
    public RoleSkillData skill;
}

/// <summary>
/// One skill class and its sub-skills, kept in skill-table row order.
/// </summary>
public class RoleActiveSkills
{
    public int skillClass;
    public List<RoleSkillData> subSkills = new List<RoleSkillData>();

    /// <summary>
    /// Highest ID among sub-skills with a level above 0. Returns -1 when there are none or the list
    /// is empty.
    /// </summary>
    public int GetLastSkillID()
    {
        int count = subSkills.Count;
        if (count > 0)
        {
            int skillID = -1;
            for (int i = 0; i < count; i++)
            {
                if (subSkills[i].GetID() > skillID && (int)subSkills[i].skill_level > 0)
                {
                    skillID = subSkills[i].GetID();
                }
            }
            return skillID;
        }
        return -1;
    }

    /// <summary>
    /// Returns skillPos + 1 of the last equipped sub-skill in list order, not of the highest slot,
    /// or 0 when none is equipped. Slots 0 then 2 in order give 3.
    /// </summary>
    public int GetUseSkillBtn()
    {
        int count = subSkills.Count;
        int Num = 0;

        for (int i = 0; i < count; i++)
        {
            if (subSkills[i].skillPos != -1)
            {
                Num = subSkills[i].skillPos + 1;
            }

        }
        return Num;
    }
}

public class SkillList
{
    /// <summary>
    /// Init returns false unless exactly this many head and follow-up constellation rows exist for
    /// the profession.
    /// </summary>
    public static readonly int MAX_SKILLPASSIVES_GROUPS     = 12;  //SkillPassive的最大组数
    public static readonly int MAX_SKILLPASSIVES_PERCOUNT   = 2;  //每组的最大个数
    /// <summary>
    /// 星座技能等非主动技能按组存入该成员里面；
    /// 每组的首位存放该组的首个技能，第二位存放以首个技能为前置的技能
    /// </summary>
    public RoleSkillData[,] skill_passives = new RoleSkillData[MAX_SKILLPASSIVES_GROUPS, MAX_SKILLPASSIVES_PERCOUNT];
    /// <summary>
    /// One entry per class from 1 to skillType; index i holds class i + 1 after Init.
    /// </summary>
    List<RoleActiveSkills> skills = new List<RoleActiveSkills>();
    /// <summary>
    /// Largest SkillClass found in the SkillTree. It is only ever raised, never reset.
    /// </summary>
    int skillType;
    /// <summary>
    /// Starts at -1, which IsThereSkillCanBeLearn treats like 0: nothing can be learned.
    /// </summary>
    private int m_SkillCount = -1;
    /// <summary>
    /// Reset by Init and SkillReset to the first skill of the first class.
    /// </summary>
    private int m_SelectSkillID = 1;
    private int m_SelectSkillClassID;
    private int m_UseSkillNum;

    List<RoleSkillData> mercenarySkills = new List<RoleSkillData>();

    List<RoleSkillData> fairySkills = new List<RoleSkillData>();

    public List<RoleActiveSkills> Skills
    {
        get { return skills; }
        set { skills = value; }
    }

    public List<RoleSkillData> MercenarySkills
    {
        get { return mercenarySkills; }
        set { mercenarySkills = value; }
    }

    public List<RoleSkillData> FairySkills
    {
        get { return fairySkills; }
        set { fairySkills = value; }
    }

    public int SkillCount
    {
        get { return m_SkillCount; }
        set { m_SkillCount = value; }
    }

    public int CacheSkillCount
    {
        get;
        set;
    }

    public int SelectSkillID
    {
        get { return m_SelectSkillID; }
        set { m_SelectSkillID = value; }
    }
    public int SelectSkillClassID
    {
        get { return m_SelectSkillClassID; }
        set { m_SelectSkillClassID = value; }
    }
    public int UseSkillNum
    {
        get { return m_UseSkillNum; }
        set { m_UseSkillNum = value; }
    }

    /// <summary>
    /// Empties the classes and the constellation grid; mercenary and fairy lists are untouched.
    /// </summary>
    public void Clear()
    {
        skills.Clear();

        for (int i = 0; i < MAX_SKILLPASSIVES_GROUPS; ++i)
        {
            for (int j = 0; j < MAX_SKILLPASSIVES_PERCOUNT; ++j)
            {
                skill_passives[i, j] = null;
            }
        }
    }

    /// <summary>
    /// 检查技能列表中是否有技能可以领悟
    /// </summary>
    /// <returns>True：有可以领悟的技能</returns>
    public bool IsThereSkillCanBeLearn()
    {
        // The count is read from the Client.RoleSkills instance, not from this object. It returns
        // true as soon as any active sub-skill below its maximum costs no more than that count.
        int SkillCount = Client.RoleSkills.SkillCount;

        if (SkillCount <= 0) return false;
        for (int i = 0; i < Skills.Count; ++i)
        {
            List<RoleSkillData> list = Skills[i].subSkills;
            for (int j = 0; j < list.Count; j++)
            {
                if (!list[j].GotLimited() && SkillCount >= list[j].GetStudySpCost())
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Includes every equipped active skill, walking classes and then sub-skills in order.
    /// </summary>
    public ArrayList GetUsableSkillsToGame()
    {
        ArrayList list = new ArrayList();
        
        int count = skills.Count;
        for (int i = 0; i < count; i++)
        {
            int subsize = skills[i].subSkills.Count;
            for (int j = 0; j < subsize; j++)
            {
                if (skills[i].subSkills[j].skillPos != -1)
                {
                    GameUseableSkill gus = new GameUseableSkill();
                    gus.skill = skills[i].subSkills[j];
                    list.Add(gus);
                }
            }
        }
        
        return list;
    }

    /// <summary>
    /// Only mercenary skills with a slot are returned.
    /// </summary>
    public ArrayList GetUsableMercenarySkillsToGame()
    {
        ArrayList list = new ArrayList();

        int count = mercenarySkills.Count;
        for (int j = 0; j < count; j++)
        {
            if (mercenarySkills[j].skillPos != -1)
            {
                GameUseableSkill gus = new GameUseableSkill();
                gus.skill = mercenarySkills[j];
                list.Add(gus);
            }
        }

        return list;
    }

    /// <summary>
    /// Equipped fairy skills come first, then equipped active skills in class order.
    /// </summary>
    public ArrayList GetRoleAndFairySkillsToGame()
    {
        ArrayList list = new ArrayList();

        int count2 = fairySkills.Count;
        for (int k = 0; k < count2; k++)
        {
            if (fairySkills[k].skillPos != -1)
            {
                GameUseableSkill gus = new GameUseableSkill();
                gus.skill = fairySkills[k];
                list.Add(gus);
            }
        }


        int count = skills.Count;
        for (int i = 0; i < count; i++)
        {
            int subsize = skills[i].subSkills.Count;
            for (int j = 0; j < subsize; j++)
            {
                if (skills[i].subSkills[j].skillPos != -1)
                {
                    GameUseableSkill gus = new GameUseableSkill();
                    gus.skill = skills[i].subSkills[j];
                    list.Add(gus);
                }
            }
        }

        return list;
    }

    /// <summary>
    /// Only fairy skills with a slot are returned.
    /// </summary>
    public ArrayList GetUsableFairySkillsToGame()
    {
        ArrayList list = new ArrayList();

        int count = fairySkills.Count;
        for (int j = 0; j < count; j++)
        {
            if (fairySkills[j].skillPos != -1)
            {
                GameUseableSkill gus = new GameUseableSkill();
                gus.skill = fairySkills[j];
                list.Add(gus);
            }
        }

        return list;
    }

    private bool ContactContainsSkillId(string contact, int id)
    {
        // Every section must parse as an integer, or Convert.ToInt32 throws. "0;15" with id 0
        // returns true, and so does "15;0".
        string[] sections = contact.Split(';');
        if (sections.Length == 0) return false;
        foreach (string s in sections)
        {
            int sid = Convert.ToInt32(s);
            if (sid == id) return true;
        }
        return false;
    }

    /// <summary>
    /// 检查主动技能栏是否满了
    /// </summary>
    /// <returns>满了返回true，没满返回false</returns>
    public bool FullEquipSkill()
    {
        // True only when exactly four active sub-skills hold a slot.
        int count = 0;
        for (int i = 0; i < skills.Count; ++i)
        {
            for (int j = 0; j < skills[i].subSkills.Count; ++j)
            {
                if (skills[i].subSkills[j].skillPos != -1)
                {
                    count += 1;
                }
            }
        }
        return (count == 4);
    }

    /// <summary>
    /// The x-th active skill, counting the classes' sub-skills in order.
    /// </summary>
    public RoleSkillData GetSkillData(int x)
    {
        // Walks classes, subtracting each size until x falls inside one. With classes of 3 and 2
        // skills, x = 4 becomes 1 and returns the second class's second skill. A negative or too
        // large x gives null.
        for (int i = 0; i < skills.Count; ++i)
        {
            if (x >= 0 && x < skills[i].subSkills.Count)
            {
                return skills[i].subSkills[x];
            }
            x -= skills[i].subSkills.Count;
        }
        return null;
    }
    /// <summary>
    /// 返回非主动技能列表中的技能
    /// </summary>
    /// <param name="x">组的位置</param>
    /// <param name="y">组里的位置</param>
    /// <returns>技能或者null</returns>
    public RoleSkillData GetSkillPassiveData(int x, int y)
    {
        // Indexes outside the 12×2 grid give null instead of throwing.
        if (x >= 0 && x < MAX_SKILLPASSIVES_GROUPS && y >= 0 && y < MAX_SKILLPASSIVES_PERCOUNT)
        {
            return skill_passives[x, y];
        }
        return null;
    }

    /// <summary>
    /// Returns the first active sub-skill with this ID, or null.
    /// </summary>
    public RoleSkillData GetSkillDataById(int Id)
    {
        for (int i = 0; i < skills.Count; ++i)
        {
            for (int j = 0; j < skills[i].subSkills.Count; ++j)
            {
                if (Id == skills[i].subSkills[j].GetID())
                {
                    return skills[i].subSkills[j];
                }
            }
        }
        return null;
    }

    public RoleSkillData GetMercenarySkillDataByID(int Id)
    {
        for (int i = 0; i < mercenarySkills.Count; ++i)
        {
            if (Id == mercenarySkills[i].GetID())
            {
                return mercenarySkills[i];
            }
        }
        return null;
    }

    public RoleSkillData GetFairySkillDataByID(int Id)
    {
        for (int i = 0; i < fairySkills.Count; ++i)
        {
            if (Id == fairySkills[i].GetID())
            {
                return fairySkills[i];
            }
        }

        return null;
    }

    public void SkillReset()
    {
        for (int i = 0; i < skills.Count; ++i )
        {
             for (int j = 0; j < skills[i].subSkills.Count; ++j )
            {
                // Skills that cost points to study drop to level 0. Skills that cost nothing stay
                // learned at level 1. Both kinds are unequipped.
                if(skills[i].subSkills[j].GetStudySpCost() > 0)
                {
                 //需要犀利才能学习的技能等级归零
                    skills[i].subSkills[j].Clear();
                }
                else
                {
                    skills[i].subSkills[j].skill_level = 1;
                    skills[i].subSkills[j].skillPos = -1;
                }
              
            }
        }
        // The selection moves back to the first class's first skill, as in Init.
        if (skills.Count > 0 && skills[0].subSkills.Count >0)
        {
            m_SelectSkillClassID = skills[0].skillClass;
            m_SelectSkillID = skills[0].subSkills[0].GetID();
        }
    }

    RoleSkillData GetSkillPassiveDataById(int Id)
    {
        // Only group heads are searched, so a follow-up skill's ID gives null.
        int position = GetSkillPassive(Id);
        if (position != -1)
        {
            //只能存在每组的最前面
            return skill_passives[position, 0];
        }
        return null;
    }

    /// <summary>
    /// Flat position counting across all classes, the inverse of GetSkillData; -1 when absent.
    /// </summary>
    public int GetSkill(int Id)
    {
        int pos = 0;
        for (int i = 0; i < skills.Count; ++i)
        {
            for (int j = 0; j < skills[i].subSkills.Count; ++j, ++pos)
            {
                if (Id == skills[i].subSkills[j].GetID())
                {
                    return pos;
                }
            }
        }
        return -1;
    }

    int GetSkillPassive(int Id)
    {
        for (int i = 0; i < MAX_SKILLPASSIVES_GROUPS; ++i)
        {
            // Returns the group index whose head has this ID; empty heads are skipped.
            if (skill_passives[i, 0] != null && skill_passives[i, 0].GetID() == Id)
            {
                return i;
            }
        }
        return -1;
    }

    private void AddSkillPassive0(WDBSheetLine data, int position)
    {
        // A head has no parent.
        RoleSkillData p = new RoleSkillData();
        p.InitDB(data);
        p.Parent = null;
        skill_passives[position, 0] = p;
    }

    private bool AddSkillPassive1(WDBSheetLine data, int position)
    {
        // A group takes only one follow-up; a second one makes this return false, and Init then
        // fails.
        if (skill_passives[position, 1] == null)
        {
            RoleSkillData p = new RoleSkillData();
            p.InitDB(data);
            // The follow-up's prerequisite is its group head, so ParentUsable checks the head's
            // level and lock.
            p.Parent = skill_passives[position, 0];
            skill_passives[position, 1] = p;
            return true;
        }
        return false;
    }

    public bool Init(int profession)
    {
        // Fairy skills are filled before Clear, and Clear does not touch them.
        InitFairySkill();
        Clear();
        WDBData SkillTable = CDataMgr.Skills;
        ArrayList activeSkills = new ArrayList();
        ArrayList normalSkills = new ArrayList();
        ArrayList firstStSkills = new ArrayList();
        ArrayList contactSkills = new ArrayList();
        WDBData skillTree = CDataMgr.SkillTree;
        // Finds the highest SkillClass so that one RoleActiveSkills is made for each class from 1
        // upward, even classes with no rows.
        for (int i = 0; i < skillTree.GetRecordCount(); i++)
        {
            int SkillClass = skillTree.GetDataByNumber<int>(i, WDB_SkillTree.SkillClass);
            if (SkillClass > skillType)
            {
                skillType = SkillClass;
            }
        }
        for (int k = 1; k <= skillType; k++)
        {
            RoleActiveSkills ras = new RoleActiveSkills();
            ras.skillClass = k;
            int count = SkillTable.GetRecordCount();
            for (int i = 0; i < count; ++i)
            {
                int skillClass = SkillTable.GetDataByNumber<int>(i, WDB_SkillTableField.SkillClass);
                int useprofession = SkillTable.GetDataByNumber<int>(i, WDB_SkillTableField.UseProfession);
                // Here the profession must exactly equal UseProfession after GemFormula.Bit. The
                // constellation pass below only needs CheckBitFlag to be nonzero.
                int nowprofess = GemFormula.Bit(profession);
                if (skillClass == k && nowprofess == useprofession)
                {
                    RoleSkillData data = new RoleSkillData();
                    data.skillPos = -1;
                    // Each class gets fresh objects, so levels and slots start at the
                    // RoleSkillData defaults until SetSkillInfo runs.
                    data.InitDB(SkillTable.GetDataByNumber(i));
                    data.UpdateLock();
                    data.Parent = null;
                    ras.subSkills.Add(data);
                }
            }
            skills.Add(ras);
        }
        //找前置技能
        for (int i = 0; i < skillType; i++)
        {
            // A prerequisite is linked only inside the same class, because Clear left exactly
            // skillType entries in skills. If NeedSkill matches no ID, Parent stays null.
            for (int j = 0; j < skills[i].subSkills.Count; ++j)
            {
                int NeedSkill = skills[i].subSkills[j].GetNeedSkill();
                for (int m = 0; m < skills[i].subSkills.Count; ++m)
                {
                    if (NeedSkill == skills[i].subSkills[m].GetID())
                    {
                        skills[i].subSkills[j].Parent = skills[i].subSkills[m];
                    }
                }
            }
        }       
        // Selects the first skill of the first class; left unchanged when there are no classes or
        // the first class is empty.
        if (skills.Count > 0 && skills[0].subSkills.Count > 0)
        {
            m_SelectSkillClassID = skills[0].skillClass;
            m_SelectSkillID = skills[0].subSkills[0].GetID();
        }

        // 开始填入数据
        for (int i = 0; i < SkillTable.GetRecordCount(); ++i)
        {
            // This pass sorts the profession's rows by Skill_Type into active, passive and
            // constellation lists.
            int _professionBit = SkillTable.GetDataByNumber<int>(i, WDB_SkillTableField.UseProfession);
            // 嗯，只挑对应的
            if (GemFormula.CheckBitFlag( GemFormula.Bit( profession ) , _professionBit) != 0)
            {
                WDBSheetLine lineData = SkillTable.GetDataByNumber(i);

                int skilltype = (int)lineData.GetData(WDB_SkillTableField.Skill_Type);
                switch (skilltype)
                {
                    // 主动技能
                    case (int)RoleSkillData.SkillType.InitiativeSkill:
                        activeSkills.Add(lineData);
                        break;
                    // 被动技能
                    case 2:
                        normalSkills.Add(lineData);
                        break;
                    // 星座大类
                    case 3:
                        // A Contact list that includes 0 marks a group head. Any other list is a
                        // follow-up whose first entry names its head's ID.
                        string contact = lineData.GetData(WDB_SkillTableField.Contact).ToString();
                        if (ContactContainsSkillId(contact, 0))
                        {
                            firstStSkills.Add(lineData);
                        }
                        else
                        {
                            contactSkills.Add(lineData);
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        // 检查下数量
        if (firstStSkills.Count != SkillList.MAX_SKILLPASSIVES_GROUPS)
        {
            // False here leaves the active classes built but the constellation grid empty.
            return false;
        }
        if (contactSkills.Count != SkillList.MAX_SKILLPASSIVES_GROUPS)
        {
            return false;
        }
        if (firstStSkills.Count != contactSkills.Count)
        {
            return false;
        }

        // Heads are sorted by UnLock and then Id, so the group index follows that order.
        SkillDataCompare comparer = new SkillDataCompare();
        // 排序不是必须，但是好习惯
        activeSkills.Sort(comparer);
        normalSkills.Sort(comparer);
        // 填入数据
        firstStSkills.Sort(comparer);

        // 装入顶部的技能
        for (int i = 0; i < firstStSkills.Count; ++i)
        {
            // The head of group i is the i-th sorted head row.
            AddSkillPassive0((WDBSheetLine)firstStSkills[i], i);
        }
        // 装入底部的技能
        for (int i = 0; i < contactSkills.Count; ++i)
        {
            string contact = ((WDBSheetLine)contactSkills[i]).GetData(WDB_SkillTableField.Contact).ToString();

            string[] sections = contact.Split(';');

            // The first Contact entry is the head's ID, which picks the group for this follow-up.
            int first = Convert.ToInt32(sections[0]);

            int position = GetSkillPassive(first);
            if (position == -1)
            {
                return false;
            }
            // Fails if the head is not found or its group already has a follow-up.
            if (!AddSkillPassive1((WDBSheetLine)contactSkills[i], position))
            {
                return false;
            }
        }

        return true;
    }


    // 初始化
    public void InitMercenary(int Profession)
    {
        // Takes every type 4 row, with no profession filter; Parent is left unset.
        mercenarySkills.Clear();
        for (int i = 0; i < CDataMgr.Skills.GetRecordCount(); i++)
        {
			if (CDataMgr.Skills.GetDataByNumber<int>(i, WDB_SkillTableField.Skill_Type) == 4)
            {
                WDBSheetLine lineData = CDataMgr.Skills.GetDataByNumber(i);
                RoleSkillData data = new RoleSkillData();
                data.skillPos = -1;
                data.InitDB(lineData);
                data.UpdateLock();
                mercenarySkills.Add(data);
            }
        }
    }

    public void InitFairySkill()
    {
        // Takes every type 10 row, with no profession filter; Parent is left unset.
        fairySkills.Clear();
        for (int i = 0; i < CDataMgr.Skills.GetRecordCount(); i++)
        {
            if (CDataMgr.Skills.GetDataByNumber<int>(i, WDB_SkillTableField.Skill_Type) == 10)
            {
                WDBSheetLine lineData = CDataMgr.Skills.GetDataByNumber(i);
                RoleSkillData data = new RoleSkillData();
                data.skillPos = -1;
                data.InitDB(lineData);
                data.UpdateLock();
                fairySkills.Add(data);
            }
        }
    }

    // 在初始化的时候调用一次
    public void SetSkillInfo(int skill_index, int skill_level, int skill_pos)
    {
        // skill_index is used as the skill's table key and then as the ID to match. Type 2 rows
        // and unknown types change nothing.
        WDBSheetLine lineData = CDataMgr.Skills.GetData(skill_index);
        if (lineData != null)
        {
            int skilltype = (int)lineData.GetData(WDB_SkillTableField.Skill_Type);
            RoleSkillData data = null;
            switch (skilltype)
            {
                // 主动技能
                case (int)RoleSkillData.SkillType.InitiativeSkill:
                    data = GetSkillDataById(skill_index);
                    break;
                // 被动技能
                case 2:
                    break;
                // 星座大类
                case 3:
                    // Searches heads and follow-ups of all twelve groups for a matching ID.
                    for (int i = 0; i < MAX_SKILLPASSIVES_GROUPS; ++i)
                    {
                        for (int j = 0; j < SkillList.MAX_SKILLPASSIVES_PERCOUNT; ++j)
                        {
                            if (skill_passives[i, j] != null && skill_passives[i, j].GetID() == skill_index)
                            {
                                data = skill_passives[i, j];
                                break;
                            }
                        }
                    }
                    break;
                // 佣兵技能
                case 4:
                    data = GetMercenarySkillDataByID(skill_index);
                    break;
                // 仙灵技能
                case 10:
                    data = GetFairySkillDataByID(skill_index);
                    break;
                default:
                    break;
            }

            if (data != null)
            {
                // A found skill gets the given level and slot and is unlocked whatever UpdateLock
                // set.
                data.skill_level = (SafeInteger)skill_level;
                data.isLock = false;
                data.skillPos = skill_pos;
            }
        }
    }

    /// <summary>
    /// 查询对应技能树的技能是否已经有升级过
    /// </summary>
    /// <param name="skillClass">技能树类别</param>
    /// <returns>true/false</returns>
    public bool IsSkillClassAlreadyUnlock(int skillClass)
    {
        // Only the class's first sub-skill, in table order, is checked for a level above 0.
        for (int i = 0; i < skills.Count; ++i)
        {
            // 判断第一个技能是否已经有升过级，如果有，跳出
            if (skills[i].skillClass == skillClass && skills[i].subSkills.Count > 0 && (int)skills[i].subSkills[0].skill_level > 0)
            {
                return true;
            }
        }
        return false;
    }

    public void ClearSkillAll()
    {
        // Unlike SkillReset, every active skill goes to level 0, unequipped and unlocked.
        for (int i = 0; i < skills.Count; ++i)
        {
            for (int j = 0; j < skills[i].subSkills.Count; ++j)
            {
                skills[i].subSkills[j].skill_level = 0;
                skills[i].subSkills[j].skillPos = -1;
                skills[i].subSkills[j].isLock = false;
            }
        }
    }
}
