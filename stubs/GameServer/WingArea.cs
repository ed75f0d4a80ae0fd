// A plain stand-in for the game's servers: the role's wing data, the wing it shows in town, its god lights, the hell maps' battles and the virtues they redeem, their upgrade and bless.
using System;
using System.Collections.Generic;
using System.IO;
using net_protocol;
using ProtoBuf;

namespace GameServer
{
    public partial class ServerState
    {
        public int NewRoleWingLevel;
    }

    public partial class Role
    {
        public int WingLevel = -1;
        //--- the wing shown in town, 0: none
        public int WingShown;
        public int GodFeathers;
        public List<GodLight> GodLights;
        public int GodLightCollects = -1;
        //--- the heaven refreshed (the client's St_WingLight.bTreble)
        public bool GodLightsTreble;
        //--- the wing-map battles passed, and the one being fought
        public List<int> WingBarriersPassed = new List<int>();
        public int WingBarrier;
        //--- the virtues redeemed, by id
        public Dictionary<int, Virtue> WingVirtues = new Dictionary<int, Virtue>();
    }

    /// <summary>
    /// The role shows any wing from 1 up to its wing level, or none (0). The god lights are the
    /// Wi_Heaven rows its wing level opens (OpenLight): of them the first Wi_Config LightNum1 burn
    /// small, the next LightNum2 middle, the next LightNum3 big; a collect (FreeTimes a day) of a
    /// burning light puts it out for the Light1/2/3 god feathers of its size. A refresh of the
    /// heaven, for Wi_Config's LightCost diamonds, lights them all again as at first and marks the
    /// heaven treble (refreshed). Each Wi_Hell
    /// row is a map of the Wi_Barrier battles of its HellLv: a battle opens once those of its
    /// PreBar are passed; its enter starts its SceneID, and a won fight passes it; a map whose
    /// battles are all passed is redeemed, and with it the Wi_Virtue row its OpenVir names, at the
    /// first Wi_Virtuelevel. A virtue's upgrade costs its level's Plume god feathers and Money gold
    /// (or Xcost diamonds and Ycost gold) and goes to the next level with the chance BasePercent
    /// (in ten-thousandths) and the rest in the share of its god points to MaxLight; a failed one
    /// adds LowLight to HighLight god points, up to MaxLight. A redeemed virtue comes with one
    /// bless, which fills its god points to MaxLight for Wi_Config's MaxCost diamonds.
    /// </summary>
    public class WingArea : RequestArea
    {
        //--- error codes, shown by the client as the Texts line of that id
        public const int ErrorWingNotReached = -107801;
        public const int ErrorNoCollects = -107802;
        public const int ErrorNoFeathers = -107803;
        //--- a god light's status as the client's WingMapLightState counts it
        public const int LightHidden = 0;
        public const int LightBurning = 1;
        public const int LightOut = 2;

        public override void Register(Dictionary<int, Action<GameSession, MemoryStream>> routes)
        {
            routes[NetOpcodes_C2SEnum.C2S_WING_GET_DATA] = (s, b) => Get(s);
            routes[NetOpcodes_C2SEnum.C2S_WING_COLLECT_GOD_LIGHT] = (s, b) => Collect(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_WING_HIDE] = (s, b) => Show(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_WING_REFRESH_HEAVEN] = (s, b) => RefreshHeaven(s);
            routes[NetOpcodes_C2SEnum.C2S_WING_ENTER_SCENE] = (s, b) => EnterBattle(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_WING_OUT_SCENE] = (s, b) => OutBattle(s, Serializer.Deserialize<PBBool>(b).bool_value);
            routes[NetOpcodes_C2SEnum.C2S_WING_UPGRADE_VIRTUE] = (s, b) => UpgradeVirtue(s, Serializer.Deserialize<C2SUpgradeVirtue>(b));
            routes[NetOpcodes_C2SEnum.C2S_WING_USE_BLESS] = (s, b) => UseBless(s, Serializer.Deserialize<PBInt>(b).int_value);
        }

        public override void FillEnter(Role role, S2CEnterData data)
        {
            lock (role)
            {
                if (role.WingLevel < 0)
                {
                    role.WingLevel = State.NewRoleWingLevel;
                    role.WingShown = role.WingLevel;
                }
                if (role.GodLightCollects < 0)
                {
                    role.GodLightCollects = Tables.Get("Wi_Config").Int(1, "FreeTimes");
                }
                AddDayCount(data, DayCountEnum.WING_LIGHT_LESS_TIME, role.GodLightCollects);
            }
        }

        private void Get(GameSession session)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            S2CWingData msg = new S2CWingData();
            msg.wingType = role.WingLevel;
            msg.isShow = role.WingShown > 0;
            msg.displayWingType = role.WingShown;
            msg.godFeatherNum = role.GodFeathers;
            msg.heaven = new Heaven();
            msg.heaven.isTreble = role.GodLightsTreble;
            lock (role)
            {
                msg.heaven.godLightList.AddRange(Lights(role));
                msg.hellList.AddRange(Hells(role));
                msg.virtueList.AddRange(Virtues(role));
            }
            session.Send(NetOpcodes_S2CEnum.S2C_ENTER_WING_SCENE, msg);
        }

        private void Show(GameSession session, int wing)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            if (wing < 0 || wing > role.WingLevel)
            {
                Error(session, ErrorWingNotReached);
                return;
            }
            role.WingShown = wing;
            PBInt msg = new PBInt();
            msg.int_value = wing;
            session.Send(NetOpcodes_S2CEnum.S2C_HIDE_WING, msg);
        }

        private static List<GodLight> Lights(Role role)
        {
            if (role.GodLights == null)
            {
                role.GodLights = new List<GodLight>();
                Tables heaven = Tables.Get("Wi_Heaven");
                Tables config = Tables.Get("Wi_Config");
                int[] sizes = { config.Int(1, "LightNum1"), config.Int(1, "LightNum2"), config.Int(1, "LightNum3") };
                int type = 0;
                foreach (int id in heaven.Ids)
                {
                    if (heaven.Int(id, "OpenLight") > role.WingLevel)
                    {
                        continue;
                    }
                    while (type < sizes.Length && sizes[type] == 0)
                    {
                        type++;
                    }
                    GodLight light = new GodLight();
                    light.id = id;
                    light.type = Math.Min(type, sizes.Length - 1);
                    light.status = type < sizes.Length ? LightBurning : LightHidden;
                    if (type < sizes.Length)
                    {
                        sizes[type]--;
                    }
                    role.GodLights.Add(light);
                }
            }
            return role.GodLights;
        }

        private void Collect(GameSession session, int lightId)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (role)
            {
                GodLight light = Lights(role).Find(l => l.id == lightId);
                if (light == null || light.status != LightBurning)
                {
                    return;
                }
                if (role.GodLightCollects <= 0)
                {
                    Error(session, ErrorNoCollects);
                    return;
                }
                role.GodLightCollects--;
                light.status = LightOut;
                role.GodFeathers += Tables.Get("Wi_Config").Int(1, "Light" + (light.type + 1));
                DayCount(session, DayCountEnum.WING_LIGHT_LESS_TIME, role.GodLightCollects);
                S2CCollectGodLight msg = new S2CCollectGodLight();
                msg.id = lightId;
                msg.godFeatherNum = role.GodFeathers;
                msg.isTreble = role.GodLightsTreble;
                session.Send(NetOpcodes_S2CEnum.S2C_SELECT_WING_LIGHT, msg);
            }
        }

        private void RefreshHeaven(GameSession session)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (role)
            {
                if (!BagArea.PayDiamond(session, Tables.Get("Wi_Config").Int(1, "LightCost")))
                {
                    return;
                }
                role.GodLights = null;
                role.GodLightsTreble = true;
                S2CRefreshHeaven msg = new S2CRefreshHeaven();
                msg.heaven = new Heaven();
                msg.heaven.isTreble = true;
                msg.heaven.godLightList.AddRange(Lights(role));
                session.Send(NetOpcodes_S2CEnum.S2C_REFRESH_WING_LIGHT, msg);
            }
        }

        private static int BarrierStatus(Role role, int id)
        {
            if (role.WingBarriersPassed.Contains(id))
            {
                return 2;
            }
            foreach (string pre in Tables.Get("Wi_Barrier").Str(id, "PreBar").Split(','))
            {
                int preId;
                if (int.TryParse(pre, out preId) && preId > 0 && !role.WingBarriersPassed.Contains(preId))
                {
                    return 0;
                }
            }
            return 1;
        }

        private static List<Hell> Hells(Role role)
        {
            List<Hell> hells = new List<Hell>();
            Tables barriers = Tables.Get("Wi_Barrier");
            foreach (int id in Tables.Get("Wi_Hell").Ids)
            {
                Hell hell = new Hell();
                hell.id = id;
                foreach (int barrierId in barriers.Ids.FindAll(b => barriers.Int(b, "HellLv") == id))
                {
                    Barrier barrier = new Barrier();
                    barrier.id = barrierId;
                    barrier.status = BarrierStatus(role, barrierId);
                    hell.barrierList.Add(barrier);
                }
                hell.status = hell.barrierList.TrueForAll(b => b.status == 2) ? 2 : 1;
                hells.Add(hell);
            }
            return hells;
        }

        private void EnterBattle(GameSession session, int barrierId)
        {
            Role role = session.Role;
            Tables barriers = Tables.Get("Wi_Barrier");
            if (role == null || !barriers.Has(barrierId))
            {
                return;
            }
            lock (role)
            {
                if (BarrierStatus(role, barrierId) != 1)
                {
                    return;
                }
                role.WingBarrier = barrierId;
                role.InScene = barriers.Int(barrierId, "SceneID");
            }
            PBInt msg = new PBInt();
            msg.int_value = barriers.Int(barrierId, "SceneID");
            session.Send(NetOpcodes_S2CEnum.S2C_WING_BATTLE_BEGIN, msg);
        }

        private void OutBattle(GameSession session, bool pass)
        {
            Role role = session.Role;
            if (role == null || role.WingBarrier == 0)
            {
                return;
            }
            lock (role)
            {
                if (pass && !role.WingBarriersPassed.Contains(role.WingBarrier))
                {
                    role.WingBarriersPassed.Add(role.WingBarrier);
                }
                role.WingBarrier = 0;
                role.InScene = 0;
            }
            S2CScenePassed msg = new S2CScenePassed();
            msg.isAwarded = pass ? 1 : 0;
            session.Send(NetOpcodes_S2CEnum.S2C_WING_SCENE_PASSED, msg);
        }

        private static List<Virtue> Virtues(Role role)
        {
            Tables hell = Tables.Get("Wi_Hell");
            foreach (Hell map in Hells(role))
            {
                int id = hell.Int(map.id, "OpenVir");
                if (map.status == 2 && id > 0 && !role.WingVirtues.ContainsKey(id))
                {
                    Virtue virtue = new Virtue();
                    virtue.id = id;
                    virtue.level = Tables.Get("Wi_Virtuelevel").Ids[0];
                    virtue.status = 1;
                    virtue.isBless = true;
                    role.WingVirtues[id] = virtue;
                }
            }
            return new List<Virtue>(role.WingVirtues.Values);
        }

        private void UpgradeVirtue(GameSession session, C2SUpgradeVirtue upgrade)
        {
            Role role = session.Role;
            Tables levels = Tables.Get("Wi_Virtuelevel");
            if (role == null || !role.WingVirtues.ContainsKey(upgrade.id))
            {
                return;
            }
            lock (role)
            {
                Virtue virtue = role.WingVirtues[upgrade.id];
                int level = virtue.level;
                if (!levels.Has(level + 1))
                {
                    return;
                }
                if (!upgrade.isUseDiamond && role.GodFeathers < levels.Int(level, "Plume"))
                {
                    Error(session, ErrorNoFeathers);
                    return;
                }
                if (upgrade.isUseDiamond && role.Diamond < levels.Int(level, "Xcost"))
                {
                    Error(session, BagArea.ErrorNoDiamond);
                    return;
                }
                if (!BagArea.PayMoney(session, levels.Int(level, upgrade.isUseDiamond ? "Ycost" : "Money")))
                {
                    return;
                }
                if (upgrade.isUseDiamond)
                {
                    BagArea.PayDiamond(session, levels.Int(level, "Xcost"));
                }
                else
                {
                    role.GodFeathers -= levels.Int(level, "Plume");
                }
                int max = levels.Int(level, "MaxLight");
                int basePercent = levels.Int(level, "BasePercent");
                Random random = new Random();
                bool success = random.Next(10000) < basePercent + (10000 - basePercent) * virtue.godPoint / Math.Max(max, 1);
                if (success)
                {
                    virtue.level = level + 1;
                    virtue.godPoint = 0;
                }
                else
                {
                    virtue.godPoint = Math.Min(max, virtue.godPoint + random.Next(levels.Int(level, "LowLight"), levels.Int(level, "HighLight") + 1));
                }
                S2CUpgradeVirtue msg = new S2CUpgradeVirtue();
                msg.godFeatherNum = role.GodFeathers;
                msg.wingType = role.WingLevel;
                msg.virtue = virtue;
                msg.isSuc = success;
                session.Send(NetOpcodes_S2CEnum.S2C_UPGRADE_WING_VIRTUE, msg);
            }
        }

        private void UseBless(GameSession session, int id)
        {
            Role role = session.Role;
            if (role == null || !role.WingVirtues.ContainsKey(id) || !role.WingVirtues[id].isBless)
            {
                return;
            }
            lock (role)
            {
                if (!BagArea.PayDiamond(session, Tables.Get("Wi_Config").Int(1, "MaxCost")))
                {
                    return;
                }
                Virtue virtue = role.WingVirtues[id];
                virtue.godPoint = Tables.Get("Wi_Virtuelevel").Int(virtue.level, "MaxLight");
                virtue.isBless = false;
                PBInt msg = new PBInt();
                msg.int_value = id;
                session.Send(NetOpcodes_S2CEnum.S2C_USE_WING_BLESS, msg);
            }
        }
    }
}
