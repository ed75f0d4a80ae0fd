// A plain stand-in for the game's servers: the role's own screens (rename, skills, costumes, titles).
using System;
using System.Collections.Generic;
using System.IO;
using net_protocol;
using ProtoBuf;

namespace GameServer
{
    public partial class ServerState
    {
        public int[] NewRoleTitles = new int[0];
    }

    public partial class Role
    {
        //--- the costumes bought and the one worn in town (-1: none)
        public List<int> Fashions = new List<int>();
        public int FashionId = -1;
        //--- the costume worn in battle (-1: none)
        public int FashionBattleId = -1;
        //--- the titles earned, and the one worn of each sort (Title_Rorm Sort)
        public List<int> Titles = new List<int>();
        public Dictionary<int, int> WornTitles = new Dictionary<int, int>();
        //--- the skill points spent (one comes at each odd level above the first)
        public int SkillPointsSpent;
    }

    /// <summary>
    /// A rename takes one rename card (item function 1003, as the client's ItemOperator opens the
    /// rename screen for it); the role's online friends hear the new name. Skills go up one level
    /// at a time, for gold; costumes are bought with diamonds; a title is earned once the role
    /// meets its condition and then worn, one of each sort.
    /// </summary>
    public class RoleArea : RequestArea
    {
        //--- error codes, shown by the client as the Texts line of that id
        public const int ErrorNoRenameCard = -104001;
        public const int ErrorNoSkill = -104002;
        public const int ErrorSkillLevel = -104003;
        public const int ErrorNoFashion = -104004;
        public const int ErrorNoTitle = -104005;
        public const int ErrorNoResetItem = -104020;
        public const int ErrorSkillPoints = -104021;

        public const int RenameCard = 1003;

        //--- the kinds of a title's condition (Title_Rorm TitleType): the role's level, the stages passed
        public const int TitleLevel = 1;
        public const int TitleScenes = 2;

        public override void Register(Dictionary<int, Action<GameSession, MemoryStream>> routes)
        {
            routes[NetOpcodes_C2SEnum.C2S_RENAME_ROLE] = (s, b) => Rename(s, Serializer.Deserialize<C2SRenameRole>(b));
            routes[NetOpcodes_C2SEnum.C2S_SKILL_UPDATE] = (s, b) => SkillUpdate(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_SKILL_POINTS_RESET] = (s, b) => SkillReset(s);
            routes[NetOpcodes_C2SEnum.C2S_SKILL_EQUIP] = (s, b) => SkillEquip(s, Serializer.Deserialize<C2SSkillEquip>(b));
            routes[NetOpcodes_C2SEnum.C2S_SKILL_POINTS_ROLE_LEVELUP] = (s, b) => SkillUpdate(s, Serializer.Deserialize<PBInt>(b).int_value, true);
            routes[NetOpcodes_C2SEnum.C2S_FASHION_BUY] = (s, b) => FashionBuy(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_FASHION_UPDATE] = (s, b) => FashionWear(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_FASHION_BATTLE_UPDATE] = (s, b) => FashionBattleWear(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_TITLE_DATA] = (s, b) => TitleList(s);
            routes[NetOpcodes_C2SEnum.C2S_TITLE_EQUIP_ON] = (s, b) => TitleWear(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_TITLE_CURRENT_VALUE] = (s, b) => TitleValue(s, Serializer.Deserialize<PBInt>(b).int_value);
        }

        /// <summary>
        /// The count of a title's condition, which the title page shows against its Condition_Num0.
        /// </summary>
        static int TitleCount(Role role, int titleId)
        {
            int type = Tables.Get("Title_Rorm").Int(titleId, "TitleType");
            return type == TitleLevel ? role.Level : type == TitleScenes ? role.PassedScenes.Count : 0;
        }

        /// <summary>
        /// Earns a title of a condition the role meets; true when it is new.
        /// </summary>
        static bool EarnTitle(Role role, int titleId)
        {
            Tables titles = Tables.Get("Title_Rorm");
            if (role.Titles.Contains(titleId) || titles.Int(titleId, "TitleType") <= 0 || TitleCount(role, titleId) < titles.Int(titleId, "Condition_Num0"))
            {
                return false;
            }
            role.Titles.Add(titleId);
            return true;
        }

        /// <summary>
        /// A title's progress; one whose condition is met comes with it.
        /// </summary>
        void TitleValue(GameSession session, int titleId)
        {
            Role role = session.Role;
            if (role == null || !Tables.Get("Title_Rorm").Has(titleId))
            {
                return;
            }
            S2CTitleCurrentValue resp = new S2CTitleCurrentValue();
            resp.title_id = titleId;
            resp.value = TitleCount(role, titleId);
            session.Send(NetOpcodes_S2CEnum.S2C_GET_TITLE_VALUE, resp);
            if (EarnTitle(role, titleId))
            {
                session.Send(NetOpcodes_S2CEnum.S2C_TITLE_ADD, new PBTitle() { title_id = titleId });
            }
        }

        /// <summary>
        /// The titles earned, those of a condition the role meets among them.
        /// </summary>
        void TitleList(GameSession session)
        {
            if (session.Role == null)
            {
                return;
            }
            foreach (int id in Tables.Get("Title_Rorm").Ids)
            {
                EarnTitle(session.Role, id);
            }
            S2CTitleName resp = new S2CTitleName();
            resp.item.AddRange(session.Role.Titles.ConvertAll(id => new PBTitle() { title_id = id }));
            session.Send(NetOpcodes_S2CEnum.S2C_TITLE_DATA, resp);
        }

        /// <summary>
        /// Wears a title the role has earned; the one worn of its sort comes off.
        /// </summary>
        void TitleWear(GameSession session, int titleId)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            if (!role.Titles.Contains(titleId))
            {
                Error(session, ErrorNoTitle);
                return;
            }
            int sort = Tables.Get("Title_Rorm").Int(titleId, "Sort");
            int worn;
            if (role.WornTitles.TryGetValue(sort, out worn) && worn != titleId)
            {
                PlayerAttr off = new PlayerAttr();
                off.role_id = role.RoleId;
                off.equip_title_list.Add(worn);
                session.Send(NetOpcodes_S2CEnum.S2C_TITLE_EQUIP_OFF, off);
            }
            role.WornTitles[sort] = titleId;
            PlayerAttr resp = new PlayerAttr();
            resp.role_id = role.RoleId;
            resp.equip_title_list.Add(titleId);
            session.Send(NetOpcodes_S2CEnum.S2C_TITLE_EQUIP_ON, resp);
        }

        /// <summary>
        /// A costume of the role's class (Fashion_Abi Profession) for its Expend in diamonds.
        /// </summary>
        void FashionBuy(GameSession session, int fashionId)
        {
            Role role = session.Role;
            Tables fashions = Tables.Get("Fashion_Abi");
            if (role == null)
            {
                return;
            }
            if (!fashions.Has(fashionId) || fashions.Int(fashionId, "Profession") != role.Occupation || role.Fashions.Contains(fashionId))
            {
                Error(session, ErrorNoFashion);
                return;
            }
            if (BagArea.PayDiamond(session, fashions.Int(fashionId, "Expend")))
            {
                role.Fashions.Add(fashionId);
                SendFashions(session);
            }
        }

        /// <summary>
        /// Wears a costume bought (-1 takes it off); the others in the city see it.
        /// </summary>
        void FashionWear(GameSession session, int fashionId)
        {
            Role role = Wearer(session, fashionId);
            if (role == null)
            {
                return;
            }
            role.FashionId = fashionId;
            SendFashions(session);
            S2CFashionUpdate notify = new S2CFashionUpdate();
            notify.role_id = role.RoleId;
            notify.fashion_id = fashionId;
            State.ToCity(role, NetOpcodes_S2CEnum.S2C_FASHION_UPDATE, notify);
        }

        /// <summary>
        /// Wears a costume bought in battle (-1 takes it off).
        /// </summary>
        void FashionBattleWear(GameSession session, int fashionId)
        {
            Role role = Wearer(session, fashionId);
            if (role == null)
            {
                return;
            }
            role.FashionBattleId = fashionId;
            session.Send(NetOpcodes_S2CEnum.S2C_BATTLE_FASHION_UPDATE, new PBInt() { int_value = fashionId });
        }

        /// <summary>
        /// The role that may wear the costume (one it bought, or -1: none); null when it has not bought it.
        /// </summary>
        Role Wearer(GameSession session, int fashionId)
        {
            Role role = session.Role;
            if (role != null && fashionId != -1 && !role.Fashions.Contains(fashionId))
            {
                Error(session, ErrorNoFashion);
                return null;
            }
            return role;
        }

        static void SendFashions(GameSession session)
        {
            S2CFashionUpdateNotify resp = new S2CFashionUpdateNotify();
            resp.fashion_id = session.Role.FashionId;
            resp.fashionInfo_list.AddRange(Fashions(session.Role));
            session.Send(NetOpcodes_S2CEnum.S2C_FASHION_UPDATE_NOTIFY, resp);
        }

        static List<PBFashionInfo> Fashions(Role role)
        {
            return role.Fashions.ConvertAll(id => new PBFashionInfo() { id = id });
        }

        /// <summary>
        /// The ladder score the skill tree's classes ask for (SkillTree NeedIntegral): the stand-in
        /// plays no ladder, so every role has 0. The role's costumes; a new role's titles.
        /// </summary>
        public override void FillEnter(Role role, S2CEnterData data)
        {
            if (role.Titles.Count == 0)
            {
                role.Titles.AddRange(State.NewRoleTitles);
            }
            data.ladder_info = new PBLadderInfo();
            data.role_attr.fashion_id = role.FashionId;
            data.role_attr.fashionInfo_list.AddRange(Fashions(role));
        }

        /// <summary>
        /// One level more of a skill of the role's class (Skills: UseProfession the class's bit,
        /// Skill_V the top level, Level_V and UnLock the role level each level needs, as the
        /// client's RoleSkillData reads them), for the gold of its Cost row.
        /// </summary>
        void SkillUpdate(GameSession session, int skillId, bool byPoints = false)
        {
            Role role = session.Role;
            Tables skills = Tables.Get("Skills");
            if (role == null)
            {
                return;
            }
            if (!skills.Has(skillId) || (skills.Int(skillId, "UseProfession") & (1 << role.Occupation)) == 0)
            {
                Error(session, ErrorNoSkill);
                return;
            }
            Skill skill = role.Skills.Find(k => k.skill_id == skillId);
            int level = skill == null ? 0 : skill.level;
            int levelStep = skills.Int(skillId, "Level_V");
            int roleLevel = levelStep == 1 ? level + 1 : skills.Int(skillId, "UnLock") + levelStep * level;
            if (level >= skills.Int(skillId, "Skill_V") || role.Level < roleLevel)
            {
                Error(session, ErrorSkillLevel);
                return;
            }
            int points = skills.Int(skillId, "StudySpCost");
            if (byPoints && SkillPoints(role) < points)
            {
                Error(session, ErrorSkillPoints);
                return;
            }
            if (!byPoints && !BagArea.PayMoney(session, Tables.Get("Cost").Int(level + 1, "MoneyCost" + skills.Int(skillId, "Money"))))
            {
                return;
            }
            if (skill == null)
            {
                skill = new Skill();
                skill.skill_id = skillId;
                skill.pos = -1;
                role.Skills.Add(skill);
            }
            skill.level = level + 1;
            if (!byPoints)
            {
                session.Send(NetOpcodes_S2CEnum.S2C_SKILL_UPDATE_RESP, skill);
                return;
            }
            role.SkillPointsSpent += points;
            session.Send(NetOpcodes_S2CEnum.S2C_SKILL_POINTS_ROLE_LEVELUP, skill);
            SendSkillPoints(session);
        }

        static int SkillPoints(Role role)
        {
            return (role.Level - 1) / 2 - role.SkillPointsSpent;
        }

        /// <summary>
        /// The role's skill points left, as the client counts them (CClientHandleMessage.HandleSkillPointsCount).
        /// </summary>
        public static void SendSkillPoints(GameSession session)
        {
            PBInt count = new PBInt();
            count.int_value = SkillPoints(session.Role);
            session.Send(NetOpcodes_S2CEnum.S2C_SKILL_POINTS_COUNT, count);
        }

        /// <summary>
        /// Puts a learned skill on a key of the battle bar (0-3); the skill that held the key comes off it.
        /// </summary>
        void SkillEquip(GameSession session, C2SSkillEquip req)
        {
            Role role = session.Role;
            Skill skill = role == null ? null : role.Skills.Find(k => k.skill_id == req.skillId);
            if (skill == null || skill.level <= 0 || req.pos < 0 || req.pos > 3)
            {
                Error(session, ErrorNoSkill);
                return;
            }
            Skill held = role.Skills.Find(k => k.pos == req.pos && k != skill);
            if (held != null)
            {
                held.pos = -1;
                session.Send(NetOpcodes_S2CEnum.S2C_SKILL_UNLOAD, held);
            }
            skill.pos = req.pos;
            session.Send(NetOpcodes_S2CEnum.S2C_SKILL_EQUIP, skill);
        }

        /// <summary>
        /// Takes one reset item (GameConfig 105) and resets the skills of the role's class as the
        /// client's SkillList.SkillReset does: a skill learned with points (StudySpCost) is lost and
        /// its points come back, the others are back at level 1, off the battle bar. The skills then
        /// come whole (S2C_SKILLS), so the open skill screens show their new levels.
        /// </summary>
        void SkillReset(GameSession session)
        {
            Role role = session.Role;
            Tables skills = Tables.Get("Skills");
            if (role == null)
            {
                return;
            }
            if (!BagArea.TakeItems(session, Tables.Get("GameConfig").Int(105, "Param"), 1))
            {
                Error(session, ErrorNoResetItem);
                return;
            }
            role.Skills.Clear();
            foreach (int id in skills.Ids)
            {
                if ((skills.Int(id, "UseProfession") & (1 << role.Occupation)) != 0 && skills.Int(id, "StudySpCost") == 0)
                {
                    Skill skill = new Skill();
                    skill.skill_id = id;
                    skill.level = 1;
                    skill.pos = -1;
                    role.Skills.Add(skill);
                }
            }
            role.SkillPointsSpent = 0;
            session.SendEmpty(NetOpcodes_S2CEnum.S2C_SKILL_POINTS_RESET);
            SendSkillPoints(session);
            S2CSkills now = new S2CSkills();
            now.skills.AddRange(role.Skills);
            session.Send(NetOpcodes_S2CEnum.S2C_SKILLS, now);
        }

        void Rename(GameSession session, C2SRenameRole req)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            S2CInventoryAddItem card = BagArea.FindItem(role, req.item_id);
            if (card == null || Tables.Item.Int(card.item_data.item_index, "Function") != RenameCard)
            {
                Error(session, ErrorNoRenameCard);
                return;
            }
            if (!State.RenameRole(role, req.new_name))
            {
                Error(session, LoginHandler.ErrorRoleNameTaken);
                return;
            }
            BagArea.TakeItem(session, card, 1, true);
            S2CRenameRoleNotify notify = new S2CRenameRoleNotify();
            notify.role_id = role.RoleId;
            notify.new_name = role.Name;
            foreach (long friendId in role.FriendIds)
            {
                GameSession friend = State.SessionOf(State.FindRoleById(friendId));
                if (friend != null)
                {
                    friend.Send(NetOpcodes_S2CEnum.S2C_RENAME_FIREND_LIST, notify);
                }
            }
            session.SendEmpty(NetOpcodes_S2CEnum.S2C_RENAME_SUCCESS);
        }
    }
}
