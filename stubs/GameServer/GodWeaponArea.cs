// A plain stand-in for the game's servers: god souls embedded in the god weapons, by the shipped Gods_Weapon table, and the weapon dungeon's stages, by Gods_Barrier.
using System;
using System.Collections.Generic;
using System.IO;
using net_protocol;
using ProtoBuf;

namespace GameServer
{
    public partial class ServerState
    {
        public int[] NewRoleGodWeapons = new int[0];
    }

    public partial class Role
    {
        public Dictionary<int, S2CGodWeapon> GodWeapons = new Dictionary<int, S2CGodWeapon>();
        //--- the weapon dungeon: its stages passed, the day's entries used and bought
        public List<int> GodWeaponScenes = new List<int>();
        public int GodWeaponEntries;
        public int GodWeaponEntriesBought;
    }

    /// <summary>
    /// A god weapon of a Gods_Weapon row takes up to its HoleNum souls; a soul embedded leaves the
    /// bag (one of its stack) and takes the first free hole; a soul offloaded leaves its hole for
    /// the bag. A weapon dungeon stage (a Gods_Barrier row) is open once its ParentNum stages are
    /// passed; an entry, fought or run automatically (hang: the stage's award without the fight),
    /// uses one of the day's entries (a fought one holds the role in the stage till its out), and a win passes it. An entry more costs 10 diamonds for each
    /// bought that day and 10, at most 100 (the client's price).
    /// </summary>
    public class GodWeaponArea : RequestArea
    {
        public const int ErrorHolesFull = -107931;
        public const int ErrorNoEntries = -107932;
        public const int ErrorStageShut = -107933;
        //--- the dungeon's entries a day (no table holds the number)
        public const int EntriesPerDay = 5;

        public override void Register(Dictionary<int, Action<GameSession, MemoryStream>> routes)
        {
            routes[NetOpcodes_C2SEnum.C2S_GODWEAPON_EMBED] = (s, b) => Embed(s, Serializer.Deserialize<C2SGodWeaponEmbed>(b));
            routes[NetOpcodes_C2SEnum.C2S_GODWEAPON_OFFLOAD] = (s, b) => Offload(s, Serializer.Deserialize<C2SGodWeaponOffload>(b));
            routes[NetOpcodes_C2SEnum.C2S_GODWEAPON_ENTER_SCENE] = (s, b) => EnterStage(s, Serializer.Deserialize<PBInt>(b).int_value, false);
            routes[NetOpcodes_C2SEnum.C2S_GODWEAPON_HANG] = (s, b) => EnterStage(s, Serializer.Deserialize<PBInt>(b).int_value, true);
            routes[NetOpcodes_C2SEnum.C2S_GODWEAPON_OUT_SCENE] = (s, b) => OutStage(s, Serializer.Deserialize<C2SGodWeaponOutScene>(b));
            routes[NetOpcodes_C2SEnum.C2S_GODWEAPON_ADD_SECNE_COUNT] = (s, b) => BuyEntry(s);
        }

        /// <summary>
        /// The enter data names the role's god weapons with their souls (a new role's open ones
        /// empty).
        /// </summary>
        public override void FillEnter(Role role, S2CEnterData data)
        {
            lock (role)
            {
                foreach (int id in role.GodWeapons.Count == 0 ? State.NewRoleGodWeapons : new int[0])
                {
                    role.GodWeapons[id] = new S2CGodWeapon();
                    role.GodWeapons[id].weapon_id = id;
                }
                data.godWeaponList = new S2CGodWeaponList();
                data.godWeaponList.soul_weapon.AddRange(role.GodWeapons.Values);
                data.godWeaponList.pass_scene.AddRange(role.GodWeaponScenes);
                AddDayCount(data, DayCountEnum.GODWEAPON_SCENE_COUNT, EntriesLeft(role));
                AddDayCount(data, DayCountEnum.GODWEAPON_SCENE_BUY_COUNT, role.GodWeaponEntriesBought);
            }
        }

        private void Embed(GameSession session, C2SGodWeaponEmbed req)
        {
            Tables weapons = Tables.Get("Gods_Weapon");
            S2CInventoryAddItem soul = session.Role == null ? null : BagArea.FindItem(session.Role, req.god_soul_item_id);
            if (soul == null || !weapons.Has(req.god_weapon_id))
            {
                return;
            }
            S2CGodWeapon weapon;
            if (!session.Role.GodWeapons.TryGetValue(req.god_weapon_id, out weapon))
            {
                weapon = new S2CGodWeapon();
                weapon.weapon_id = req.god_weapon_id;
                session.Role.GodWeapons[req.god_weapon_id] = weapon;
            }
            if (weapon.god_soul.Count >= weapons.Int(req.god_weapon_id, "HoleNum"))
            {
                Error(session, ErrorHolesFull);
                return;
            }
            PBGodSoul embedded = new PBGodSoul();
            embedded.god_soul_id = soul.item_data.item_index;
            while (weapon.god_soul.Exists(g => g.pos == embedded.pos))
            {
                embedded.pos++;
            }
            weapon.god_soul.Add(embedded);
            BagArea.TakeItem(session, soul, 1, false);
            session.Send(NetOpcodes_S2CEnum.S2C_GOD_WEAPON_EMBED, weapon);
        }

        private void Offload(GameSession session, C2SGodWeaponOffload req)
        {
            S2CGodWeapon weapon = null;
            PBGodSoul soul = session.Role == null || !session.Role.GodWeapons.TryGetValue(req.god_weapon_id, out weapon) ? null
                : weapon.god_soul.Find(g => g.pos == req.pos);
            if (soul == null || !BagArea.GiveItem(session, soul.god_soul_id, 1))
            {
                return;
            }
            weapon.god_soul.Remove(soul);
            session.Send(NetOpcodes_S2CEnum.S2C_GOD_WEAPON_OFFLOAD, weapon);
        }

        private static int EntriesLeft(Role role)
        {
            return EntriesPerDay + role.GodWeaponEntriesBought - role.GodWeaponEntries;
        }

        private static bool StageOpen(Role role, int scene)
        {
            Tables stages = Tables.Get("Gods_Barrier");
            int stage = stages.Find("SceneID", scene);
            return stage > 0 && (stages.Str(stage, "ParentNum") == "-1"
                || Array.TrueForAll(stages.Str(stage, "ParentNum").Split(','), p => role.GodWeaponScenes.Contains(int.Parse(p))));
        }

        private void EnterStage(GameSession session, int scene, bool hang)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (role)
            {
                if (!StageOpen(role, scene))
                {
                    Error(session, ErrorStageShut);
                    return;
                }
                if (EntriesLeft(role) <= 0)
                {
                    Error(session, ErrorNoEntries);
                    return;
                }
                role.GodWeaponEntries++;
                DayCount(session, DayCountEnum.GODWEAPON_SCENE_COUNT, EntriesLeft(role));
                if (!hang)
                {
                    role.InScene = scene;
                    PBInt msg = new PBInt();
                    msg.int_value = scene;
                    session.Send(NetOpcodes_S2CEnum.S2C_GOD_WEAPON_ENTER_SCENE, msg);
                    return;
                }
                S2CGodWeaponHang resp = new S2CGodWeaponHang();
                PBAward award = SceneArea.MoneyAward(scene);
                if (award != null)
                {
                    resp.awards.Add(award);
                    BagArea.SetMoney(session, role.Money + award.param1);
                }
                session.Send(NetOpcodes_S2CEnum.S2C_GOD_WEAPON_HANG, resp);
            }
        }

        private void OutStage(GameSession session, C2SGodWeaponOutScene req)
        {
            Role role = session.Role;
            if (role != null && role.InScene == req.scene_id)
            {
                role.InScene = 0;
            }
            if (role != null && req.pass > 0 && StageOpen(role, req.scene_id) && !role.GodWeaponScenes.Contains(req.scene_id))
            {
                role.GodWeaponScenes.Add(req.scene_id);
            }
        }

        private void BuyEntry(GameSession session)
        {
            Role role = session.Role;
            if (role == null || !BagArea.PayDiamond(session, Math.Min(role.GodWeaponEntriesBought * 10 + 10, 100)))
            {
                return;
            }
            role.GodWeaponEntriesBought++;
            DayCount(session, DayCountEnum.GODWEAPON_SCENE_BUY_COUNT, role.GodWeaponEntriesBought);
            DayCount(session, DayCountEnum.GODWEAPON_SCENE_COUNT, EntriesLeft(role));
        }
    }
}
