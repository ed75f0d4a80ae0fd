// A plain stand-in for the game's servers: god souls embedded in the god weapons, by the shipped Gods_Weapon table.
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
    }

    /// <summary>
    /// A god weapon of a Gods_Weapon row takes up to its HoleNum souls; a soul embedded leaves the
    /// bag (one of its stack) and takes the first free hole; a soul offloaded leaves its hole for
    /// the bag.
    /// </summary>
    public class GodWeaponArea : RequestArea
    {
        public const int ErrorHolesFull = -107931;

        public override void Register(Dictionary<int, Action<GameSession, MemoryStream>> routes)
        {
            routes[NetOpcodes_C2SEnum.C2S_GODWEAPON_EMBED] = (s, b) => Embed(s, Serializer.Deserialize<C2SGodWeaponEmbed>(b));
            routes[NetOpcodes_C2SEnum.C2S_GODWEAPON_OFFLOAD] = (s, b) => Offload(s, Serializer.Deserialize<C2SGodWeaponOffload>(b));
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
    }
}
