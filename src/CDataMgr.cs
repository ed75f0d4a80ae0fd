/*
 * Loads game configuration tables on demand and caches them in one singleton, keyed by table name,
 * so that each table is read from its assets only once. Every static property below resolves its
 * table through GetOrCreateDB. That call loads the table on first use from the "Data/<name>.ndb"
 * asset, plus an optional ".tbl" asset, and caches only tables that loaded. Init and Clear keep a
 * short list of required tables (NecessaryDatas) across resets and drop every other table, so
 * those reload on their next access. Static helpers read text, config and buff names, and scan a
 * loaded table row by row to find the first line that matches by equality, by an inclusive range
 * or by two conditions.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class CDataMgr : Singleton<CDataMgr>
{
    /// <summary>
    /// Created together with the singleton and returned as-is by the static EquipDeCraftFinder
    /// property. Clear neither resets nor replaces it, unlike the table cache.
    /// </summary>
    EquipDeCraftFinder m_EquipDeCraftFinder = new EquipDeCraftFinder();

    /// <summary>
    /// Cache of loaded tables, keyed by the bare table name (for example "Quest", not
    /// "Data/Quest"). GetOrCreateDB adds only tables that loaded, so a missing table is never
    /// stored and is looked up again on every access. Clear swaps this dictionary for a smaller one
    /// that holds only the required tables.
    /// </summary>
    private Dictionary<string, WDBData> m_AllDB = new Dictionary<string, WDBData>();

    /// <summary>
    /// Tables that survive Clear and are preloaded by Init. "Texts" is also loaded on its own by
    /// InitText. Because the cache is keyed by name, loading it twice just returns the cached copy.
    /// </summary>
    private static readonly string[] NecessaryDatas = { "item", "Equip_abi", "Quest", "Guide", "Texts" };

	/// <summary>
	/// Static, and does not touch the cache. It loads name + ".ndb" and returns null if that asset
	/// is absent. The ".tbl" asset is optional. For example, GetOrCreateDB("Quest") passes
	/// "Data/Quest", which reads "Data/Quest.ndb" and "Data/Quest.tbl".
	/// </summary>
	public static WDBData InitDBData(string name)
    {
        TextAsset textAsset = Singleton<DataLoader>.Instance.LoadData(name + ".ndb") as TextAsset;
        // Without the ".ndb" asset no WDBData is created, and the caller gets null.
        if (null != textAsset)
        {
            // The ".tbl" asset is looked up only after the ".ndb" asset was found, and its absence
            // does not stop the load.
            TextAsset tableAsset = Singleton<DataLoader>.Instance.LoadData(name + ".tbl") as TextAsset;
            WDBData dbData = new WDBData();
            if (null != tableAsset)
            {
                // Both byte arrays go to LoadNDB. How WDBData combines them is decided inside
                // LoadNDB.
                dbData.LoadNDB(textAsset.bytes, tableAsset.bytes);
            }
            else
            {
                // The ".tbl" asset is missing, so LoadNDB receives null for the second array and
                // only the ".ndb" bytes.
                dbData.LoadNDB(textAsset.bytes,null);
            }
            return dbData;
        }
        return null;
    }
    public void InitText()
    {
        // Goes through the singleton accessor rather than `this`. The result is discarded; the
        // call exists only to put "Texts" into the cache.
        Singleton<CDataMgr>.instance.GetOrCreateDB("Texts");
    }

    /// <summary>
    /// The order matters. Clear runs first, so the loader is unloaded and the cache trimmed before
    /// anything reloads. Then Texts loads, then the required tables. Any table that Clear kept or
    /// reloaded is already cached, so those later calls just hit the cache.
    /// </summary>
    public void Init()
    {
        Clear();
        InitText();
        InitNecessaryDatas();
    }
    /**
     * 初始化默认需要读的数据
     */
    private void InitNecessaryDatas()
    {
        // Each name goes through GetOrCreateDB. Cached tables are skipped, and a name whose asset
        // is missing is only logged and stays out of the cache.
        for (var i = 0; i < NecessaryDatas.Length; i++)
        {
            GetOrCreateDB(NecessaryDatas[i]);
        }
    }

    /// <summary>
    /// Calls UnLoadData and UnLoadCommonData on the DataLoader, then drops every cached table
    /// except the required ones. Each dropped table is rebuilt from its assets the next time its
    /// property is read.
    /// </summary>
    public void Clear()
    {
        Singleton<DataLoader>.Instance.UnLoadData();
        Singleton<DataLoader>.Instance.UnLoadCommonData();
        // The kept entries are copied into a new dictionary first, because clearing m_AllDB below
        // would otherwise remove the references being kept.
        var tempDBData = new Dictionary<string, WDBData>();
        //将必须加载的数据放入其中
        for (var i = 0; i < NecessaryDatas.Length; i++)
        {
            WDBData data = null;
            // Only required tables that were actually loaded are carried over. A required table
            // that never loaded is simply absent from the new cache.
            if (m_AllDB.TryGetValue(NecessaryDatas[i], out data))
            {
                tempDBData.Add(NecessaryDatas[i], data);
            }
        }

        // The old dictionary is emptied and then replaced, so the cache afterwards holds only the
        // carried-over entries.
        m_AllDB.Clear();
        m_AllDB = tempDBData;

        // Only when the next scene is "GameHall" are the required tables loaded now, filling any
        // that were not carried over. For any other scene they load on first property access.
        if (Client.NextScene == "GameHall")
        {
            InitNecessaryDatas();
        }
    }
	

	
    /// <summary>
    /// Casts the enum to its int value and uses the int overload, so the enum's numeric values must
    /// match the Texts table keys.
    /// </summary>
    public static string GetText(EClientText id)
    {
        return GetText((int)id);
    }

	/// <summary>
	/// Reads the Function column of the item table for this id and treats the values 20 and 21 as
	/// equipment. For example, a Function of 21 returns true and a Function of 19 returns false.
	/// </summary>
	public static bool IsEquip(int itemId)
	{
		// Reading Item loads the "item" table if needed. That table is in NecessaryDatas, so it is
		// normally cached already.
		var functionID = CDataMgr.Item.GetData<int>(itemId, CItemTableField.Function);

		return functionID == 20 || functionID == 21;
	}

    /// <summary>
    /// Performs the same lookup as GetGameConfig: it reads the Param column of the GameConfig table
    /// for the row with the given key.
    /// </summary>
    public static int GetGameConfigByIndex(int index)
    {
        return CDataMgr.GameConfig.GetData<int>(index, WDB_GameConfig.Param);
    }

    /// <summary>
    /// If the Texts table cannot be loaded, the Text property yields null and this returns an empty
    /// string instead of failing. Otherwise it casts the m_nText column of row `id` to string.
    /// </summary>
    public static string GetText(int id)
    {
        // Reading Text here may trigger the load. The second read on the next line then comes from
        // the cache.
        if (null == Text)
            return string.Empty;

        return (string)CDataMgr.Text.GetData(id, CClientTextTableField.m_nText);
    }

    /// <summary>
    /// Parses the text for `id` as an int. An empty text or one that is not a number leaves result
    /// at 0. For example, "15" gives 15 and "abc" gives 0.
    /// </summary>
    public static int GetNumberFromText(int id)
    {
        int result = 0;
        int.TryParse(CDataMgr.GetText(id), out result);

        return result;
    }

    /// <summary>
    /// Reads the Param column of the GameConfig row with the given key, typed as int.
    /// </summary>
    public static int GetGameConfig(int id)
    {
        return CDataMgr.GameConfig.GetData<int>(id, WDB_GameConfig.Param);
    }

    /// <summary>
    /// Reads the Name column of the "Buffers" table for the given effect id and casts it to string.
    /// </summary>
    public static string GetPublicEffectString(int effect_id)
    {
        return (string)MBuffers.GetData(effect_id, WDB_MBuffer.Name);
    }


    /// <summary>
    /// Same lookup as GetPublicEffectString, but reads the EasyName column.
    /// </summary>
    public static string GetPublicEffectEasyString(int effect_id)
    {
        return (string)MBuffers.GetData(effect_id, WDB_MBuffer.EasyName);
    }

    //Data property
    #region Gameplay
    public static WDBData Text { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Texts"); } }

    /// <summary>
    /// Each property from here on maps a name to a table file by calling GetOrCreateDB. The first
    /// read loads the table, and later reads return the cached object. If the asset is missing, the
    /// property returns null and logs again on every read. Property names often differ from table
    /// names, as with Compensate reading "compensate".
    /// </summary>
    public static WDBData Compensate { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("compensate"); } }
    public static WDBData LargesseScene { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("largesseScene"); } }
    public static WDBData Franchise { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("franchise"); } }
    public static WDBData VipAward { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("VipAward"); } }
    public static WDBData LoginAward { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("LoginAward"); } }
    public static WDBData Shop { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Shop"); } }
    /// <summary>
    /// SoulShow reads the table "Shop_SoulShow", not a table named "SoulShow".
    /// </summary>
    public static WDBData SoulShow { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Shop_SoulShow"); } }

    public static WDBData Vip { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Vip"); } }
    public static WDBData Gift { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Gift"); } }
    /// <summary>
    /// "item" is in NecessaryDatas, so this table stays cached across Clear.
    /// </summary>
    public static WDBData Item { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("item"); } }
    /// <summary>
    /// The table name "Equip_abi" is in NecessaryDatas, so the Equip table also survives Clear.
    /// </summary>
    public static WDBData Equip { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Equip_abi"); } }
    public static WDBData Gem { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("gem"); } }
    public static WDBData Achi { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Achi"); } }

	public static WDBData Players { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Players"); } }
    public static WDBData Actor { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Actor"); } }
    public static WDBData Attacks { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Attacks"); } }
    public static WDBData MEmitters { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Emitters"); } }
    public static WDBData MBullets { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Bullets"); } }
    public static WDBData MBulletCreates { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("BulletCreate"); } }
    
    public static WDBData Skills { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Skills"); } }
    public static WDBData SkillInitiatives { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("SkillInitiatives"); } }
    public static WDBData SkillPassives { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("SkillPassives"); } }
    
    public static WDBData Monsters { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Monsters"); } }
	public static WDBData MonsterValue { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("monster_value"); } }
    public static WDBData MonsterAIs { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("MonsterAIs"); } }
    public static WDBData BattleAreas { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("BattleAreas"); } }
    public static WDBData Effects { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Effects"); } }
	public static WDBData EquipCraft { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("EquipCraft"); } }
	public static WDBData Trade20 { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Trade20"); } }

	/// <summary>
	/// Not a table. It returns the finder field held by the singleton, reached through Instance
	/// rather than instance.
	/// </summary>
	public static EquipDeCraftFinder EquipDeCraftFinder { get { return Singleton<CDataMgr>.Instance.m_EquipDeCraftFinder; } }
    public static WDBData Cost { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Cost"); } }
    public static WDBData LadderCost { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("LadderCost"); } }
    /// <summary>
    /// Reads the "Buffers" table. It is the table that GetPublicEffectString and
    /// GetPublicEffectEasyString use.
    /// </summary>
    public static WDBData MBuffers { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Buffers"); } }
    public static WDBData Battle { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Battle"); } }
    public static WDBData GameScene { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("GameScene"); } }
    public static WDBData GameSceneShow { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("GameSceneShow"); } }
    public static WDBData GameSceneCarom { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Carom"); } }
    public static WDBData Exp { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Exp"); } }
    /// <summary>
    /// "Quest" is one of the required tables and stays cached across Clear.
    /// </summary>
    public static WDBData Quest { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Quest"); } }
    public static WDBData NPC { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("NPC"); } }
    public static WDBData ActivityNpc { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("ActivityNpc"); } }
    public static WDBData Dialog { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Dialog"); } }
    public static WDBData GSMaterial { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("GSmaterial"); } }
    public static WDBData Numen { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Numen"); } }
    public static WDBData Angel { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Angel"); } }
    public static WDBData GodPower { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("GodPower"); } }
    public static WDBData ButtonOpen { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("ButtonOpen"); } }
    /// <summary>
    /// "Guide" is also required, so this table is preloaded by Init.
    /// </summary>
    public static WDBData Guide { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Guide"); } }
    public static WDBData PopUp { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("PopUp"); } }
    /// <summary>
    /// The property is Star, but the table name is "Stars".
    /// </summary>
    public static WDBData Star { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Stars"); } }
    public static WDBData StarAward { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("StarAward"); } }
    public static WDBData MCross { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Cross"); } }
    public static WDBData Knight { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Knight"); } }
    public static WDBData ArenaAward { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("ArenaAward"); } }
    public static WDBData Hint { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Hint"); } }
    public static WDBData LoadingText { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("loading"); } }
    public static WDBData City { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("City"); } }
    public static WDBData SoulCity { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Soul_City"); } }
    public static WDBData CityTrigger { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("CityTrigger"); } }
    public static WDBData Alchemy { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Alchemy"); } }
    /// <summary>
    /// DialyLoginAward reads the table "Daily".
    /// </summary>
    public static WDBData DialyLoginAward { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Daily"); } }
    public static WDBData MonsterSpeeks { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("MonstersTalk"); } }
    public static WDBData GuideHint { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("GuideHint"); } }
    public static WDBData MEvents { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Events"); } }
    public static WDBData MMove { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Moves"); } }
    //兵法
    public static WDBData RuneSuit { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("runesuit"); } }
    public static WDBData Rune { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("rune"); } }
    public static WDBData StarSoul { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("StarSoul"); } }
    public static WDBData Runecord { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("runecord"); } }
    public static WDBData RuneEffect { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("RuneEffect"); } }
    public static WDBData Tower { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("tower"); } }
    public static WDBData Activity { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Activity"); } }
    public static WDBData ActivityType { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("ActivityType"); } }
    //公会
    public static WDBData GangLevelExp { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Union"); } }
    public static WDBData GangBuildDesc { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("BuildDesc"); } }
    public static WDBData GangBuild { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Build"); } }
    public static WDBData GangGvGAssistItem { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("BuffWares"); } }
    public static WDBData SevenKillReward { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("SevenKill_Reward"); } }
    //抽奖
    public static WDBData Treasure { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("treasure_arthur"); } }
    public static WDBData TreasureNew { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("treasure_new"); } }
    public static WDBData TigerMachine { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Lucky_item"); } }
    //苦力王
    public static WDBData RankOrder { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("compositor"); } }
    public static WDBData BattleAward { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("battleaward"); } }
    public static WDBData SceneValue { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("SenceValue"); } }
    public static WDBData GangTower { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("GangTower"); } }
    //众神
    public static WDBData GodExChange { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("GogExchange"); } }
    public static WDBData GodCraft { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("GogCraft"); } }
    public static WDBData Support { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Support"); } }
    public static WDBData GodNumen { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("GodNumen"); } }
    //灵宠
    public static WDBData Ghost { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Soul"); } }
    public static WDBData GhostMaster { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Soul_Master"); } }
    public static WDBData GhostGroup { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Soul_group"); } }
    public static WDBData GhostLevel { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Soul_Level"); } }    
    public static WDBData GhostAttaches { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Soul_Attaches"); } }    
    public static WDBData GhostStar { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Soul_Star"); } }
    public static WDBData GhostColor { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Soul_Colour"); } }
    public static WDBData GhostCard { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Soul_Card"); } }
    public static WDBData GhostConfig { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Soul_Config"); } }
    public static WDBData ItemFunction { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("ItemFunction"); } }
	public static WDBData Title { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Title"); } }
    public static WDBData ChallengeQuest { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("ChallengeQuest"); } }
    public static WDBData TarotConfig { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Tarot"); } }
    public static WDBData Help { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Help"); } }
    public static WDBData GemPhysics { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Gem_Physics"); } }
    public static WDBData PvsModel { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("PV_model"); } }
    //活动挑战
    public static WDBData ChallengeScene { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("ChallengeScene"); } }
    public static WDBData Challenge { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Challenge"); } }
    public static WDBData ChallengeScore { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("ChallengeScore");} }
    //挑战之神
    public static WDBData Barier { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Gods_Barrier"); } }
    public static WDBData Barier_arrow { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Gods_arrow"); } }
    public static WDBData MagicBox { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Gods_Ebox"); } }
    public static WDBData GodWeapon { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Gods_Weapon"); } }
    public static WDBData GodGongMing { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Gods_GongMing"); } }
    public static WDBData GodSoulAttr { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Gods_SoulAttr"); } }
    public static WDBData GodSoulElement { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Gods_Element"); } }
    public static WDBData GodErare { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Gods_Erare"); } }
    public static WDBData PvsRank { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("PV_rank"); } }
    public static WDBData RuneResonate { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("RuneResonate"); } }
    public static WDBData PvsBuyTime { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("PV_buytime"); } }
    public static WDBData PVIntroduce { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("PV_introduce"); } }
    //护送
    public static WDBData Convoy { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Convoy"); } }
    public static WDBData Ring { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Ring"); } }
    public static WDBData Ring_config { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Ring_config"); } }
    public static WDBData Ring_Element { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Ring_Element"); } }
    public static WDBData Ring_Gem { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Ring_Gem"); } }
    public static WDBData Ring_Resonate { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Ring_Resonate"); } }
    public static WDBData Ring_Change { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Ring_Change"); } }
    public static WDBData ConvoyExplain { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("ConvoyExplain"); } }
    public static WDBData ConvoyPeople { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("ConvoyPeople"); } }
    public static WDBData ConvoyWay { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("ConvoyWay"); } }
    public static WDBData ConvoyBirth { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("ConvoyBirth"); } }
    public static WDBData ConvoyExpend { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("ConvoyExpend"); } }
    //称号
    public static WDBData PlayerTitle { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("design"); } }

    //羽翼
    public static WDBData WingVirtue { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Wi_Virtue"); } }
    public static WDBData WingWing { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Wi_Wing"); } }
    public static WDBData VirtueLevel { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Wi_Virtuelevel"); } }
    public static WDBData WingHell { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Wi_Hell"); } }
    public static WDBData WingBattle { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Wi_Barrier"); } }
    public static WDBData Goddess { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Goddess"); } }
    public static WDBData WingHeaven { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Wi_Heaven"); } }
    public static WDBData WingConfig { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Wi_Config"); } }
    public static WDBData WingTimeCost { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Wi_Timecost"); } }
    public static WDBData WingIntroduce { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Wi_Introduce"); } }
    public static WDBData PVPart { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("PV_Part"); } }
    public static WDBData WingPercent { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Wi_Percent"); } }

    //附魔  
    public static WDBData Enchant_Power { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Enchant_Power"); } }
    public static WDBData Enchant_Exp { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Enchant_Exp"); } }
    public static WDBData Enchant_Progress { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Enchant_Progress"); } }

    //装备
    public static WDBData EquipRandomAttr { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Equip_RandomValue"); } }
    public static WDBData EquipMasterCost { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Equip_MasterCost"); } }
    public static WDBData EquipMasterEffect { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Equip_MasterEffect"); } }
    public static WDBData EquipMasterExtra { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Equip_MasterExtra"); } }
    public static WDBData EquipMasterICON { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Equip_Part"); } }
    public static WDBData EquipUpStar { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Equip_Upstar"); } }
    public static WDBData EquipResolve { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Equip_Resolve"); } }
    public static WDBData EquipWash { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Equip_Wash"); } }
    public static WDBData EquipWashCost { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Equip_WashCost"); } }
    public static WDBData ItemCombine { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("ItemCombine"); } }
    /// <summary>
    /// From here on, most properties reach the singleton through Instance instead of instance. The
    /// cache they use is the same either way.
    /// </summary>
    public static WDBData OrangeCombine { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("EquipCombine"); } }
    public static WDBData RedEquipUpgrade { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("EquipUp"); } }
    public static WDBData EquipCombineLuck{get{return Singleton<CDataMgr>.Instance.GetOrCreateDB("EquipCombineLuck");}}
    public static WDBData EquipCombineLuckEat { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("EquipCombineLuckEat"); } }
    public static WDBData EquipGroup { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("Equip_Group"); } }
    public static WDBData MaterialGain { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("MaterialGain"); } }
    public static WDBData EquipUpStarLucky { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("Equip_UpstarLucy"); } }    
    //技能树
    public static WDBData SkillTree { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("SkillTree"); } }
    //卡牌
    public static WDBData Mercenary_Rorm { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("Mercenary_Rorm"); } }
    public static WDBData Mercenary_QualityLv { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("Mercenary_QualityLv"); } }
    public static WDBData Mercenary_QualityCost { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("Mercenary_QualityCost"); } }
    public static WDBData Mercenary_Encourage { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("Mercenary_Encourage"); } }
    public static WDBData Mercenary_fight { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("Mercenary_fight"); } }
    public static WDBData Mercenary_Level { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("Mercenary_Level"); } }
    public static WDBData Mercenary_Potential { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("Mercenary_Potential"); } }
    public static WDBData Mercenary_Exp { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("Mercenary_Exp"); } }
    public static WDBData Mercenary_PotentialType { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("Mercenary_PotentialType"); } }

    public static WDBData Poker { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("Poker_Rorm"); } }
    public static WDBData EquipChange { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("EquipChange"); } }
    public static WDBData PokerCombine { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("Poker_Combining"); } }
    public static WDBData PokerGroup { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("Poker_Group"); } }
    /// <summary>
    /// GameConfig is read by both GetGameConfig and GetGameConfigByIndex.
    /// </summary>
    public static WDBData GameConfig { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("GameConfig"); } }
    public static WDBData Mercenary_SkillLock { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("Mercenary_SkillLock"); } }

    public static WDBData ConvoyApBox { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("ConvoyApBox"); } }
   
    public static WDBData ArmsConvoy { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("ArmsConvoy"); } }
    public static WDBData ArmsConvoyReward { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("ArmsConvoyReward"); } }
    public static WDBData Mercenary_Tavern { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("Mercenary_Tavern"); } }
    public static WDBData MercenaryTalent { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("MercenaryTalent"); } }
    public static WDBData BuyReward { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("BuyReward"); } }
    public static WDBData GameStart { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("GameStart"); } }
    public static WDBData Gem_Open { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("Gem_Open"); } }
    /// <summary>
    /// DB_Award reads "Reward", and DB_AwardType reads "RewardType".
    /// </summary>
    public static WDBData DB_Award { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("Reward"); } }
    public static WDBData DB_AwardType { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("RewardType"); } }
    public static WDBData BuildDescSkill { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("BuildDescSkill"); } }
    public static WDBData RewardTypeIcon { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("RewardTypeIcon"); } }
    public static WDBData GrowUp { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("GrowUp"); } }
    public static WDBData BattleReward { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("BattleReward"); } }
    public static WDBData FriendInviteAward { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("InviteNum"); } }

    //神龙
    public static WDBData Dragon{get{return Singleton<CDataMgr>.instance.GetOrCreateDB("Dragon");}}
    public static WDBData DragonLevel { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("DragonLv"); } }
    public static WDBData DragonDot { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("DragonDot"); } }
    //冲级豪礼
    public static WDBData OpenServer { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("OpenServer"); } }
    //首充豪礼
    public static WDBData FirstPay { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("FirstPay"); } }


    //技能展示
    public static WDBData SkillShow { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("SkillShow"); } }

    //城堡防守活动
    public static WDBData CastleActDB { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("CastleDef_Act"); } }
    public static WDBData CastleBrushDB { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("CastleDef_Fresh"); } }
    public static WDBData CastleMonsterDB { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("CastleDef_Monster"); } }
    public static WDBData PokerShow { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Poker_Show"); } }
    //公会相关
    public static WDBData GangQuestUnionControl { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("Quest_UnionControl"); } }
    public static WDBData ItemGain { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("ItemGain"); } }
    public static WDBData EquipResonate { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("Equip_UpstarExTra"); } }
    public static WDBData DiamondLottery { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("TimeDiamond"); } }
    public static WDBData EquipQuality { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("Equip_Quality"); } }
    public static WDBData EquipSpecialEffect { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("Equip_SpecialEffect"); } }
    public static WDBData EquipUpStarId { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("Equip_UpstarId"); } }
    public static WDBData PokerRewardIcon { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("Poker_RewardIcon"); } }    
    /// <summary>
    /// EquipExtraEffects and EquipExtraEffectsClass both read "Equip_AddEffectAbi", so they return
    /// the same cached object.
    /// </summary>
    public static WDBData EquipExtraEffects { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("Equip_AddEffectAbi"); } }
    public static WDBData EffectRate { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("GameAbi"); } }
    public static WDBData EquipExtraEffectsPro { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("Equip_AddEffectPro"); } }
    /// <summary>
    /// Same table name as EquipExtraEffects, so a change through one property is visible through
    /// the other.
    /// </summary>
    public static WDBData EquipExtraEffectsClass { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("Equip_AddEffectAbi"); } }
    public static WDBData EquipExtraEffectsVal { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("Equip_AddEffectNum"); } }
    public static WDBData ExchangeFunction { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("Market"); } }
    public static WDBData ExchangeGoldCost { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("Market_Money"); } }
    public static WDBData DailyActivityQuest { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("EverydayActivity"); } }
    public static WDBData GodLvExp { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("God_LvExp"); } }
    public static WDBData GangContribute { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("Build_Cont"); } }
    public static WDBData PerBattleMap { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Customs"); } }
    public static WDBData BuildBoss { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("Build_Boss"); } }
    public static WDBData ExchangeAbi { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Market_abi"); } }
    public static WDBData SkillSpecialEffectType { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("SpecialEffectType"); } }
    public static WDBData SkillSpecialEffectID { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("SpecialEffectID"); } }
    public static WDBData CatleAward { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("CastleDef_Reward"); } }
    public static WDBData QuickBuy { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("ItemBuy"); } }
    public static WDBData ItemCombineType { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("ItemCombineType"); } }
    public static WDBData EquipRecommend { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("EquipRecommend"); } }
    public static WDBData GameBaseAttr { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("GameBaseAttr"); } }
    public static WDBData GemChange { get { return Singleton<CDataMgr>.instance.GetOrCreateDB("Gem_Change"); } }
    public static WDBData DailyQuestBuy{get{return Singleton<CDataMgr>.instance.GetOrCreateDB("Quest_EveryDayBuy");}}
    public static WDBData SceneThrough{get{return Singleton<CDataMgr>.instance.GetOrCreateDB("SceneThrough");}}
    public static WDBData UnionScene { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("Union_Scene"); } }


   
    /**
     * 世界Boss
     */
    public static WDBData WorldBoss { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("worldboss"); } }
    public static WDBData WorldBossReward { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("worldboss_reward"); } }

    /**
     * 累计消费
     */
    public static WDBData AccumulateExpense { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("AccumulateExpense"); } }
    public static WDBData Pay { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("Pay"); } }
    public static WDBData MonthCard { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("MonthCard"); } }

    /// <summary>
    /// 称号
    /// </summary>
    public static WDBData TitleSort { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("Title_Sort"); } }
    public static WDBData TitleRorm { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("Title_Rorm"); } }
    public static WDBData TitleClient { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("Title_Client"); } }
    public static WDBData EquipGroupParticle { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("Equip_GroupSpecialEffect"); } }

    public static WDBData WarDendfit { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("WarDendfit"); } }

    /// <summary>
    /// 时装
    /// </summary>
    public static WDBData Fashion { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("Fashion_Abi"); } }

    /// <summary>
    /// 战力提示
    /// </summary>
    public static WDBData CombatImpoveHint { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("Tips"); } }

    /// <summary>
    /// 天梯挑战
    /// </summary>
    public static WDBData Ladders { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("Ladders"); } }


    /// <summary>
    /// 特权
    /// </summary>
    public static WDBData Privilege { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("Privilege"); } }


    #region 星座


    /// <summary>
    ///    星宫配置
    /// </summary>
    public static WDBData Board { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("Board"); } }

    /// <summary>
    ///    星座配置
    /// </summary>
    public static WDBData Constellation_Scene { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("Constellation_Scene"); } }

     /// <summary>
     ///    星座配置
     /// </summary>
    public static WDBData Constellation { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("Constellation"); } }

    /// <summary>
    ///    功名配置
    /// </summary>
    public static WDBData GongMing { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("GongMing"); } }
    #endregion

    /// <summary>
    ///    极限推塔配置
    /// </summary>
    public static WDBData PushTowerConfig { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("PushTowerConfig"); } }
    public static WDBData PushTowerAward { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("PushTowerAward"); } }


    /// <summary>
    ///   星灵世界
    /// </summary>
    public static WDBData StarFairy { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("StarFairy"); } }

    /// <summary>
    /// 人物洗练
    /// </summary>
    public static WDBData EquipRefactor { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("Equip_AddEffectWash"); } }
    public static WDBData MonsterParticleEffect { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("MasterParticleEffect"); } }

    /// <summary>
    /// 技能系统
    /// </summary>
    public static WDBData ElementEffect { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("ElementEffect"); } }
    public static WDBData SkillLink { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("SkillLink"); } }

    /// <summary>
    /// 神力
    /// </summary>
    public static WDBData FunctionTips { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("FunctionTips"); } }
    public static WDBData GodPowerCell { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("GodPowerCell"); } }
    public static WDBData CardCost { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("CardCost"); } }
    /// <summary>
    /// FlowerLevel reads "FlowerNum", while the FlowerNum property on the next line reads
    /// "FlowerNumber".
    /// </summary>
    public static WDBData FlowerLevel { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("FlowerNum"); } }
    public static WDBData FlowerNum { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("FlowerNumber"); } }
    public static WDBData FlowerExp { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("FlowerExp"); } }
    public static WDBData FlowerExpend { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("FlowerExpend"); } }

    /// <summary>
    /// 宝石重排
    /// </summary>
    public static WDBData GemOrder { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("Gem_Order"); } }

    /// <summary>
    /// 新玩法传递任务
    /// </summary>
    public static WDBData TransferNew { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("transfer_new"); } }

    /// <summary>
    /// 传递任务_派遣
    /// </summary>
    public static WDBData TransferDeploy { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("transfer_deploy"); } }

    /// <summary>
    /// 传递任务-激活
    /// </summary>
    public static WDBData TransferActivate { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("transfer_activate"); } }

	/// <summary>
	/// 3.70 好友邀请
	/// </summary>
	public static WDBData FriendInvitation { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("FriendInvitation"); } }
    /// <summary>
    /// Written as a multi-line property, but it behaves the same as the single-line ones: it
    /// returns the cached or newly loaded "KakaoInvite" table.
    /// </summary>
    public static WDBData KakaoInvite
    {
        get { return Singleton<CDataMgr>.instance.GetOrCreateDB("KakaoInvite"); }
    }

	/// <summary>
	/// 3.75 仙灵系统
	/// </summary>
    public static WDBData FairyTree { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("Tree"); } }
    /// <summary>
    /// The fairy tables below read underscore names such as "Fairy_Equip". FairyTree, by contrast,
    /// reads the short name "Tree".
    /// </summary>
    public static WDBData Fairy { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("Fairy"); } }
    public static WDBData FairyEquip { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("Fairy_Equip"); } }
    public static WDBData FairyTreePro { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("Tree_Pro"); } }
    public static WDBData FairyTreeLevel { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("Tree_Level"); } }
    public static WDBData FairySteps { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("Fairy_Steps"); } }
    public static WDBData FairyLevel { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("Fairy_Level"); } }
    public static WDBData FairyFollow { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("Fairy_Follow"); } }



    /// <summary>
    /// 野外BOSS
    /// </summary>
    public static WDBData FieldBossConfig { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("FieldBossConfig"); } }

	/// <summary>
	/// 3.80 数据
	/// </summary>
    public static WDBData EquipPartStar { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("Equipstar"); } }
    public static WDBData EquipPartConfig { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("Starconfig"); } }
    public static WDBData SoulBreak { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("Soul_Break"); } }
    public static WDBData SoulPower { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("Soul_Power"); } }
    public static WDBData GodResonate { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("GodResonate"); } }
    public static WDBData EStarResonate { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("EquipResonate"); } }

    //成就
    public static WDBData AchieveBattle { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("AchieveScene"); } }
    public static WDBData AchieveDiscount { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("Discount"); } }

    public static WDBData RedRune { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("Redrune"); } }
    /// <summary>
    /// RedEquipGem reads the table "ExclusiveBuff", and RedEquipGemBuy reads "Gem_Buy".
    /// </summary>
    public static WDBData RedEquipGem { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("ExclusiveBuff"); } }
	public static WDBData RedEquipGemBuy { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("Gem_Buy"); } }

	/// <summary>
	/// StaminaAward reads the table "Tili". Like the others, it returns null if that asset is
	/// missing.
	/// </summary>
	public static WDBData StaminaAward { get { return Singleton<CDataMgr>.Instance.GetOrCreateDB("Tili");}}

	#endregion

    #region Normal Method
    /// <summary>
    /// Central loader for every table property. It checks the cache by bare name and, on a miss,
    /// loads "Data/&lt;name&gt;". For example, "Stars" loads "Data/Stars.ndb" and is cached under
    /// "Stars".
    /// </summary>
    private WDBData GetOrCreateDB(string dbName)
    {
        WDBData line;
        if (!m_AllDB.TryGetValue(dbName, out line))
        {
            // The ":s" specifier has no effect on a string argument, so the path is just "Data/"
            // followed by dbName.
            line = CDataMgr.InitDBData(string.Format("Data/{0:s}",dbName));
            // Only a successful load is cached. A failed one returns null and is attempted again,
            // with another log line, on the next call.
            if (line!=null)
            {
                m_AllDB.Add(dbName,line);
            }
            else
            {
                Debug.Log("CDataMgr: " + dbName + " Data Not Be Inited");
            }
        }
        return line;
    }

    /// <summary>
    /// 匹配行（单条件）
    /// </summary>
    /// <param name="db"></param>
    /// <param name="field">一维天表中的行id</param>
    /// <param name="equalValue"></param>
    /// <returns></returns>
    public static WDBSheetLine GetRightMatchLine(WDBData db, int field, object equalValue)
    {
        // Reads the count once. Each call costs one pass over the table, with no index.
        int recordCount = db.GetRecordCount();
        for (int i = 0; i < recordCount; i++)
        {
            object data = db.GetDataByNumber(i, field);
            if (data.Equals(equalValue))
            {
                // Returns the whole line for record i. The single-argument overload gives the
                // sheet line, not one field.
                return db.GetDataByNumber(i);
            }
        }
        return null;
    }

    /// <summary>
    /// 先匹配行然后再区间匹配（单条件）
    /// </summary>
    /// <param name="db"></param>
    /// <param name="matchField"></param>
    /// <param name="equalValue"></param>
    /// <param name="minField"></param>
    /// <param name="maxField"></param>
    /// <param name="betweenVal"></param>
    /// <returns></returns>
    public static WDBSheetLine FirstMatchThenGetMinMaxBetweenMatchLine(WDBData db, int matchField, object equalValue,int minField,int maxField,int betweenVal)
    {
        int recordCount = db.GetRecordCount();
        for (int i = 0; i < recordCount; i++)
        {
            object data = db.GetDataByNumber(i, matchField);
            // Rows that fail the equality test are skipped before their bounds are read.
            if (!data.Equals(equalValue)) continue;

            int min = db.GetDataByNumber<int>(i, minField);
            int max = db.GetDataByNumber<int>(i, maxField);
            // Both bounds are inclusive. When ranges overlap, the earlier row wins.
            if (betweenVal <= max && betweenVal >= min)
            {
                return db.GetDataByNumber(i);
            }
        }
        return null;
    }

    /// <summary>
    /// 区间匹配（单条件）
    /// </summary>
    /// <param name="db"></param>
    /// <param name="minField"></param>
    /// <param name="maxField"></param>
    /// <param name="betweenVal"></param>
    /// <returns></returns>
    public static WDBSheetLine GetMinMaxBetweenMatchLine(WDBData db, int minField, int maxField, int betweenVal)
    {
        int recordCount = db.GetRecordCount();
        for (int i = 0; i < recordCount; i++)
        {
            int min = db.GetDataByNumber<int>(i, minField);
            int max = db.GetDataByNumber<int>(i, maxField);
            if (betweenVal <= max && betweenVal >= min)
            {
                return db.GetDataByNumber(i);
            }
        }
        return null;
    }

    /// <summary>
    /// 双条件匹配（优先第一个条件）
    /// </summary>
    /// <param name="db"></param>
    /// <param name="fieldOne"></param>
    /// <param name="valOne"></param>
    /// <param name="fieldTwo"></param>
    /// <param name="valTwo"></param>
    /// <returns></returns>
    public static WDBSheetLine GetMatchTwoConditionLine(WDBData db, int fieldOne, object valOne, int fieldTwo, int valTwo)
    {
        int recordCount = db.GetRecordCount();
        for (int i = 0; i < recordCount; i++)
        {
            object dataOne = db.GetDataByNumber(i, fieldOne);
            // Rows that fail the first condition are skipped without reading fieldTwo.
            if (!dataOne.Equals(valOne))
                continue;

            object dataTwo = db.GetDataByNumber(i, fieldTwo);
            if (dataTwo.Equals(valTwo))
            {
                return db.GetDataByNumber(i);
            }
        }
        return null;
    }

    /// <summary>
    /// 合并使用方法，万能浮点数匹配
    /// </summary>
    public static WDBSheetLine GetMinMaxBetweenMatchLine(WDBData db, int minField, int maxField, float betweenVal)
    {
        int recordCount = db.GetRecordCount();
        for (int i = 0; i < recordCount; i++)
        {
            var min = db.GetDataByNumber<float>(i, minField);
            var max = db.GetDataByNumber<float>(i, maxField);
            if (betweenVal <= max && betweenVal >= min)
            {
                return db.GetDataByNumber(i);
            }
        }
        return null;
    }

    /// <summary>
    /// 这个方法存在风险
    /// </summary>
    public static List<EffectAndNum> GetRightLineEffects(WDBSheetLine line, int[,] fields)
    {
        var lst = new List<EffectAndNum>();
        // GetLength(0) is the number of pairs. An array with no rows returns an empty list.
        for (int i = 0; i < fields.GetLength(0); i++)
        {
            var effectId = line.GetData<int>(fields[i, 0]);
            // An id of 0 or below means there is no effect in that slot. Its amount column is not
            // read, and no entry is added.
            if (effectId <= 0) continue;

            var num = line.GetData<int>(fields[i, 1]);

            // Entries keep the order of the pairs in `fields`, less any skipped slots.
            lst.Add(new EffectAndNum(effectId, num));
        }
        return lst;
    }   
    #endregion
}
