/*
 * Wraps one skill-table row, read through GetData from DBProtoBase, with the role's per-skill
 * state: level, lock flag, equipped slot and parent skill. Most checks combine table columns with
 * that state and with global role data (Client.ClientRole level and occupation,
 * Client.LadderManager points, Client.RoleSkills). The upgrade test CanBeNextLevel chains
 * ParentUsable, CanSelfUnlock and GotLimited. The cost getters use the level plus one as the key
 * into CDataMgr.Cost. The SkillTree scans match rows by both the occupation bit and this skill's
 * class.
 */
using System;


public class RoleSkillData : DBProtoBase
{
    public enum SkillType
    {
        InitiativeSkill = 1,
    }; 


    /// <summary>
    /// Set by the owning skill list after construction; null means no prerequisite skill.
    /// </summary>
    private RoleSkillData parent;     //父技能
    /// <summary>
    /// Cast to int before every comparison; 0 means not yet learned.
    /// </summary>
    public SafeInteger skill_level = 0;      // 技能等级   
    public bool isLock = true;
    /// <summary>
    /// Slot index while equipped; the list code treats any value other than -1 as equipped.
    /// </summary>
    public int skillPos = -1;           //-1 表示未使用

    public RoleSkillData Parent
    {
        get { return parent; }
        set { parent = value; }
    }
    // 根据任务需求刷新自身解锁状态
    public void UpdateLock()
    {
        // A positive Quest value locks the skill; zero or negative unlocks it. Anything set
        // earlier is overwritten.
        int questId = (int)GetData(WDB_SkillTableField.Quest);
        if (questId > 0)
        {
            isLock = true;
        }
        else
        {
            isLock = false;
        }
    }

    public int GetID()
    {
		return (int)GetData(WDB_SkillTableField.Id);
	}
	
	public string GetName()
    {
		return (string)GetData(WDB_SkillTableField.Skill_Name);
	}

	public string GetDesc()
    {
		return (string)GetData(WDB_SkillTableField.Desc);
	}

	public string GetDesc1()
    {
        return (string)GetData(WDB_SkillTableField.Desc1);
	}

	public string GetIcon()
    {
		return (string)GetData(WDB_SkillTableField.Icon);
	}

	public int GetSkill_Quality()
    {
		return (int)GetData(WDB_SkillTableField.Skill_Quality);
	}

	public int GetNeedSkill()
    {
		return (int)GetData(WDB_SkillTableField.NeedSkill);
	}

	/// <summary>
	/// Skill_V is the same column GotLimited compares the level against.
	/// </summary>
	public int GetMaxLevel()
    {
		return (int)GetData(WDB_SkillTableField.Skill_V);
	}

	public int GetSkillType()
    {
		return (int)GetData(WDB_SkillTableField.Skill_Type);
	}

    public int GetLvupSpCost()
    {
        return (int)GetData(WDB_SkillTableField.LvupSpCost);
    }

    public int GetStudySpCost()
    {
        return (int)GetData(WDB_SkillTableField.StudySpCost);
    }

    public int GetNeedSkillLv()
    {
        return (int)GetData(WDB_SkillTableField.NeedSkillLv);
    }

    /// <summary>
    /// 检查前置技能是否已解锁并达到需求等级。
    /// </summary>
    /// <returns>没有前置技能或前置技能满足条件时返回true</returns>
    public bool ParentUsable()
    {
        // Passes only when the parent is unlocked and its level reaches this skill's NeedSkillLv.
        // For example, parent level 2 with NeedSkillLv 3 gives false.
        if (parent != null)
        {
            return (int)parent.skill_level >= GetNeedSkillLv() && !parent.isLock;
        }
        return true;
    }

    // 检查技能是否已经升过级
    public bool Usable()
    {
        // True once the level is at least 1.
        return ((int)skill_level > 0);
    }

    public int GetUnLockLevel()
    {
        return (int)GetData(WDB_SkillTableField.UnLock);
    }

    // 检查技能是否可自行解锁
    public bool CanSelfUnlock()
    {
        // Compares the current role level with this row's UnLock column.
        return Client.ClientRole.level >= GetUnLockLevel();
    }

    public int GetUseProfession()
    {
        return (int)GetData(WDB_SkillTableField.UseProfession);
    }

    public int GetSelfRoleLevelNeeded()
    {
        // Before the role reaches UnLock, that level is the answer. After it, the answer is the
        // role level needed for the next skill level.
        if (CanSelfUnlock())
        {
            return GetNextSkillRoleLevel();
        }
        return GetUnLockLevel();
    }

    // 满级
    public bool GotLimited()
    {
        // True when the level has reached or passed Skill_V, the value GetMaxLevel returns.
        return ((int)skill_level >= (int)GetData(WDB_SkillTableField.Skill_V));
    }

    // 距离下一级所需要的等级
    public int GetNextSkillRoleLevel()
    {
        // When Level_V is 1 the requirement is simply level + 1. Otherwise it is UnLock + Level_V
        // × level. For example, UnLock 10, Level_V 5 and level 2 give 20.
        int nextLevel = (int)GetData(WDB_SkillTableField.Level_V);
        if (nextLevel == 1)
        {
            return (int)skill_level + 1;
        }
        return GetUnLockLevel() + nextLevel * (int)skill_level;
    }

    /// <summary>
    /// All three must hold: prerequisite met, role level reaches UnLock, and the level is below its
    /// maximum.
    /// </summary>
    public bool CanBeNextLevel()
    {
        return ParentUsable() && CanSelfUnlock() && !GotLimited();
    }

    /// <summary>
    /// True for a learned active skill. Otherwise it is true when the class's first skill is
    /// leveled and the prerequisite holds. Otherwise it is true only when the class unlock
    /// conditions and the prerequisite hold and isLock is false.
    /// </summary>
    public bool CanIconDisplay()
    {
        if (IsSkillAlreadyUnLock() == true)
        {
            return true;
        }
        else
        {
            if (Client.RoleSkills.IsSkillClassAlreadyUnlock(GetSkillClass()) == true && ParentUsable() == true)
            {
                return true;
            }
            else
            {
                if (CanClassUnlock() == true && ParentUsable() == true)
                {
                    if (isLock == false)
                    {
                        return true;
                    }
                }
                else
                {
                    return false;
                }
            }
        }

        return false;
    }

    public bool IsSkillAlreadyUnLock()
    {
        // Only active-type skills (type 1) with a level of at least 1 count as unlocked here.
        if (GetSkillType() == (int)SkillType.InitiativeSkill && (int)skill_level >= 1)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    // 计算金钱和荣誉所需等级
    public int GetMoneyHonorCaculatorLevel()
    {
        // Cost lookups use the next level. At level 2, the money and honor costs come from key 3.
        return ((int)skill_level + 1);
    }

    public int GetSkillClass()
    {
        return (int)GetData(WDB_SkillTableField.SkillClass);
    }

    //  技能树新增解锁条件，需求等级和需求积分
    public bool CanClassUnlock()
    {
        // Requires both the class's unlock level and its ladder-point threshold. A missing
        // SkillTree row makes both thresholds 0.
        bool b_unlockLevel = Client.ClientRole.level >= GetSkillClassUnlockLevel();
        bool b_NeedIntegral = Client.LadderManager.CurPoint >= GetSkillClassUnlockLadderPoint();
        return b_unlockLevel && b_NeedIntegral;
    }

    // 技能树新增，获取解锁等级
    public int GetSkillClassUnlockLevel()
    {
        // Takes the first SkillTree row whose Class equals 2 to the power of the role's occupation
        // and whose SkillClass matches this skill. Occupation 3, for example, matches Class 8. If
        // no row matches, the result is 0.
        int SkillClass = GetSkillClass();
        int nRecordCount = CDataMgr.SkillTree.GetRecordCount();
        int Class = 0;
        int skillClass = 0;
        for (int i = 0; i < nRecordCount; i++)
        {
            Class = CDataMgr.SkillTree.GetDataByNumber<int>(i, WDB_SkillTree.Class);
            skillClass = CDataMgr.SkillTree.GetDataByNumber<int>(i, WDB_SkillTree.SkillClass);
            if (Class == Math.Pow(2, Client.ClientRole.occupation) && skillClass == SkillClass)
            {
                return CDataMgr.SkillTree.GetDataByNumber<int>(i, WDB_SkillTree.UnlockLv);
            }
        }
        return 0;
    }
    // 技能树新增，获取解锁所需天梯积分
    public int GetSkillClassUnlockLadderPoint()
    {
        // Uses the same row match as GetSkillClassUnlockLevel but returns NeedIntegral, again 0
        // when no row matches.
        int SkillClass = GetSkillClass();
        int nRecordCount = CDataMgr.SkillTree.GetRecordCount();
        int Class = 0;
        int skillClass = 0;
        for (int i = 0; i < nRecordCount; i++)
        {
            Class = CDataMgr.SkillTree.GetDataByNumber<int>(i, WDB_SkillTree.Class);
            skillClass = CDataMgr.SkillTree.GetDataByNumber<int>(i, WDB_SkillTree.SkillClass);
            if (Class == Math.Pow(2, Client.ClientRole.occupation) && skillClass == SkillClass)
            {
                return CDataMgr.SkillTree.GetDataByNumber<int>(i, WDB_SkillTree.NeedIntegral);
            }
        }
        return 0;
    }

    // 获得下一级需要的金钱
    public int GetNextLevelMoney()
    {
		// The skill's Money column selects which cost column to read, and the next level selects
		// the record.
		int moneyIdx = this.GetData<int> (WDB_SkillTableField.Money);
        return CDataMgr.Cost.GetData<int>(GetMoneyHonorCaculatorLevel(), WDB_CostTableField.MoneyCostField(moneyIdx));
    }
    // 获得下一级需要的荣誉
    public int GetNextLevelHonor()
    {	
		// Same lookup as the money cost, but the Honor column selects the cost column.
		int honorIdx = this.GetData<int> (WDB_SkillTableField.Honor);
        return CDataMgr.Cost.GetData<int>(GetMoneyHonorCaculatorLevel(), WDB_CostTableField.HonorField(honorIdx));
    }

    /// <summary>
    /// Resets level and slot only; isLock and Parent are kept.
    /// </summary>
    public void Clear()
    {
        skill_level = 0;
        skillPos = -1;
    }
}
