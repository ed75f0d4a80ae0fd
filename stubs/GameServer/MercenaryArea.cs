// A plain stand-in for the game's servers: the mercenaries recruited in the tavern, raised in quality and encouraged, by the shipped mercenary tables.
using System;
using System.Collections.Generic;
using System.IO;
using net_protocol;
using ProtoBuf;

namespace GameServer
{
    public partial class ServerState
    {
        public int NewRolePotentialPoints;
    }

    public partial class Role
    {
        public List<S2CMercenary> Mercenaries = new List<S2CMercenary>();
        public int PotentialPoints = -1;
        //--- bit (tavern ID - 1) set: that tavern mercenary is recruited
        public int TavernRecruited;
        //--- by slot: the encouragement rolled and not yet saved
        public Dictionary<int, PBMercenaryEncourageValue> EncourageRolls = new Dictionary<int, PBMercenaryEncourageValue>();
        //--- by part: the star of the mercenaries' equipment part (the requests name no mercenary)
        public Dictionary<int, int> MercenaryPartStars = new Dictionary<int, int>();
        //--- the trials fought (their ends)
        public int MercenaryTrials;
        //--- the trials bought today (as many as the role's Vip row's MVMTime)
        public int MercenaryTrialBuys;
        //--- the mercenaries activated (the base page's activate button)
        public bool MercenaryActive;
    }

    /// <summary>
    /// A tavern row's mercenary (MercenaryID) joins once, for one of its CostItem from the bag
    /// (-1: none), in the next mercenary slot. A quality step of a mercenary (its Mercenary_Rorm
    /// Quality and Profession, at its star) costs the Mercenary_QualityCost row's UseItemNum of
    /// UseItemID and Num gold and adds ProceedQualityExp; each UpExp of its Mercenary_QualityLv
    /// row is a star, and QualityStarNum stars make it its Next mercenary at star 0. A recruit knows
    /// its tavern row's Skill1-4 whose OpenQuality reaches no higher than its Quality, at level 1; a
    /// level more costs the Cost row of that level's PotentialNum potential points. A potential (0 life,
    /// 1 physics attack, 2 magic attack, 3 physics defence, 4 magic defence) rises a level for the
    /// CostPotentialDot of its Mercenary_Potential row, up to the cap of the Mercenary_Level row of the
    /// mercenary's profession and level. One mercenary at a time goes to battle (the one before
    /// rests); a dismissed one leaves his slot. A mercenary's soul opens once, for the GameConfig
    /// diamonds its confirm shows. The mercenaries are activated once, for GameConfig 338's diamonds
    /// (the client's ACTIVE_MER count then 1). A recruit has SkillPlaces places for skills from books
    /// (an item of function 2000-2300, its Para1 the skill): a book's skill goes into a free place,
    /// or else over an unlocked skill at random, for the Mercenary_SkillLock Num gold of the skills
    /// locked; two places stay unlocked.
    /// </summary>
    public class MercenaryArea : RequestArea
    {
        //--- error codes, shown by the client as the Texts line of that id
        public const int ErrorRecruited = -107101;
        public const int ErrorRecruitCost = -107102;
        public const int ErrorQualityCost = -107103;
        public const int ErrorPotentialPoints = -107104;
        public const int ErrorPotentialTop = -107105;
        public const int ErrorSkillLocks = -107106;
        //--- the places a mercenary learns skills into (no table holds the number)
        public const int SkillPlaces = 4;
        private Random m_Random = new Random();
        //--- the client's Mercenary.GetBag: a mercenary's equipment is bag 24 + his slot
        public const int MercenaryBagBase = 24;
        //--- the trials a day (no table holds the number)
        public const int TrialsPerDay = 5;
        //--- GameConfig: the diamonds a mercenary's soul opens for
        public const int ConfigSoulOpenCost = 340;
        //--- GameConfig: the diamonds the mercenaries are activated for
        public const int ConfigActiveCost = 338;
        //--- GameConfig: a trial bought's diamonds, their rise every three bought, their most (MercenaryTrialUI's)
        public const int ConfigTrialBuyCost = 14;
        public const int ConfigTrialBuyAddCost = 128;
        public const int ConfigTrialBuyMaxCost = 15;
        private static readonly string[] PotentialCaps = { "LifePotential", "PhysicsAttackPotential", "MagicAttackPotential", "PhysicsDefencePotential", "MagicDefencePotential" };

        public override void Register(Dictionary<int, Action<GameSession, MemoryStream>> routes)
        {
            routes[NetOpcodes_C2SEnum.C2S_MERCENARY_RECRUIT] = (s, b) => Recruit(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_MERCENARY_UP_QUALITY] = (s, b) => UpQuality(s, Serializer.Deserialize<C2SUpQuality>(b).slot);
            routes[NetOpcodes_C2SEnum.C2S_MERCENARY_POTENTIAL_UP] = (s, b) => PotentialUp(s, Serializer.Deserialize<C2SMercenaryPotentialUp>(b));
            routes[NetOpcodes_C2SEnum.C2S_MERCENARY_SKILL_INITIATIVES_LEVEL_UP] = (s, b) => SkillUp(s, Serializer.Deserialize<C2SMercenarySkillLevelUP>(b));
            routes[NetOpcodes_C2SEnum.C2S_MERCENARY_ENCOURAGE] = (s, b) => Encourage(s, Serializer.Deserialize<C2SMercenaryEncourage>(b));
            routes[NetOpcodes_C2SEnum.C2S_MERCENARY_ENCOURAGE_SAVE] = (s, b) => EncourageSave(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_MERCENARY_BATTLE_START] = (s, b) => TrialStart(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_MERCENARY_BATTLE_END] = (s, b) => TrialEnd(s);
            routes[NetOpcodes_C2SEnum.C2S_MERCENARY_BATTLE_COUNT_ADD] = (s, b) => TrialBuy(s);
            routes[NetOpcodes_C2SEnum.C2S_MERCENARY_SELECT] = (s, b) => Select(s, Serializer.Deserialize<PBInt>(b).int_value, 1);
            routes[NetOpcodes_C2SEnum.C2S_MERCENARY_TRUCE] = (s, b) => Select(s, Serializer.Deserialize<PBInt>(b).int_value, 0);
            routes[NetOpcodes_C2SEnum.C2S_MERCENARY_DISMISS] = (s, b) => Dismiss(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_MERCENARY_SOUL_OPEN] = (s, b) => SoulOpen(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_MERCENARY_SELECT_OPEN] = (s, b) => Activate(s);
            routes[NetOpcodes_C2SEnum.C2S_MERCENARY_SKILL_LOCK_STATUS] = (s, b) => SkillLock(s, Serializer.Deserialize<C2SMercenarySkillLockStatus>(b));
            routes[NetOpcodes_C2SEnum.C2S_MERCENARY_SKILL_USE_ITEM] = (s, b) => SkillStudy(s, Serializer.Deserialize<C2SMercenarySkillItem>(b));
            routes[NetOpcodes_C2SEnum.C2S_MERCENARY_EQUIP_ON] = (s, b) => EquipOn(s, Serializer.Deserialize<C2SMercenaryEquipOn>(b));
            routes[NetOpcodes_C2SEnum.C2S_MERCENARY_EQUIP_STAR_LIST] = (s, b) => PartStarList(s);
            routes[NetOpcodes_C2SEnum.C2S_MERCENARY_EQUIP_STAR_UP] = (s, b) => PartStarUp(s, Serializer.Deserialize<PBInt>(b).int_value);
        }

        public override void FillEnter(Role role, S2CEnterData data)
        {
            lock (role)
            {
                if (role.PotentialPoints < 0)
                {
                    role.PotentialPoints = State.NewRolePotentialPoints;
                }
                data.role_attr.potential_points = role.PotentialPoints;
                data.mercenarys.item.AddRange(role.Mercenaries);
                data.data_count.data_count.Add(TavernCount(role));
                data.data_count.data_count.Add(ActiveCount(role));
                AddDayCount(data, DayCountEnum.MERCENARY_BATTLE, TrialsPerDay + role.MercenaryTrialBuys - role.MercenaryTrials);
            }
        }

        /// <summary>
        /// A trial (the trial screen's match) sets the mercenary of the slot against another
        /// Mercenary_Rorm mercenary at its level, picked at random, while trials are left; the fight
        /// is the client's (the async PvP scene). Its end, won or lost, uses one of the day's trials.
        /// </summary>
        private void TrialStart(GameSession session, int slot)
        {
            Role role = session.Role;
            S2CMercenary mine = role == null ? null : role.Mercenaries.Find(m => m.mercenary.slot == slot);
            List<int> others = Tables.Get("Mercenary_Rorm").Ids.FindAll(id => mine != null && id != mine.mercenary.mercenary_id);
            if (mine == null || others.Count == 0 || role.MercenaryTrials >= TrialsPerDay + role.MercenaryTrialBuys)
            {
                return;
            }
            S2CMercenaryBattleStart msg = new S2CMercenaryBattleStart();
            msg.self = TrialAttr(role, mine.mercenary.mercenary_id, mine.mercenary.level, slot);
            msg.self.skills.AddRange(mine.mercenary.initiative_skills);
            msg.adversary = TrialAttr(role, others[m_Random.Next(others.Count)], mine.mercenary.level, -1);
            session.Send(NetOpcodes_S2CEnum.S2C_MERCENARY_TRIAL_START, msg);
        }

        private static PBMercenaryAttr TrialAttr(Role role, int mercenaryId, int level, int slot)
        {
            PBMercenaryAttr attr = new PBMercenaryAttr();
            attr.mercenary_id = mercenaryId;
            attr.role_name = role.Name;
            attr.level = level;
            attr.slot = slot;
            attr.battleAttr = new PlayerBattleAttr();
            return attr;
        }

        private void Select(GameSession session, int slot, int select)
        {
            Role role = session.Role;
            S2CMercenary chosen = role == null ? null : role.Mercenaries.Find(m => m.mercenary.slot == slot);
            if (chosen == null)
            {
                return;
            }
            lock (role)
            {
                foreach (S2CMercenary mercenary in role.Mercenaries)
                {
                    if (mercenary.mercenary.selected > 0 || mercenary == chosen)
                    {
                        mercenary.mercenary.selected = mercenary == chosen ? select : 0;
                        S2CSelect msg = new S2CSelect();
                        msg.slot = mercenary.mercenary.slot;
                        msg.select = mercenary.mercenary.selected;
                        session.Send(NetOpcodes_S2CEnum.S2C_MERCENARY_SELECT, msg);
                    }
                }
            }
        }

        private void SoulOpen(GameSession session, int slot)
        {
            Role role = session.Role;
            S2CMercenary chosen = role == null ? null : role.Mercenaries.Find(m => m.mercenary.slot == slot);
            if (chosen == null || chosen.mercenary.soul_is_open || !BagArea.PayDiamond(session, Tables.GameConfig.Int(ConfigSoulOpenCost, "Param")))
            {
                return;
            }
            chosen.mercenary.soul_is_open = true;
            PBInt msg = new PBInt();
            msg.int_value = slot;
            session.Send(NetOpcodes_S2CEnum.S2C_MERCENARY_SOUL_OPEN, msg);
        }

        /// <summary>
        /// A piece of the role's bag (an equipment row whose UseLv the mercenary's level reaches)
        /// goes to the slot of its PartID in the mercenary's bag (24 + his slot, the client's
        /// Mercenary.GetBag); the piece worn there before takes its place in the role's bag.
        /// </summary>
        private void EquipOn(GameSession session, C2SMercenaryEquipOn request)
        {
            Role role = session.Role;
            S2CMercenary mercenary = role == null ? null : role.Mercenaries.Find(m => m.mercenary.slot == request.slot);
            S2CInventoryAddItem item = mercenary == null || request.itemId == null ? null : BagArea.FindItem(role, request.itemId.long_value);
            if (item == null || BagArea.BagOf(item.item_slot) != BagArea.MainBag || !Tables.Equip.Has(item.item_data.item_index)
                || Tables.Equip.Int(item.item_data.item_index, "UseLv") > mercenary.mercenary.level)
            {
                return;
            }
            lock (role)
            {
                int target = BagArea.Slot(MercenaryBagBase + request.slot, Tables.Equip.Int(item.item_data.item_index, "PartID"));
                S2CInventoryAddItem worn = BagArea.ItemAt(role, target);
                int from = item.item_slot;
                BagArea.MoveItem(session, item, target);
                if (worn != null)
                {
                    BagArea.MoveItem(session, worn, from);
                }
            }
        }

        private void PartStarList(GameSession session)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (role)
            {
                EquipArea.SendPartStars(session, role.MercenaryPartStars, NetOpcodes_S2CEnum.S2C_MER_EQUIP_LIST);
            }
        }

        /// <summary>
        /// As the role's part star (EquipArea), up to the StarMax of the piece the mercenary in battle wears there.
        /// </summary>
        private void PartStarUp(GameSession session, int part)
        {
            Role role = session.Role;
            S2CMercenary fighter = role == null ? null : role.Mercenaries.Find(m => m.mercenary.selected > 0);
            if (fighter == null)
            {
                return;
            }
            lock (role)
            {
                EquipArea.RaisePartStar(session, role.MercenaryPartStars, part, BagArea.Slot(MercenaryBagBase + fighter.mercenary.slot, part), NetOpcodes_S2CEnum.S2C_MER_EQUIP_UP_STAR);
            }
        }

        private void SkillLock(GameSession session, C2SMercenarySkillLockStatus req)
        {
            Role role = session.Role;
            S2CMercenary mine = role == null ? null : role.Mercenaries.Find(m => m.mercenary.slot == req.slot);
            PBMercenarySkill skill = mine == null ? null : mine.mercenary.skills.Find(k => k.skill_id == req.skill_id);
            if (skill == null)
            {
                return;
            }
            if (req.@lock && mine.mercenary.skills.FindAll(k => k.@lock).Count >= mine.mercenary.skill_slot - 2)
            {
                Error(session, ErrorSkillLocks);
                return;
            }
            skill.@lock = req.@lock;
            S2CMercenarySkillLockStatus msg = new S2CMercenarySkillLockStatus();
            msg.slot = req.slot;
            msg.skill_id = req.skill_id;
            msg.@lock = req.@lock;
            session.Send(NetOpcodes_S2CEnum.S2C_MERCENARY_SKILL_LOCK_STATUS, msg);
        }

        private void SkillStudy(GameSession session, C2SMercenarySkillItem req)
        {
            Role role = session.Role;
            S2CMercenary mine = role == null ? null : role.Mercenaries.Find(m => m.mercenary.slot == req.slot);
            int function = Tables.Item.Int(req.item_id, "Function");
            int learnt = Tables.Item.Int(req.item_id, "Para1");
            if (mine == null || function < 2000 || function > 2300 || mine.mercenary.skills.Exists(k => k.skill_id == learnt))
            {
                return;
            }
            lock (role)
            {
                List<PBMercenarySkill> skills = mine.mercenary.skills;
                List<PBMercenarySkill> free = skills.FindAll(k => !k.@lock);
                if (BagArea.CountItems(role, req.item_id) == 0 || skills.Count >= mine.mercenary.skill_slot && free.Count == 0
                    || !BagArea.PayMoney(session, Tables.Get("Mercenary_SkillLock").Int(skills.Count - free.Count, "Num")))
                {
                    return;
                }
                BagArea.TakeItems(session, req.item_id, 1);
                PBMercenarySkill skill = new PBMercenarySkill();
                skill.skill_id = learnt;
                if (skills.Count < mine.mercenary.skill_slot)
                {
                    skills.Add(skill);
                }
                else
                {
                    skills[skills.IndexOf(free[m_Random.Next(free.Count)])] = skill;
                }
                S2CMercenarySkillsStudy msg = new S2CMercenarySkillsStudy();
                msg.slot = req.slot;
                msg.skill_id = learnt;
                msg.skillIds.AddRange(skills);
                session.Send(NetOpcodes_S2CEnum.S2C_MERCENARY_SKILL_USE_ITEM, msg);
            }
        }

        private void Dismiss(GameSession session, int slot)
        {
            Role role = session.Role;
            if (role == null || role.Mercenaries.RemoveAll(m => m.mercenary.slot == slot) == 0)
            {
                return;
            }
            PBInt msg = new PBInt();
            msg.int_value = slot;
            session.Send(NetOpcodes_S2CEnum.S2C_MERCENARY_DISMISS, msg);
        }

        /// <summary>
        /// A trial more, as many a day as the role's Vip row's MVMTime, for the client's price: GameConfig
        /// 14's diamonds and 128's more for every three bought before, at most 15's.
        /// </summary>
        private void TrialBuy(GameSession session)
        {
            Role role = session.Role;
            if (role == null || role.MercenaryTrialBuys >= Tables.Get("Vip").Int(role.VipLevel, "MVMTime"))
            {
                return;
            }
            int cost = SteppedPrice(ConfigTrialBuyCost, role.MercenaryTrialBuys, 3, ConfigTrialBuyAddCost, ConfigTrialBuyMaxCost);
            if (!BagArea.PayDiamond(session, cost))
            {
                return;
            }
            DayCount(session, DayCountEnum.MERCENARY_BATTLE_COUNT_BUY, ++role.MercenaryTrialBuys);
            DayCount(session, DayCountEnum.MERCENARY_BATTLE, TrialsPerDay + role.MercenaryTrialBuys - role.MercenaryTrials);
        }

        private void TrialEnd(GameSession session)
        {
            Role role = session.Role;
            if (role == null || role.MercenaryTrials >= TrialsPerDay + role.MercenaryTrialBuys)
            {
                return;
            }
            DayCount(session, DayCountEnum.MERCENARY_BATTLE, TrialsPerDay + role.MercenaryTrialBuys - ++role.MercenaryTrials);
            session.SendEmpty(NetOpcodes_S2CEnum.S2C_MERCENARY_TRIAL_END);
        }

        private void Activate(GameSession session)
        {
            Role role = session.Role;
            if (role == null || role.MercenaryActive || !BagArea.PayDiamond(session, Tables.GameConfig.Int(ConfigActiveCost, "Param")))
            {
                return;
            }
            role.MercenaryActive = true;
            session.Send(NetOpcodes_S2CEnum.S2C_DATA_COUNT, ActiveCount(role));
        }

        private static PBCount ActiveCount(Role role)
        {
            PBCount count = new PBCount();
            count.id = (int)DataCountEnum.ACTIVE_MER;
            count.count = role.MercenaryActive ? 1 : 0;
            return count;
        }

        private static PBCount TavernCount(Role role)
        {
            PBCount count = new PBCount();
            count.id = (int)PBLoginCountType.PB_LOGIN_MERCENARY_TAVERN_MERCENARYS;
            count.count = role.TavernRecruited;
            return count;
        }

        private void Recruit(GameSession session, int mercenaryId)
        {
            Role role = session.Role;
            Tables tavern = Tables.Get("Mercenary_Tavern");
            int type = tavern.Find("MercenaryID", mercenaryId);
            if (role == null || type <= 0)
            {
                return;
            }
            lock (role)
            {
                if ((role.TavernRecruited >> (type - 1) & 1) == 1)
                {
                    Error(session, ErrorRecruited);
                    return;
                }
                int cost = tavern.Int(type, "CostItem");
                if (cost != -1 && !BagArea.TakeItems(session, cost, 1))
                {
                    Error(session, ErrorRecruitCost);
                    return;
                }
                role.TavernRecruited |= 1 << (type - 1);
                S2CMercenary mercenary = new S2CMercenary();
                mercenary.mercenary = new PBMercenary();
                while (role.Mercenaries.Exists(m => m.mercenary.slot == mercenary.mercenary.slot))
                {
                    mercenary.mercenary.slot++;
                }
                mercenary.mercenary.mercenary_id = mercenaryId;
                mercenary.mercenary.level = 1;
                mercenary.mercenary.skill_slot = SkillPlaces;
                mercenary.mercenary.encourageValue = new PBMercenaryEncourageValue();
                int quality = Tables.Get("Mercenary_Rorm").Int(mercenaryId, "Quality");
                for (int i = 1; i <= 4; i++)
                {
                    int skill = tavern.Int(type, "Skill" + i);
                    if (skill != -1 && tavern.Int(type, "OpenQuality" + i) <= quality)
                    {
                        Skill learnt = new Skill();
                        learnt.skill_id = skill;
                        learnt.level = 1;
                        learnt.pos = i - 1;
                        mercenary.mercenary.initiative_skills.Add(learnt);
                    }
                }
                mercenary.battleAttr = new PBMercenaryBattleAttr();
                mercenary.battleAttr.slot = mercenary.mercenary.slot;
                mercenary.battleAttr.attr = new PlayerBattleAttr();
                role.Mercenaries.Add(mercenary);
                session.Send(NetOpcodes_S2CEnum.S2C_DATA_COUNT, TavernCount(role));
                session.Send(NetOpcodes_S2CEnum.S2C_MERCENARY_RECRUIT, mercenary);
            }
        }

        /// <summary>
        /// The id of the table's row whose fields hold the values, or -1.
        /// </summary>
        private static int RowOf(Tables table, string[] fields, params int[] values)
        {
            foreach (int id in table.Ids)
            {
                int i = 0;
                while (i < fields.Length && table.Int(id, fields[i]) == values[i])
                {
                    i++;
                }
                if (i == fields.Length)
                {
                    return id;
                }
            }
            return -1;
        }

        private void UpQuality(GameSession session, int slot)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (role)
            {
                S2CMercenary mercenary = role.Mercenaries.Find(e => e.mercenary.slot == slot);
                if (mercenary == null)
                {
                    return;
                }
                PBMercenary m = mercenary.mercenary;
                Tables rorm = Tables.Get("Mercenary_Rorm");
                Tables cost = Tables.Get("Mercenary_QualityCost");
                Tables level = Tables.Get("Mercenary_QualityLv");
                int quality = rorm.Int(m.mercenary_id, "Quality");
                int profession = rorm.Int(m.mercenary_id, "Profession");
                int costRow = RowOf(cost, new[] { "QualityLv", "StarLv" }, quality, m.star);
                int levelRow = RowOf(level, new[] { "QualityLv", "Profession", "StarLv" }, quality, profession, m.star);
                if (costRow < 0 || levelRow < 0)
                {
                    return;
                }
                if (BagArea.CountItems(role, cost.Int(costRow, "UseItemID")) < cost.Int(costRow, "UseItemNum"))
                {
                    Error(session, ErrorQualityCost);
                    return;
                }
                if (!BagArea.PayMoney(session, cost.Int(costRow, "Num")))
                {
                    return;
                }
                BagArea.TakeItems(session, cost.Int(costRow, "UseItemID"), cost.Int(costRow, "UseItemNum"));
                int add = cost.Int(costRow, "ProceedQualityExp");
                m.experience += add;
                if (m.experience >= level.Int(levelRow, "UpExp"))
                {
                    m.experience -= level.Int(levelRow, "UpExp");
                    m.star++;
                    if (m.star >= rorm.Int(m.mercenary_id, "QualityStarNum") && rorm.Has(rorm.Int(m.mercenary_id, "Next")))
                    {
                        m.mercenary_id = rorm.Int(m.mercenary_id, "Next");
                        m.star = 0;
                    }
                }
                S2CUpQuality msg = new S2CUpQuality();
                msg.slot = slot;
                msg.mercenary_id = m.mercenary_id;
                msg.experience = m.experience;
                msg.star = m.star;
                msg.addExp = add;
                session.Send(NetOpcodes_S2CEnum.S2C_MERCENARY_UP_QUALITY, msg);
            }
        }

        private void SkillUp(GameSession session, C2SMercenarySkillLevelUP request)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (role)
            {
                S2CMercenary mercenary = role.Mercenaries.Find(e => e.mercenary.slot == request.slot);
                Skill skill = mercenary == null ? null : mercenary.mercenary.initiative_skills.Find(e => e.skill_id == request.skill_id);
                Tables cost = Tables.Get("Cost");
                if (skill == null || !cost.Has(skill.level + 1))
                {
                    return;
                }
                int points = cost.Int(skill.level + 1, "PotentialNum");
                if (role.PotentialPoints < points)
                {
                    Error(session, ErrorPotentialPoints);
                    return;
                }
                role.PotentialPoints -= points;
                skill.level++;
                SendPotentialPoints(session, role);
                session.Send(NetOpcodes_S2CEnum.S2C_MERCENARY_SKILL_INITIATIVES_LEVEL_UP, skill);
            }
        }

        private static void SendPotentialPoints(GameSession session, Role role)
        {
            PBLong left = new PBLong();
            left.long_value = role.PotentialPoints;
            session.Send(NetOpcodes_S2CEnum.S2C_MERCENARY_POTENTIAL_POINTS_COUNT, left);
        }

        private void PotentialUp(GameSession session, C2SMercenaryPotentialUp request)
        {
            Role role = session.Role;
            if (role == null || request.type < 0 || request.type >= PotentialCaps.Length)
            {
                return;
            }
            lock (role)
            {
                S2CMercenary mercenary = role.Mercenaries.Find(e => e.mercenary.slot == request.slot);
                if (mercenary == null)
                {
                    return;
                }
                PBMercenary m = mercenary.mercenary;
                int[] potentials = { m.potential_life, m.potential_physics_attack, m.potential_magic_attack, m.potential_physics_defence, m.potential_magic_defence };
                int level = potentials[request.type];
                int levelRow = RowOf(Tables.Get("Mercenary_Level"), new[] { "Profession", "Grade" }, Tables.Get("Mercenary_Rorm").Int(m.mercenary_id, "Profession"), m.level);
                Tables potential = Tables.Get("Mercenary_Potential");
                if (levelRow < 0 || level >= Tables.Get("Mercenary_Level").Int(levelRow, PotentialCaps[request.type]) || !potential.Has(level))
                {
                    Error(session, ErrorPotentialTop);
                    return;
                }
                int points = potential.Int(level, "CostPotentialDot");
                if (role.PotentialPoints < points)
                {
                    Error(session, ErrorPotentialPoints);
                    return;
                }
                role.PotentialPoints -= points;
                level++;
                switch (request.type)
                {
                    case 0: m.potential_life = level; break;
                    case 1: m.potential_physics_attack = level; break;
                    case 2: m.potential_magic_attack = level; break;
                    case 3: m.potential_physics_defence = level; break;
                    default: m.potential_magic_defence = level; break;
                }
                SendPotentialPoints(session, role);
                S2CMercenaryPotentialUp msg = new S2CMercenaryPotentialUp();
                msg.slot = request.slot;
                //--- the client's PotentialType counts from 1 (E_PT_LIFE)
                msg.type = request.type + 1;
                msg.potential = level;
                session.Send(NetOpcodes_S2CEnum.S2C_MERCENARY_POTENTIAL_UP, msg);
            }
        }

        /// <summary>
        /// An encouragement of the mercenary's fight level and type (its Mercenary_Encourage row)
        /// costs the row's MoneyNum gold (MoneyType 1) or diamonds, and rolls each of the four
        /// values by min_pro down to add_pro up, within 0 and the mercenary's EncourageNum; a save
        /// keeps the roll, and the fight level rises while the sum reaches the next Mercenary_fight
        /// row's NumSum.
        /// </summary>
        private void Encourage(GameSession session, C2SMercenaryEncourage req)
        {
            Role role = session.Role;
            S2CMercenary mercenary = role == null ? null : role.Mercenaries.Find(e => e.mercenary.slot == req.slot);
            if (mercenary == null)
            {
                return;
            }
            lock (role)
            {
                PBMercenaryEncourageValue now = mercenary.mercenary.encourageValue;
                Tables rows = Tables.Get("Mercenary_Encourage");
                int row = RowOf(rows, new[] { "FlghtLv", "Encourage" }, now.fight, req.type);
                if (row < 0 || !(rows.Int(row, "MoneyType") == 1 ? BagArea.PayMoney(session, rows.Int(row, "MoneyNum")) : BagArea.PayDiamond(session, rows.Int(row, "MoneyNum"))))
                {
                    return;
                }
                int top = Tables.Get("Mercenary_Rorm").Int(mercenary.mercenary.mercenary_id, "EncourageNum");
                Func<int, int> roll = v => Math.Max(0, Math.Min(top, v + m_Random.Next(-rows.Int(row, "min_pro"), rows.Int(row, "add_pro") + 1)));
                PBMercenaryEncourageValue rolled = new PBMercenaryEncourageValue();
                rolled.stamina = roll(now.stamina);
                rolled.strength = roll(now.strength);
                rolled.armor = roll(now.armor);
                rolled.intelligence = roll(now.intelligence);
                rolled.fight = now.fight;
                role.EncourageRolls[req.slot] = rolled;
                session.Send(NetOpcodes_S2CEnum.S2C_MERCENARY_ENCOURAGE, rolled);
            }
        }

        private void EncourageSave(GameSession session, int slot)
        {
            Role role = session.Role;
            S2CMercenary mercenary = role == null ? null : role.Mercenaries.Find(e => e.mercenary.slot == slot);
            PBMercenaryEncourageValue rolled;
            if (mercenary == null || !role.EncourageRolls.TryGetValue(slot, out rolled))
            {
                return;
            }
            lock (role)
            {
                role.EncourageRolls.Remove(slot);
                Tables fights = Tables.Get("Mercenary_fight");
                int sum = rolled.stamina + rolled.strength + rolled.armor + rolled.intelligence;
                while (fights.Has(rolled.fight + 1) && sum >= fights.Int(rolled.fight + 1, "NumSum"))
                {
                    rolled.fight++;
                }
                mercenary.mercenary.encourageValue = rolled;
                session.Send(NetOpcodes_S2CEnum.S2C_MERCENARY_ENCOURAGE_SAVE, rolled);
            }
        }
    }
}
