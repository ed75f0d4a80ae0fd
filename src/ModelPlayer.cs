/*
 * ModelPlayer holds one combatant's appearance, fashion, title, rank, skill and battle-stat data.
 * ParsePlayer fills it from either a RoleAttr or a PlayerAttr, ParseAttribute loads the battle
 * stats from a PlayerBattleAttr, and ParseSkills builds the skill lists. Each ParsePlayer overload
 * calls ParseRanks and ParsePlayerTitle, which clear and rebuild the two private lists in place.
 * Fashion ids are checked against the Fashion table as they are stored, so the getters can rely on
 * -1 meaning no fashion. The CloneWithPercent overloads copy this model's look into a new instance
 * and scale the stats, from this model or from another.
 */
using System.Collections;
using System.Collections.Generic;
using net_protocol;

public class ModelPlayer : ModelBase
{
    public static Dictionary<int, PlayerBattleAttr> newMercenary;
    /// <summary>
    /// Owned by this model and exposed through PlayerTitle; ParsePlayerTitle clears and refills
    /// this same instance, so a caller holding the list sees every reparse.
    /// </summary>
    private List<PlayerTitleModel> m_playerTitle = new List<PlayerTitleModel>();
    /// <summary>
    /// Exposed through Ranks and rebuilt in place by ParseRanks, in the same way as the title list.
    /// </summary>
    private List<RankModel> m_ranks = new List<RankModel>();

    #region 属性

    public int Vip;
    /// <summary>
    /// Each ParsePlayer overload replaces this with a new list copied from its source, so later
    /// changes to the source list do not reach this model.
    /// </summary>
    public List<int> TitleId;
    public int Prestige;
    public int Under_Change_Dir;
    public int Profession;
    public int Type;
    public int Under_Move;
    public int Under_Type;
    public float Zoom;

    //血量
    public SafeInteger Life;
    public float Check_Time;

    //视野
    public int View;

    public string AI_Ids;
    public int BornToward;
    public string Attack_Ids;
    public string Skill_Ids;
    public string Animation_Tree;
    public string Prefab;
    public int Actor;
    public string Head_img;
    public string Image;
    public string Weapon;
    public string NewWeapon;
    public string Body;
    public string Before;
    public string After;
    public int Is_Out;
    public string roar1;
    public string roar2;
    public string roar3;
    public string roar4;
    public string Talk;
    public int TypeCode;
    public int Move;
    public int Ghost;
    public int Hit_Height;
    public int BSSkillID;
    public int DropDownEffectId;
    public string UnderAttackSound;
    public string DeadSound;
    public int EquipGroupId;

    //时装
    public List<int> OpenFashionIdList;

    //等级
    public SafeInteger Level = 0;
    /// <summary>
    /// Only the PlayerAttr overload of ParsePlayer sets this; the RoleAttr overload leaves it as it
    /// was.
    /// </summary>
    public SafeInteger LadderScore;
    //力量
    public SafeInteger Str = 0;

    //智力
    public SafeInteger Int = 0;

    //护甲
    public SafeInteger Armour = 0;

    //物攻
    public SafeInteger PhysicsAttack = 0;

    //魔攻
    public SafeInteger MagicAttack = 0;

    //物防
    public SafeInteger PhysicsDefence = 0;

    //魔法防御
    public SafeInteger MagicDefence = 0;

    //暴击
    public SafeInteger Crt = 0;

    //暴击伤害
    public SafeInteger CrtDam = 0;

    //坚韧
    public SafeInteger Tenacity = 0;

    //物理攻击倍率
    public float PhysicalAttackMultiple = 1;

    //物理防御倍率
    public float PhysicalDefMultiple = 1;

    //魔法攻击倍率
    public float MagicAttackMultiple = 1;

    //魔法防御倍率
    public float MagicDefMultiple = 1;

    //火焰属性伤害倍率
    public float FireDamMultiple = 1;

    //冰霜属性伤害倍率
    public float IceDamMultiple = 1;

    //光属性伤害倍率
    public float LightDamMultiple = 1;

    //暗属性伤害倍率
    public float DarkDamMultiple = 1;

    /// <summary>
    /// The multipliers here and above start at 1 and are never set by ParseAttribute, ParsePlayer
    /// or either clone, so a clone keeps the default 1 even when the source's value differs.
    /// </summary>
    public float FireDefMultiple = 1;
    public float IceDefMultiple = 1;
    public float LightDefMultiple = 1;
    public float DarkDefMultiple = 1;

    public float KickHpMultiple = 1;

    //嘲讽回血倍率
    public float TickHpMultiple = 1;

    public float DefHpMultiple = 1;

    //嘲讽伤害倍率
    public float DefDamMultiple = 1;

    //增加伤害比例万分比
    public SafeInteger IncDamagePer = 0;

    //降低伤害比例万分比
    public SafeInteger DecDamagePer = 0;

    //降低抽取速度万分比
    public SafeInteger DrawSubPer = 0;

    //红装霸体不击退值
    public SafeInteger RedEquipGroupNotHitBack = 0;

    //挡格
    public SafeInteger Ward = 0;

    //挡格减伤
    public SafeInteger WardDam = 0;

    //破甲
    public SafeInteger BrokenArmour = 0;

    //破间减伤
    public SafeInteger BrokenDam = 0;

    //火焰精通
    public SafeInteger FireMaster = 0;

    //冰霜精通
    public SafeInteger IceMaster = 0;

    //光属性精通
    public SafeInteger LightMaster = 0;

    //暗属性精通
    public SafeInteger DarkMaster = 0;
    //我攻击的时候，伤害增加
    public SafeInteger FireDam = 0;
    public SafeInteger IceDam = 0;
    public SafeInteger LightDam = 0;
    public SafeInteger DarkDam = 0;
    //受击的时候，伤害减少
    public SafeInteger FireDef = 0;
    public SafeInteger IceDef = 0;
    public SafeInteger LightDef = 0;
    public SafeInteger DarkDef = 0;
    //我攻击的时候，向对方传递属性异常
    public SafeInteger FireEffect = 0;
    public SafeInteger IceEffect = 0;
    public SafeInteger LightEffect = 0;
    public SafeInteger DarkEffect = 0;
    //我免疫对方的属性效果
    public SafeInteger FireImmune = 0;
    public SafeInteger IceImmune = 0;
    public SafeInteger LightImmune = 0;
    public SafeInteger DarkImmune = 0;

    //击退回血
    public SafeInteger KickHp = 0;

    //吸血
    public SafeInteger SuckHp = 0;

    //嘲讽回血
    public SafeInteger TickHp = 0;

    //击退回血万分小数
    public SafeInteger DefHp = 0;

    //嘲讽伤害
    public SafeInteger DefDam = 0;
    public SafeInteger TickHpPre = 0;

    public float ElementBuffFactor = 1;
    public SafeInteger Collider_Width = 0;
    public SafeInteger Collider_Height = 0;
    public SafeInteger Collider_Deep = 0;
    public int BloodNum = 1;

    public int WillWarning;

    public int InitSkillCD;

    #endregion

    #region 异民族雇佣兵

    public PlayersType MercenaryType;

    #endregion

    #region 时装相关

    /// <summary>
    /// -1 means no fashion is worn; the ParsePlayer overloads reset it to -1 whenever the id is not
    /// found in the Fashion table.
    /// </summary>
    public int CurFashionId = -1;
    /// <summary>
    /// Only overwritten by ParsePlayer when the incoming battle fashion id exists in the Fashion
    /// table, so an unknown id keeps the previous value instead of resetting it to -1.
    /// </summary>
    public int CurBattleFashionId = -1;

    #endregion

    #region 跨服竞技场显示形象

    /// <summary>
    /// Stays 0 until a ParsePlayer overload stores fairy_display_id; IsEquipStarFairy checks it
    /// against the FairyFollow table.
    /// </summary>
    public int CurStarFairy;

    #endregion

    #region 能使用的技能

    /// <summary>
    /// Set by ParseSkills; both clones copy the reference, so a clone and its source share the same
    /// ArrayList.
    /// </summary>
    public ArrayList UsableSkills;
    public ArrayList FairySkills;

    #endregion

    #region 获取Get方法

    /// <summary>
    /// Uses the worn fashion's actor when IsEquipFashion holds, otherwise the model's own Actor,
    /// building a FashionData from CurFashionId on every read.
    /// </summary>
    public int ActiveActor
    {
        get
        {
            if (!IsEquipFashion)
            {
                return Actor;
            }

            return new FashionData(CurFashionId).Actor;
        }
    }

    /// <summary>
    /// 是否装备了时装
    /// </summary>
    public bool IsEquipFashion
    {
        get
        {
            // Both checks are needed: -1 short-circuits before the table lookup, and an id missing
            // from the table also counts as no fashion.
            return CurFashionId != -1 && CDataMgr.Fashion.GetData(CurFashionId) != null;
        }
    }

    public bool IsFashionChangeEquip
    {
        get
        {
            // Unlike IsEquipFashion this checks only the -1 sentinel with no table lookup, relying
            // on ParsePlayer to store only ids found in the table.
            if (CurBattleFashionId == -1)
                return false;

            var fd = new FashionData(CurBattleFashionId);
            return fd.IsChangeEquip;
        }
    }

    public bool IsEquipStarFairy
    {
        get
        {
            // True only when CurStarFairy is a row in the FairyFollow table; with the default 0
            // the answer depends on whether that table has an entry for 0.
            return CDataMgr.FairyFollow.GetData(CurStarFairy) != null;
        }
    }

    #endregion

    #region 称号和排行

    /// <summary>
    /// Returns the live list, not a copy, so callers see it refilled whenever ParsePlayerTitle
    /// runs.
    /// </summary>
    public List<PlayerTitleModel> PlayerTitle
    {
        get { return m_playerTitle; }
    }

    public List<RankModel> Ranks
    {
        get { return m_ranks; }
    }

    #endregion

    #region 转换属性

    /// <summary>
    /// A null attribute changes nothing. Otherwise it overwrites level, life and every flat stat
    /// with the server values, while the float multipliers, collider sizes and appearance fields
    /// are left untouched.
    /// </summary>
    public void ParseAttribute(PlayerBattleAttr attribute)
    {
        if (attribute != null)
        {
            Level = attribute.level;
            Life = attribute.life;
            Str = attribute.strength;
            Int = attribute.intelligence;
            Armour = attribute.armor;
            PhysicsAttack = attribute.physics_attack;
            PhysicsDefence = attribute.physics_defence;
            MagicAttack = attribute.magic_attack;
            MagicDefence = attribute.magic_defence;
            Crt = attribute.crt;
            Tenacity = attribute.tenacity;
            BrokenArmour = attribute.broken_armour;
            CrtDam = attribute.crt_dam;
            Ward = attribute.ward;
            WardDam = attribute.ward_dam;
            BrokenDam = attribute.broken_dam;
            KickHp = attribute.kick_hp;
            SuckHp = attribute.suck_hp;
            TickHp = attribute.tick_hp;
            TickHpPre = attribute.tick_hp_pre;
            DefHp = attribute.def_hp;
            DefDam = attribute.def_dam;

            IncDamagePer = attribute.injure_add_rate;
            DecDamagePer = attribute.injure_sub_rate;
            DrawSubPer = attribute.draw_speed_sub_rate;
            RedEquipGroupNotHitBack = attribute.immune_hard_value;

            FireMaster = attribute.fire_master;
            IceMaster = attribute.ice_master;
            LightMaster = attribute.light_master;
            DarkMaster = attribute.dark_master;

            FireDam = attribute.fire_dam;
            IceDam = attribute.ice_dam;
            LightDam = attribute.light_dam;
            DarkDam = attribute.dark_dam;

            FireDef = attribute.fire_def;
            IceDef = attribute.ice_def;
            LightDef = attribute.light_def;
            DarkDef = attribute.dark_def;

            FireEffect = attribute.fire_effect;
            IceEffect = attribute.ice_effect;
            LightEffect = attribute.light_effect;
            DarkEffect = attribute.dark_effect;

            FireImmune = attribute.fire_immune;
            IceImmune = attribute.ice_immune;
            // The server field is named bright_immune, and it is stored in LightImmune.
            LightImmune = attribute.bright_immune;
            DarkImmune = attribute.dark_immune;
        }
    }

    /// <summary>
    /// Name, level and prestige act as optional updates: an empty name, level 0 or below, or
    /// negative prestige keeps the current value. Vip, ranks, titles and the shown title ids come
    /// from the Client singleton, not from attr.
    /// </summary>
    public void ParsePlayer(RoleAttr attr)
    {
        if (attr != null)
        {
            if (!string.IsNullOrEmpty(attr.name))
            {
                Name = attr.name;
            }
            if (attr.level > 0)
            {
                Level = attr.level;
            }
            if (attr.prestige >= 0)
            {
                Prestige = attr.prestige;
            }
            Profession = attr.occupation;
            // The VIP level is read from the client's VIP manager instead of attr, so this
            // overload fits only the local player's own data.
            Vip = Client.VipMgr.Vip.Level;
            ParseRanks(Client.ClientRanks,Singleton<Client>.Instance.m_PveRankState);
            ParsePlayerTitle(Client.PlayerTitle);
            EquipGroupId = attr.equipGroupId;
            // Stored by reference, so the model and attr share one list; only this overload sets
            // OpenFashionIdList.
            OpenFashionIdList = attr.fashion_id_list;
            CurFashionId = attr.fashion_id;
            // Copied into a new list so later edits to the client's shown-title list do not change
            // this model.
            TitleId = new List<int>(Singleton<Client>.Instance.TitleShowId);
            //无效的
            if (CDataMgr.Fashion.GetData(CurFashionId) == null)
                CurFashionId = -1;

            //时装属性修改数据
            if (CDataMgr.Fashion.GetData(attr.fashion_battle_id) != null)
                CurBattleFashionId = attr.fashion_battle_id;

            CurStarFairy = attr.fairy_display_id;
        }
    }

    /// <summary>
    /// Same optional-update rules for name, level and prestige as the RoleAttr overload, but every
    /// other value, including VIP, ranks, titles and ladder score, comes from attr itself.
    /// </summary>
    public void ParsePlayer(PlayerAttr attr)
    {
        if (attr != null)
        {
            if (!string.IsNullOrEmpty(attr.name))
            {
                Name = attr.name;
            }
            if (attr.level > 0)
            {
                Level = attr.level;
            }
            if (attr.prestige >= 0)
            {
                Prestige = attr.prestige;
            }
            Vip = attr.vip;
            // A copy of the equipped-title list, so attr can be reused without changing this
            // model.
            TitleId = new List<int>(attr.equip_title_list);
            ParseRanks(attr.rank_list, attr.rank_state);
            ParsePlayerTitle(attr.title);
            Profession = attr.occupation;
            EquipGroupId = attr.equipGroupId; 
            CurFashionId = attr.fashion_id;
            if (CDataMgr.Fashion.GetData(CurFashionId) == null)
                CurFashionId = -1;

            // Same rule as the other overload: only a battle fashion id found in the table
            // replaces the current one.
            if (CDataMgr.Fashion.GetData(attr.fashion_battle_id) != null)
                CurBattleFashionId = attr.fashion_battle_id;

            LadderScore = attr.ladder_score;

            CurStarFairy = attr.fairy_display_id;
        }
    }

    /// <summary>
    /// Walks every row of the PlayerTitle table in row order and keeps the ones whose id bit is set
    /// in the title mask. For example, mask 5 (bits 0 and 2) keeps the rows with ids 1 and 3, and a
    /// mask of 0 leaves the list empty.
    /// </summary>
    public void ParsePlayerTitle(long title)
    {
        m_playerTitle.Clear();
        var count = CDataMgr.PlayerTitle.GetRecordCount();

        for (var i = 0; i < count; i++)
        {
            // Column 0 holds the title id that picks the mask bit, and column 1 the value passed
            // to the model as isDisplay.
            var id = CDataMgr.PlayerTitle.GetDataByNumber<int>(i, 0);
            var isDisplay = CDataMgr.PlayerTitle.GetDataByNumber<int>(i, 1);
            if (CheckTitleFlag(id, title))
            {
                var model = new PlayerTitleModel(id, isDisplay);
                m_playerTitle.Add(model);
            }
        }
    }

    /// <summary>
    /// Rebuilds m_ranks with one model per entry, in list order. rankList must not be null, because
    /// its Count is read right away. rankStatus is a bit mask that decides which rank types are
    /// shown.
    /// </summary>
    public void ParseRanks(List<PBRank> rankList,int rankStatus)
    {
        m_ranks.Clear();
        for (var i = 0; i < rankList.Count; i++)
        {
            var r = rankList[i];
            var model = new RankModel();
            model.Rank = r.rank;
            model.Type = r.rank_type;
            // The rank type picks the bit, so type 3 is shown when bit 2 of rankStatus is set;
            // status 4 gives true and status 3 gives false.
            model.IsDiaplay = CheckFlag(r.rank_type, rankStatus);
            m_ranks.Add(model);
        }
    }

    /// <summary>
    /// Builds a new model carrying this one's look, AI, skills and fashion, with stats scaled from
    /// this model by percent. Fields not assigned here, such as Vip, TitleId, FairySkills, the
    /// title and rank lists and the float multipliers, keep the new instance's defaults.
    /// </summary>
    public ModelPlayer CloneWithPercent(float percent = 1)
    {
        var model = new ModelPlayer();

        model.Id = Id;
        model.Name = Name;
        model.Level = Level;
        model.Under_Change_Dir = Under_Change_Dir;
        model.Profession = Profession;
        // The clone's Type is always set to 8, whatever this model's Type is.
        model.Type = 8;
        model.Under_Move = Under_Move;
        model.Under_Type = Under_Type;
        model.Zoom = Zoom;
        model.Check_Time = Check_Time;
        model.View = View;
        model.AI_Ids = AI_Ids;
        model.Attack_Ids = Attack_Ids;
        model.Skill_Ids = Skill_Ids;
        model.Animation_Tree = Animation_Tree;
        model.Prefab = Prefab;
        model.Actor = Actor;
        model.Weapon = Weapon;
        model.NewWeapon = NewWeapon;
        model.Body = Body;
        model.Before = Before;
        model.After = After;
        model.Collider_Width = Collider_Width;
        model.Collider_Height = Collider_Height;
        model.Collider_Deep = Collider_Deep;
        model.Is_Out = Is_Out;
        model.roar1 = roar1;
        model.roar2 = roar2;
        model.roar3 = roar3;
        model.roar4 = roar4;
        model.Talk = Talk;
        model.TypeCode = TypeCode;
        model.Move = Move;
        model.Ghost = Ghost;
        model.Hit_Height = Hit_Height;
        model.DropDownEffectId = DropDownEffectId;
        model.UnderAttackSound = UnderAttackSound;
        model.DeadSound = DeadSound;
        model.CurStarFairy = CurStarFairy;

        // A reference copy, so the clone and this model share one skill list and one fashion-id
        // list.
        model.UsableSkills = UsableSkills;
        model.BornToward = BornToward;

        model.ElementBuffFactor = ElementBuffFactor;
        // The clone always starts with WillWarning at 0, even when the source's value is
        // different.
        model.WillWarning = 0;
        model.InitSkillCD = InitSkillCD;
        model.EquipGroupId = EquipGroupId;
        model.OpenFashionIdList = OpenFashionIdList;

        model.CurFashionId = CurFashionId;
        model.CurBattleFashionId = CurBattleFashionId;
        // Stats are filled last, by the percent-based refresh that reads from this model.
        RefreshAttributeWithPercent(model, percent);
        return model;
    }

    /// <summary>
    /// 按照百分比刷新角色属性
    /// </summary>
    /// <param name="percent">Percent.</param>
    public void RefreshAttributeWithPercent(ModelPlayer model, float percent = 1)
    {
        // Each stat becomes source times percent, and the cast to int drops the fraction: with
        // Life 1000 and percent 0.55 the clone gets 550, and with Str 7 and percent 0.5 it gets 3.
        model.Life = (int)(Life*percent);
        model.Str = (int) (Str*percent);
        model.Int = (int) (Int*percent);
        model.Armour = (int) (Armour*percent);
        model.PhysicsAttack = (int) (PhysicsAttack*percent);
        model.MagicAttack = (int) (MagicAttack*percent);
        model.PhysicsDefence = (int) (PhysicsDefence*percent);
        model.MagicDefence = (int) (MagicDefence*percent);
        model.Crt = (int) (Crt*percent);
        model.CrtDam = (int) (CrtDam*percent);
        model.Tenacity = (int) (Tenacity*percent);

        model.Ward = (int) (Ward*percent);
        model.WardDam = (int) (WardDam*percent);
        model.BrokenArmour = (int) (BrokenArmour*percent);
        model.BrokenDam = (int) (BrokenDam*percent);

        model.FireMaster = (int) (FireMaster*percent);
        model.IceMaster = (int) (IceMaster*percent);
        model.LightMaster = (int) (LightMaster*percent);
        model.DarkMaster = (int) (DarkMaster*percent);

        model.FireDam = (int) (FireDam*percent);
        model.IceDam = (int) (IceDam*percent);
        model.LightDam = (int) (LightDam*percent);
        model.DarkDam = (int) (DarkDam*percent);

        model.FireDef = (int) (FireDef*percent);
        model.IceDef = (int) (IceDef*percent);
        model.LightDef = (int) (LightDef*percent);
        model.DarkDef = (int) (DarkDef*percent);

        model.FireEffect = (int) (FireEffect*percent);
        model.IceEffect = (int) (IceEffect*percent);
        model.LightEffect = (int) (LightEffect*percent);
        model.DarkEffect = (int) (DarkEffect*percent);

        model.KickHp = (int) (KickHp*percent);
        model.SuckHp = (int) (SuckHp*percent);
        model.TickHp = (int) (TickHp*percent);
        model.TickHpPre = (int) (TickHpPre*percent);
        model.DefHp = (int) (DefHp*percent);
        model.DefDam = (int) (DefDam*percent);
        model.IncDamagePer = (int) (IncDamagePer*percent);
        model.DecDamagePer = (int) (DecDamagePer*percent);
        // This value is copied without scaling by percent, unlike every other stat here.
        model.RedEquipGroupNotHitBack = RedEquipGroupNotHitBack;
        model.DrawSubPer = (int) (DrawSubPer*percent);

        model.FireImmune = (int) (FireImmune*percent);
        model.IceImmune = (int) (IceImmune*percent);
        model.LightImmune = (int) (LightImmune*percent);
        model.DarkImmune = (int) (DarkImmune*percent);
    }

    #endregion

    #region 判断称号和rank是否显示的方法

    /// <summary>
    /// Checks whether bit (i - 1) is set in status, so i counts bits from 1; i = 1 tests the lowest
    /// bit.
    /// </summary>
    private bool CheckFlag(int i, int status)
    {
        var t = 1 << (i - 1);
        return (t & status) > 0;
    }

    /// <summary>
    /// Used for title ids read from the PlayerTitle table, with ids counted from 1 in the same way
    /// as CheckFlag.
    /// </summary>
    private bool CheckTitleFlag(int i, long status)
    {
        // Same bit test as CheckFlag, against a 64-bit title mask. The shifted mask is computed as
        // a long before the AND with the long.
        var t = 1L << (i - 1);
        return (t & status) != 0;
    }

    #endregion

    #region Parse Skill
    /// <summary>
    /// A null list leaves both skill lists as they were. Type and Profession must be set first,
    /// because they choose which SkillList initialiser and output runs. Any Type other than Player
    /// or Mercenary leaves UsableSkills and FairySkills unchanged.
    /// </summary>
    public void ParseSkills(List<Skill> skills)
    {
        if (skills != null)
        {
            var skillTool = new SkillList();
            // Players run Init for their profession, record each skill's id, level and position,
            // then take both the usable and fairy skill lists.
            if (Type == SceneActorType.Player)
            {
                skillTool.Init(Profession);
                for (var i = 0; i < skills.Count; i++)
                {
                    var skill = skills[i];
                    skillTool.SetSkillInfo(skill.skill_id, skill.level, skill.pos);
                }
                UsableSkills = skillTool.GetUsableSkillsToGame();
                FairySkills = skillTool.GetUsableFairySkillsToGame();
            }
            // Mercenaries use InitMercenary and produce only UsableSkills; FairySkills keeps
            // whatever it held before.
            if (Type == SceneActorType.Mercenary)
            {
                skillTool.InitMercenary(Profession);
                for (var i = 0; i < skills.Count; i++)
                {
                    var skill = skills[i];
                    skillTool.SetSkillInfo(skill.skill_id, skill.level, skill.pos);
                }
                UsableSkills = skillTool.GetUsableMercenarySkillsToGame();
            }
        }
    }
    #endregion

    /// <summary>
    /// Same copy as the single-argument overload, with identical appearance, fixed Type 8 and
    /// zeroed WillWarning, but the scaled stats come from mpRole instead of this model. This lets a
    /// clone look like this model while fighting with another role's numbers.
    /// </summary>
    public ModelPlayer CloneWithPercent(ModelPlayer mpRole, float percent = 1)
    {
        var model = new ModelPlayer();

        model.Id = Id;
        model.Name = Name;
        model.Level = Level;
        model.Under_Change_Dir = Under_Change_Dir;
        model.Profession = Profession;
        model.Type = 8;
        model.Under_Move = Under_Move;
        model.Under_Type = Under_Type;
        model.Zoom = Zoom;
        model.Check_Time = Check_Time;
        model.View = View;
        model.AI_Ids = AI_Ids;
        model.Attack_Ids = Attack_Ids;
        model.Skill_Ids = Skill_Ids;
        model.Animation_Tree = Animation_Tree;
        model.Prefab = Prefab;
        model.Actor = Actor;
        model.Weapon = Weapon;
        model.NewWeapon = NewWeapon;
        model.Body = Body;
        model.Before = Before;
        model.After = After;
        model.Collider_Width = Collider_Width;
        model.Collider_Height = Collider_Height;
        model.Collider_Deep = Collider_Deep;
        model.Is_Out = Is_Out;
        model.roar1 = roar1;
        model.roar2 = roar2;
        model.roar3 = roar3;
        model.roar4 = roar4;
        model.Talk = Talk;
        model.TypeCode = TypeCode;
        model.Move = Move;
        model.Ghost = Ghost;
        model.Hit_Height = Hit_Height;
        model.DropDownEffectId = DropDownEffectId;
        model.UnderAttackSound = UnderAttackSound;
        model.DeadSound = DeadSound;
        model.CurStarFairy = CurStarFairy;

        model.UsableSkills = UsableSkills;
        model.BornToward = BornToward;

        model.ElementBuffFactor = ElementBuffFactor;
        model.WillWarning = 0;
        model.InitSkillCD = InitSkillCD;
        model.EquipGroupId = EquipGroupId;
        model.OpenFashionIdList = OpenFashionIdList;

        model.CurFashionId = CurFashionId;
        model.CurBattleFashionId = CurBattleFashionId;
        // The stat source is mpRole here; mpRole must not be null, because its fields are read for
        // every stat.
        RefreshAttributeWithPercent(model, mpRole,percent);
        return model;
    }

    /// <summary>
    /// 按照百分比用另一个角色的属性刷新角色属性
    /// </summary>
    /// <param name="percent">Percent.</param>
    public void RefreshAttributeWithPercent(ModelPlayer model,ModelPlayer mp, float percent = 1)
    {
        // The same scale-and-truncate rule as the single-source refresh, but every value is read
        // from mp; with mp.Life 2000 and percent 0.3 the model gets 600.
        model.Life = (int)(mp.Life * percent);
        model.Str = (int)(mp.Str * percent);
        model.Int = (int)(mp.Int * percent);
        model.Armour = (int)(mp.Armour * percent);
        model.PhysicsAttack = (int)(mp.PhysicsAttack * percent);
        model.MagicAttack = (int)(mp.MagicAttack * percent);
        model.PhysicsDefence = (int)(mp.PhysicsDefence * percent);
        model.MagicDefence = (int)(mp.MagicDefence * percent);
        model.Crt = (int)(mp.Crt * percent);
        model.CrtDam = (int)(mp.CrtDam * percent);
        model.Tenacity = (int)(mp.Tenacity * percent);

        model.Ward = (int)(mp.Ward * percent);
        model.WardDam = (int)(mp.WardDam * percent);
        model.BrokenArmour = (int)(mp.BrokenArmour * percent);
        model.BrokenDam = (int)(mp.BrokenDam * percent);

        model.FireMaster = (int)(mp.FireMaster * percent);
        model.IceMaster = (int)(mp.IceMaster * percent);
        model.LightMaster = (int)(mp.LightMaster * percent);
        model.DarkMaster = (int)(mp.DarkMaster * percent);

        model.FireDam = (int)(mp.FireDam * percent);
        model.IceDam = (int)(mp.IceDam * percent);
        model.LightDam = (int)(mp.LightDam * percent);
        model.DarkDam = (int)(mp.DarkDam * percent);

        model.FireDef = (int)(mp.FireDef * percent);
        model.IceDef = (int)(mp.IceDef * percent);
        model.LightDef = (int)(mp.LightDef * percent);
        model.DarkDef = (int)(mp.DarkDef * percent);

        model.FireEffect = (int)(mp.FireEffect * percent);
        model.IceEffect = (int)(mp.IceEffect * percent);
        model.LightEffect = (int)(mp.LightEffect * percent);
        model.DarkEffect = (int)(mp.DarkEffect * percent);

        model.KickHp = (int)(mp.KickHp * percent);
        model.SuckHp = (int)(mp.SuckHp * percent);
        model.TickHp = (int)(mp.TickHp * percent);
        model.TickHpPre = (int)(mp.TickHpPre * percent);
        model.DefHp = (int)(mp.DefHp * percent);
        model.DefDam = (int)(mp.DefDam * percent);
        model.IncDamagePer = (int)(mp.IncDamagePer * percent);
        model.DecDamagePer = (int)(mp.DecDamagePer * percent);
        // As in the single-source version, this value is copied from mp without scaling.
        model.RedEquipGroupNotHitBack = mp.RedEquipGroupNotHitBack;
        model.DrawSubPer = (int)(mp.DrawSubPer * percent);

        model.FireImmune = (int)(mp.FireImmune * percent);
        model.IceImmune = (int)(mp.IceImmune * percent);
        model.LightImmune = (int)(mp.LightImmune * percent);
        model.DarkImmune = (int)(mp.DarkImmune * percent);
    }
}
