// A plain stand-in for the game's servers: what a role brings into the game.
using net_protocol;

namespace GameServer
{
    /// <summary>
    /// The enter data of a role: its attributes and bag sizes, the scenes it has passed, and every
    /// part the client's enter handler reads, empty where the stand-in keeps nothing (items,
    /// quests, achievements, counters, mercenaries).
    /// </summary>
    public static class EnterData
    {
        //--- the client's EEffectType of the attributes the stand-in gives a role
        public const int EffectPhysicsAttack = 50;
        public const int EffectLife = 100;

        /// <summary>
        /// A role's combat power, its attributes rated as the client rates effects
        /// (EffectAndNum.GetEffectsCombat): each attribute as its effect (EEffectType) at the GameAbi
        /// row's Treasure rate, the physical attack not for occupation 2 (CEquipItem.IsAddRate), the
        /// sum rounded up.
        /// </summary>
        public static int CombatPower(int occupation, PlayerBattleAttr attr)
        {
            float power = Rate(EffectLife) * attr.life;
            if (occupation != 2)
            {
                power += Rate(EffectPhysicsAttack) * attr.physics_attack;
            }
            return (int)System.Math.Ceiling(power);
        }

        static float Rate(int effect)
        {
            return float.Parse(Tables.Get("GameAbi").Str(effect, "Treasure"), System.Globalization.CultureInfo.InvariantCulture);
        }

        public static S2CEnterData Make(Role role)
        {
            S2CEnterData data = new S2CEnterData();

            RoleAttr attr = new RoleAttr();
            attr.role_id = role.RoleId;
            attr.name = role.Name;
            attr.level = role.Level;
            attr.exp = role.Exp;
            attr.occupation = role.Occupation;
            attr.stamina = role.Stamina;
            attr.createTime = role.CreateTime;
            attr.bind_name_flag = role.NameBound ? 1 : 0;
            attr.inventory_bag_size = role.BagSize;
            attr.bank_bag_size = role.BagSize;
            attr.gem_bag_size = role.BagSize + role.GemBagOpens;
            attr.godpower_bag_size = role.BagSize;
            attr.rune_bag_size = role.BagSize;
            attr.soul_bag_size = role.BagSize;
            attr.stone_bag_size = role.BagSize;
            attr.fairy_bag_size = role.BagSize;
            data.role_attr = attr;
            data.battle_attr = new PlayerBattleAttr();

            foreach (int sceneId in role.PassedScenes)
            {
                PBPassSceneInfo scene = new PBPassSceneInfo();
                scene.scene_id = sceneId;
                data.pass_scene_info.Add(scene);
            }

            data.item_attrs = new S2CInventory();
            data.systemcd = new PBString();
            data.buffs = new S2CBuffs();
            data.powers = new S2CPowers();
            data.pvp_info = role.PvpInfo;
            data.completeAchi = new S2CAchievements();
            data.quests = new S2CQuests();
            data.questData = new S2CQuestData();
            data.daily_quest = new S2CDailyQuest();
            data.day_count = new S2CDayCount();
            data.data_count = new S2CDataCount();
            data.scene_day_count = new S2CSceneDayCount();
            data.enchantAttr = new S2CEnchantAttr();
            data.mercenarys = new S2CMercenarys();
            data.dragon_effect = new S2CDragonEffect();
            data.equip_view = new PBEquipView();
            data.achieve_scenes = new PBIntList();
            return data;
        }
    }
}
