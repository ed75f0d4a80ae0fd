/*
 * Holds one mercenary's state as sent by the server. SetMercenary copies every field out of an
 * S2CMercenary message. When the mercenary is selected, it also records the mercenary's slot as
 * the current one on Client.MercenaryMgr. Profession and Name are not stored but are read from the
 * mercenary config sheet by MercenaryID on each access. GetAddToRoleCombat combines a
 * quality-and-star rate from config with the stored battle attributes to give the part of this
 * mercenary's combat power that is added to the role.
 */
using System.Collections.Generic;
using net_protocol;
using UnityEngine;

public class Mercenary
{
    /// <summary>
    /// Stays -1 until SetMercenary copies the server slot; GetBag builds the bag container index
    /// from it.
    /// </summary>
    private int m_slotID = -1;

    private int m_Level;

    private long m_MercenaryExp;

    private int m_MercenaryID;

    /// <summary>
    /// A value of 1 makes SetMercenary mark this slot as current. MercenaryManager counts Selected
    /// == 1 for its battle count but lists any Selected above 0 as a battle mercenary.
    /// </summary>
    private int m_Selected;

    private PBMercenaryEncourageValue m_EncourageValue;

    private long m_StarExp;

    private int m_Star;

    private int m_RecruitTime;

    private List<PBMercenarySkill> m_Skill;

    /// <summary>
    /// Filled by SetMercenary from the message's initiative_skills list, while GeniusSkill takes
    /// talent_skills.
    /// </summary>
    private List<Skill> m_PassiveSkill;

    private List<Skill> m_GeniusSkill;

    private PlayerBattleAttr m_MercenaryAttr;

    /// <summary>
    /// SetMercenary leaves this field untouched; only the property setter fills it.
    /// </summary>
    private PlayerBattleAttr m_MerSoulAttr;

    private int m_PotentialLife;

    private int m_PotentialMagicAttack;

    private int m_PotentialMagicDefence;

    private int m_PotentialPhysicsAttack;

    private int m_PotentialPhysicsDefence;

    private int m_SkillSlot;

    private bool m_soulIsOpen;

    public int SlotID
    {
        get
        {
            return this.m_slotID;
        }
        set
        {
            this.m_slotID = value;
        }
    }

    public int Level
    {
        get
        {
            return this.m_Level;
        }
        set
        {
            this.m_Level = value;
        }
    }

    public long MercenaryExp
    {
        get
        {
            return this.m_MercenaryExp;
        }
        set
        {
            this.m_MercenaryExp = value;
        }
    }

    public int MercenaryID
    {
        get
        {
            return this.m_MercenaryID;
        }
        set
        {
            this.m_MercenaryID = value;
        }
    }

    public int Selected
    {
        get
        {
            return this.m_Selected;
        }
        set
        {
            this.m_Selected = value;
        }
    }

    public PBMercenaryEncourageValue EncourageValue
    {
        get
        {
            return this.m_EncourageValue;
        }
        set
        {
            this.m_EncourageValue = value;
        }
    }

    public long StarExp
    {
        get
        {
            return this.m_StarExp;
        }
        set
        {
            this.m_StarExp = value;
        }
    }

    public int Star
    {
        get
        {
            return this.m_Star;
        }
        set
        {
            this.m_Star = value;
        }
    }

    public int RecruitTime
    {
        get
        {
            return this.m_RecruitTime;
        }
        set
        {
            this.m_RecruitTime = value;
        }
    }

    public List<PBMercenarySkill> Skill
    {
        get
        {
            return this.m_Skill;
        }
        set
        {
            this.m_Skill = value;
        }
    }

    public List<Skill> PassiveSkill
    {
        get
        {
            return this.m_PassiveSkill;
        }
        set
        {
            this.m_PassiveSkill = value;
        }
    }

    public List<Skill> GeniusSkill
    {
        get
        {
            return this.m_GeniusSkill;
        }
        set
        {
            this.m_GeniusSkill = value;
        }
    }

    public PlayerBattleAttr MercenaryAttr
    {
        get
        {
            return this.m_MercenaryAttr;
        }
        set
        {
            this.m_MercenaryAttr = value;
        }
    }

    public PlayerBattleAttr MerSoulAttr
    {
        get
        {
            return this.m_MerSoulAttr;
        }
        set
        {
            this.m_MerSoulAttr = value;
        }
    }

    public int PotentialLife
    {
        get
        {
            return this.m_PotentialLife;
        }
        set
        {
            this.m_PotentialLife = value;
        }
    }

    public int PotentialMagicAttack
    {
        get
        {
            return this.m_PotentialMagicAttack;
        }
        set
        {
            this.m_PotentialMagicAttack = value;
        }
    }

    public int PotentialMagicDefence
    {
        get
        {
            return this.m_PotentialMagicDefence;
        }
        set
        {
            this.m_PotentialMagicDefence = value;
        }
    }

    public int PotentialPhysicsAttack
    {
        get
        {
            return this.m_PotentialPhysicsAttack;
        }
        set
        {
            this.m_PotentialPhysicsAttack = value;
        }
    }

    public int PotentialPhysicsDefence
    {
        get
        {
            return this.m_PotentialPhysicsDefence;
        }
        set
        {
            this.m_PotentialPhysicsDefence = value;
        }
    }

    public int SkillSlot
    {
        get
        {
            return this.m_SkillSlot;
        }
        set
        {
            this.m_SkillSlot = value;
        }
    }

    /// <summary>
    /// Read from config on every access; unlike Name, it has no guard for an ID of 0 or less.
    /// </summary>
    public int Profession
    {
        get
        {
            int profession = CDataMgr.Mercenary_Rorm.GetData<int>(this.MercenaryID, WDB_Mercenary_Rorm.Profession);
            return profession;
        }
    }

    /// <summary>
    /// Gives an empty string instead of a sheet lookup while MercenaryID is 0 or negative, as it is
    /// before SetMercenary runs.
    /// </summary>
    public string Name
    {
        get
        {
            string name = string.Empty;
            if (this.MercenaryID > 0)
            {
                name = CDataMgr.Mercenary_Rorm.GetData<string>(this.MercenaryID, WDB_Mercenary_Rorm.MercenaryName);
            }
            return name;
        }
    }

    public bool SoulIsOpen
    {
        get
        {
            return this.m_soulIsOpen;
        }
        set
        {
            this.m_soulIsOpen = value;
        }
    }

    /// <summary>
    /// Quality comes from the mercenary ID passed in, but star level comes from this instance. The
    /// rate is the ExcRate of the QualityCost row matching both, or 0 when no row matches; for
    /// example, quality 3 at star 2 needs a row with QualityLv 3 and StarLv 2.
    /// </summary>
    public int GetMercenaryAddCombatRate(int mercenaryID)
    {
        int quanlityLv = CDataMgr.Mercenary_Rorm.GetData<int>(mercenaryID, WDB_Mercenary_Rorm.Quality);
        int starLv = this.Star;
        WDBSheetLine line = CDataMgr.GetMatchTwoConditionLine(CDataMgr.Mercenary_QualityCost, WDB_Mercenary_QualityCost.QualityLv, quanlityLv, WDB_Mercenary_QualityCost.StarLv, starLv);
        if (line == null)
        {
            return 0;
        }
        int equivalent = line.GetData<int>(WDB_Mercenary_QualityCost.ExcRate);
        return equivalent;
    }

    /// <summary>
    /// Scales combat power by rate over Client.TENTHOUSAND and rounds up. If that constant is
    /// 10000, rate 1500 and combat power 3001 give ceil(450.15) = 451. MercenaryAttr must be set
    /// first, which SetMercenary does.
    /// </summary>
    public int GetAddToRoleCombat(int merID)
    {
        int rate = this.GetMercenaryAddCombatRate(merID);
        return Mathf.CeilToInt((float)rate / (float)Client.TENTHOUSAND * MercenaryAttr.combat_power);
    }

    public void SetMercenary(S2CMercenary data)
    {
        PBMercenary mercenary = data.mercenary;
        this.SlotID = mercenary.slot;
        this.MercenaryID = mercenary.mercenary_id;
        this.Level = mercenary.level;
        this.MercenaryExp = mercenary.exp;
        this.Selected = mercenary.selected;
        // When several mercenaries load, MercenaryManager.MercenaryInit afterwards replaces this
        // value with the first selected mercenary's slot.
        if (this.Selected == 1)
        {
            Client.MercenaryMgr.CurMercenarySlotId = m_slotID;
        }
        this.EncourageValue = mercenary.encourageValue;
        this.StarExp = mercenary.experience;
        this.Star = mercenary.star;
        this.RecruitTime = mercenary.recruitTime;
        // Battle attributes come from the wrapper message, not from the nested PBMercenary.
        this.MercenaryAttr = data.battleAttr.attr;
        this.PotentialLife = mercenary.potential_life;
        this.PotentialMagicAttack = mercenary.potential_magic_attack;
        this.PotentialMagicDefence = mercenary.potential_magic_defence;
        this.PotentialPhysicsAttack = mercenary.potential_physics_attack;
        this.PotentialPhysicsDefence = mercenary.potential_physics_defence;
        this.Skill = mercenary.skills;
        this.SkillSlot = mercenary.skill_slot;
        this.PassiveSkill = mercenary.initiative_skills;
        this.GeniusSkill = mercenary.talent_skills;
        this.SoulIsOpen = mercenary.soul_is_open;
    }

    /// <summary>
    /// Mercenary bag containers start at index 24, one per slot: slot 0 maps to 24 and slot 2 to
    /// 26. MercenaryManager.DoOneKeyEquip computes the same index from ViewMercenarySlotId.
    /// </summary>
    public int GetBag()
    {
        return this.m_slotID + 24;
    }
}
