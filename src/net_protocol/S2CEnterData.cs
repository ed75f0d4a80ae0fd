/*
 * Defines the protobuf-net contract for a server-to-client message that carries a role's state in
 * one payload when it enters the game. Each public property maps to one numbered protobuf field,
 * and protobuf-net reads and writes through the accessors, so the private fields hold the decoded
 * values. Members marked IsRequired are written on every serialization. Optional members with a
 * DefaultValue are left off the wire when they equal that default. Repeated fields are get-only
 * lists that the serializer fills in place, and unrecognised fields go to the extension object so
 * they survive a decode and re-encode.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace net_protocol
{
    /// <summary>
    ///      角色进入游戏消息
    /// </summary>
    [Serializable, ProtoContract(Name="S2CEnterData")]
    public class S2CEnterData : IExtensible
    {
	    /// <summary>
	    /// Reference fields start as null and value fields as zero until the deserializer or a
	    /// caller sets them, so code reading an optional member must handle null or zero.
	    /// </summary>
	    private PlayerBattleAttr _battle_attr;
	    private RoleAttr _role_attr;
	    private S2CInventory _item_attrs;
	    private PBString _systemcd;
	    private S2CBuffs _buffs;
	    /// <summary>
	    /// Lists are readonly and created here because their properties have no setter:
	    /// protobuf-net adds decoded elements to the existing instance, so these are never null and
	    /// an absent repeated field leaves the list empty. Deserializing into an instance that
	    /// already holds items appends to them.
	    /// </summary>
	    private readonly List<PBPassSceneInfo> _pass_scene_info = new List<PBPassSceneInfo>();
	    private readonly List<PBGodPowerEquip> _godpower_equip = new List<PBGodPowerEquip>();
	    private S2CPowers _powers;
	    private S2CQuests _quests;
	    private S2CQuestData _questData;
	    private int _pvp_count;
	    private int _arena_count;
	    private PBPvpInfo _pvp_info;
	    private S2CAchievements _completeAchi;
	    private S2CTotem _totem;
	    private S2CDailyAward _daily_award;
	    private S2CDayCount _day_count;
	    private int _hang_scene_id;
	    private S2CDataCount _data_count;
	    private S2CDailyQuest _daily_quest;
	    private S2CSceneDayCount _scene_day_count;
	    private readonly List<PBRank> _rank_list = new List<PBRank>();
	    private int _vip_award_status;
	    private int _rank_state;
	    private long _equip_soul;
	    private readonly List<int> _finishedOccupationQuests = new List<int>();
	    private int _updatedOccupation;
	    private int _displaySoul;
	    private S2CGemResonance _gemResonance;
	    private S2CGodWeaponList _godWeaponList;
	    private S2CRuneResonanceLevel _rune_resonance;
	    private int _monthcard;
	    private int _wing;
	    private int _lakessAward;
	    private S2CEnchantAttr _enchantAttr;
	    private S2CMercenarys _mercenarys;
	    private S2CDragonEffect _dragon_effect;
	    private PBLadderInfo _ladder_info;
	    private PBIntList _achieve_scenes;
	    private readonly List<S2CAchieveStatus> _achieve_status = new List<S2CAchieveStatus>();
	    private readonly List<int> _red_equip_enable_change_parts = new List<int>();
	    private PB7vs7Data _dataFor7vs7;
	    private PBEquipView _equip_view;
	    /// <summary>
	    /// Store for fields this contract does not declare; it stays null until the method below
	    /// asks for it to be created.
	    /// </summary>
	    private IExtension extensionObject;
	
	    /// <summary>
	    /// Explicit IExtensible implementation called by protobuf-net to keep or fetch unknown
	    /// field data; Extensible.GetExtensionObject creates the store in extensionObject only when
	    /// createIfMissing is true, otherwise it returns the current value, which may be null.
	    /// </summary>
	    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
	    {
	        return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	    }
	    
	    /// <summary>
	    /// Tag 1 holds a nested message, written length-delimited with key byte (1 &lt;&lt; 3) | 2
	    /// = 0x0A. Tags 1 to 15 fit their key in one byte; from tag 16 up the key needs two, since
	    /// 16 &lt;&lt; 3 = 128 no longer fits a single varint byte.
	    /// </summary>
	    [ProtoMember(1, IsRequired = true, Name="battle_attr", DataFormat = DataFormat.Default)]
	    public PlayerBattleAttr battle_attr
	    {
	        get { return this._battle_attr; }
	        set { this._battle_attr = value; }
	    }
	
	    /// <summary>
	    ///      角色属性
	    /// </summary>
	    [ProtoMember(2, IsRequired = true, Name="role_attr", DataFormat = DataFormat.Default)]
	    public RoleAttr role_attr
	    {
	        get { return this._role_attr; }
	        set { this._role_attr = value; }
	    }
	
        /// <summary>
	    ///      普通背包物品信息
	    /// </summary>
	    [ProtoMember(3, IsRequired = true, Name="item_attrs", DataFormat = DataFormat.Default)]
	    public S2CInventory item_attrs
	    {
	        get { return this._item_attrs; }
	        set { this._item_attrs = value; }
	    }

		/// <summary>
	    ///      系统毫秒同步
	    /// </summary>
	    [ProtoMember(4, IsRequired = true, Name="systemcd", DataFormat = DataFormat.Default)]
	    public PBString systemcd
	    {
	        get { return this._systemcd; }
	        set { this._systemcd = value; }
	    }

		/// <summary>
	    ///      玩家buff信息
	    /// </summary>
	    [ProtoMember(5, IsRequired = true, Name="buffs", DataFormat = DataFormat.Default)]
	    public S2CBuffs buffs
	    {
	        get { return this._buffs; }
	        set { this._buffs = value; }
	    }

		/// <summary>
		///      角色已经通关的副本信息
		/// </summary>
	    [ProtoMember(6, Name="pass_scene_info", DataFormat = DataFormat.Default)]
	    public List<PBPassSceneInfo> pass_scene_info
        {
	        // Getter only: callers add to or clear the returned list rather than assign a new one.
	        get { return this._pass_scene_info; }
	    }

        /// <summary>
		///      角色女神技能装备
		/// </summary>
	    [ProtoMember(7, Name="godpower_equip", DataFormat = DataFormat.Default)]
	    public List<PBGodPowerEquip> godpower_equip
        {
	        get { return this._godpower_equip; }
	    }

	    /// <summary>
	    ///      玩家技能信息
	    /// </summary>
	    [ProtoMember(8, IsRequired = true, Name="powers", DataFormat = DataFormat.Default)]
	    public S2CPowers powers
	    {
	        get { return this._powers; }
	        set { this._powers = value; }
	    }

        /// <summary>
	    ///      已完成任务列表
	    /// </summary>
	    [System.ComponentModel.DefaultValue(null)]
	    [ProtoMember(9, IsRequired = false, Name="quests", DataFormat = DataFormat.Default)]
	    public S2CQuests quests
	    {
	        // With DefaultValue(null) and IsRequired false, a null value is not written, and a
	        // message without tag 9 leaves this property null.
	        get { return this._quests; }
	        set { this._quests = value; }
	    }

        /// <summary>
	    ///      3阶段任务
	    /// </summary>
        [System.ComponentModel.DefaultValue(null)]
	    [ProtoMember(10, IsRequired = false, Name="questData", DataFormat = DataFormat.Default)]
	    public S2CQuestData questData
	    {
	        get { return this._questData; }
	        set { this._questData = value; }
	    }

	    /// <summary>
	    /// TwosComplement writes the int as a plain varint: 300 takes two bytes (0xAC 0x02), but -1
	    /// is sign-extended to 64 bits and takes ten bytes. Both ends must use the same format for
	    /// this tag.
	    /// </summary>
	    [ProtoMember(11, IsRequired = true, Name="pvp_count", DataFormat = DataFormat.TwosComplement)]
	    public int pvp_count
	    {
	        get { return this._pvp_count; }
	        set { this._pvp_count = value; }
	    }

		/// <summary>
	    ///      竞技场挑战次数
	    /// </summary>
	    [ProtoMember(12, IsRequired = true, Name="arena_count", DataFormat = DataFormat.TwosComplement)]
	    public int arena_count
	    {
	        // As a required int it is written even when zero, unlike the optional ints further
	        // down that carry DefaultValue(0).
	        get { return this._arena_count; }
	        set { this._arena_count = value; }
	    }

		/// <summary>
	    ///      Pvp战斗信息
	    /// </summary>
	    [ProtoMember(13, IsRequired = true, Name="pvp_info", DataFormat = DataFormat.Default)]
	    public PBPvpInfo pvp_info
	    {
	        get { return this._pvp_info; }
	        set { this._pvp_info = value; }
	    }

		/// <summary>
	    ///      已完成成就列表
	    /// </summary>
	    [ProtoMember(14, IsRequired = true, Name="completeAchi", DataFormat = DataFormat.Default)]
	    public S2CAchievements completeAchi
	    {
	        get { return this._completeAchi; }
	        set { this._completeAchi = value; }
	    }
	
	    /// <summary>
	    ///      玩家图腾信息
	    /// </summary>
		[System.ComponentModel.DefaultValue(null)]
	    [ProtoMember(15, IsRequired = false, Name="totem", DataFormat = DataFormat.Default)]
	    public S2CTotem totem
	    {
	        get { return this._totem; }
	        set { this._totem = value; }
	    }

		/// <summary>
	    ///      每日领取信息
	    /// </summary>
	    [ProtoMember(16, IsRequired = false, Name="daily_award", DataFormat = DataFormat.Default)]
	    [System.ComponentModel.DefaultValue(null)]
	    public S2CDailyAward daily_award
	    {
	        get { return this._daily_award; }
	        set { this._daily_award = value; }
	    }

		/// <summary>
	    ///      场景日进入次数
	    /// </summary>
	    [System.ComponentModel.DefaultValue(null)]
	    [ProtoMember(17, IsRequired = false, Name="day_count", DataFormat = DataFormat.Default)]
	    public S2CDayCount day_count
	    {
	        get { return this._day_count; }
	        set { this._day_count = value; }
	    }

		/// <summary>
	    ///      离线挂机关卡ID
	    /// </summary>
	    [System.ComponentModel.DefaultValue(0)]
	    [ProtoMember(18, IsRequired = false, Name="hang_scene_id", DataFormat = DataFormat.TwosComplement)]
	    public int hang_scene_id
	    {
	        // Optional int with DefaultValue(0): a zero is not sent, and a missing tag 18 leaves
	        // the value at 0, so the receiver cannot tell an absent field from a zero one.
	        get { return this._hang_scene_id; }
	        set { this._hang_scene_id = value; }
	    }

	    /// <summary>
	    /// Optional nested message; stays null when tag 19 is not in the payload.
	    /// </summary>
	    [System.ComponentModel.DefaultValue(null)]
	    [ProtoMember(19, IsRequired = false, Name="data_count", DataFormat = DataFormat.Default)]
	    public S2CDataCount data_count
	    {
	        get { return this._data_count; }
	        set { this._data_count = value; }
	    }

		/// <summary>
	    ///      每日任务
	    /// </summary>
	    [ProtoMember(20, IsRequired = false, Name="daily_quest", DataFormat = DataFormat.Default)]
	    [System.ComponentModel.DefaultValue(null)]
	    public S2CDailyQuest daily_quest
	    {
	        get { return this._daily_quest; }
	        set { this._daily_quest = value; }
	    }

		/// <summary>
	    ///      场景日进入次数
	    /// </summary>
	    [System.ComponentModel.DefaultValue(null)]
	    [ProtoMember(21, IsRequired = false, Name="scene_day_count", DataFormat = DataFormat.Default)]
	    public S2CSceneDayCount scene_day_count
	    {
	        get { return this._scene_day_count; }
	        set { this._scene_day_count = value; }
	    }


	    /// <summary>
	    /// Repeated message field: each PBRank is written as its own tag 22 entry in list order and
	    /// read back in the same order.
	    /// </summary>
	    [ProtoMember(22, Name="rank_list", DataFormat = DataFormat.Default)]
	    public List<PBRank> rank_list
        {
	        get { return this._rank_list; }
	    }

        /// <summary>
        /// A value of 0 is skipped when writing and is also what a reader gets when tag 23 is
        /// missing.
        /// </summary>
        [System.ComponentModel.DefaultValue(0)]
        [ProtoMember(23, IsRequired = false, Name = "vip_award_status", DataFormat = DataFormat.TwosComplement)]
        public int vip_award_status
        {
            get { return this._vip_award_status; }
            set { this._vip_award_status = value; }
        }

        /// <summary>
        /// The order of the two attributes has no effect; this member behaves like the one above.
        /// </summary>
        [ProtoMember(24, IsRequired = false, Name = "rank_state", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(0)]
        public int rank_state
        {
            get { return this._rank_state; }
            set { this._rank_state = value; }
        }

        /// <summary>
        /// default(long) is 0, so equip_soul is omitted when zero; as a long varint, a negative
        /// value still costs ten bytes.
        /// </summary>
        [System.ComponentModel.DefaultValue(default(long))]
        [ProtoMember(25, IsRequired = false, Name = "equip_soul", DataFormat = DataFormat.TwosComplement)]
        public long equip_soul
        {
            get { return this._equip_soul; }
            set { this._equip_soul = value; }
        }
	
	    /// <summary>
	    /// Repeated int without IsPacked: each element is written as a separate tag 26 key and
	    /// varint, so three ids cost three keys plus three values.
	    /// </summary>
	    [ProtoMember(26, Name="finishedOccupationQuests", DataFormat = DataFormat.TwosComplement)]
	    public List<int> finishedOccupationQuests
        {
	        get { return this._finishedOccupationQuests; }
	    }

	    /// <summary>
	    /// Omitted from the payload when 0.
	    /// </summary>
	    [System.ComponentModel.DefaultValue(0)]
	    [ProtoMember(27, IsRequired = false, Name = "updatedOccupation", DataFormat = DataFormat.TwosComplement)]
	    public int updatedOccupation
	    {
	        get { return this._updatedOccupation; }
	        set { this._updatedOccupation = value; }
	    }

	    /// <summary>
	    /// Same rule as the member above: 0 is not sent, and absence reads back as 0.
	    /// </summary>
	    [System.ComponentModel.DefaultValue(0)]
	    [ProtoMember(28, IsRequired = false, Name = "displaySoul", DataFormat = DataFormat.TwosComplement)]
	    public int displaySoul
	    {
	        get { return this._displaySoul; }
	        set { this._displaySoul = value; }
	    }

        /// <summary>
        ///      玩家宝石共鸣状态
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        [ProtoMember(29, IsRequired = false, Name="gemResonance", DataFormat = DataFormat.Default)]
        public S2CGemResonance gemResonance
        {
            // Optional message; null when tag 29 is absent.
            get { return this._gemResonance; }
            set { this._gemResonance = value; }
        }

	    /// <summary>
	    ///      玩家神武星级 
	    /// </summary>
	    [System.ComponentModel.DefaultValue(null)]
	    [ProtoMember(30, IsRequired = false, Name="godWeaponList", DataFormat = DataFormat.Default)]
	    public S2CGodWeaponList godWeaponList
	    {
	        // Optional message; null when tag 30 is absent.
	        get { return this._godWeaponList; }
	        set { this._godWeaponList = value; }
	    }

        /// <summary>
        ///      玩家技能装备符文共鸣等级
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        [ProtoMember(31, IsRequired = false, Name="rune_resonance", DataFormat = DataFormat.Default)]
        public S2CRuneResonanceLevel rune_resonance
        {
            // Optional message; null when tag 31 is absent.
            get { return this._rune_resonance; }
            set { this._rune_resonance = value; }
        }

        /// <summary>
        /// Optional int; 0 is not written, and absence reads back as 0.
        /// </summary>
        [System.ComponentModel.DefaultValue(0)]
        [ProtoMember(32, IsRequired = false, Name = "monthcard", DataFormat = DataFormat.TwosComplement)]
        public int monthcard
        {
            get { return this._monthcard; }
            set { this._monthcard = value; }
        }

	    /// <summary>
	    /// Optional int under tag 33, skipped when 0.
	    /// </summary>
	    [System.ComponentModel.DefaultValue(0)]
	    [ProtoMember(33, IsRequired = false, Name = "wing", DataFormat = DataFormat.TwosComplement)]
	    public int wing
	    {
	        get { return this._wing; }
	        set { this._wing = value; }
	    }

	    /// <summary>
	    /// Optional int under tag 34, skipped when 0.
	    /// </summary>
	    [System.ComponentModel.DefaultValue(0)]
	    [ProtoMember(34, IsRequired = false, Name = "lakessAward", DataFormat = DataFormat.TwosComplement)]
	    public int lakessAward
	    {
	        get { return this._lakessAward; }
	        set { this._lakessAward = value; }
	    }

		/// <summary>
	    ///      附魔属性
	    /// </summary>
		[System.ComponentModel.DefaultValue(null)]
	    [ProtoMember(35, IsRequired = false, Name="enchantAttr", DataFormat = DataFormat.Default)]
	    public S2CEnchantAttr enchantAttr
	    {
	        // Optional message; null when tag 35 is absent.
	        get { return this._enchantAttr; }
	        set { this._enchantAttr = value; }
	    }

		/// <summary>
		/// Optional message; null when tag 36 is absent.
		/// </summary>
		[System.ComponentModel.DefaultValue(null)]
	    [ProtoMember(36, IsRequired = false, Name="mercenarys", DataFormat = DataFormat.Default)]
	    public S2CMercenarys mercenarys
	    {
	        get { return this._mercenarys; }
	        set { this._mercenarys = value; }
	    }

	    /// <summary>
	    /// Optional message; null when tag 37 is absent.
	    /// </summary>
	    [System.ComponentModel.DefaultValue(null)]
	    [ProtoMember(37, IsRequired = false, Name="dragon_effect", DataFormat = DataFormat.Default)]
	    public S2CDragonEffect dragon_effect
	    {
	        get { return this._dragon_effect; }
	        set { this._dragon_effect = value; }
	    }

        /// <summary>
        /// Optional message; null when tag 38 is absent.
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
	    [ProtoMember(38, IsRequired = false, Name="ladder_info", DataFormat = DataFormat.Default)]
	    public PBLadderInfo ladder_info
	    {
	        get { return this._ladder_info; }
	        set { this._ladder_info = value; }
	    }

        /// <summary>
        /// A single PBIntList message rather than a repeated field, so unlike the get-only lists it
        /// can be null when tag 39 is missing.
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        [ProtoMember(39, IsRequired = false, Name = "achieve_scenes", DataFormat = DataFormat.Default)]
        public PBIntList achieve_scenes
        {
            get { return this._achieve_scenes; }
            set { this._achieve_scenes = value; }
        }

        /// <summary>
        /// Repeated message field; the list is left empty when no tag 40 entries arrive.
        /// </summary>
        [ProtoMember(40, Name="achieve_status", DataFormat = DataFormat.Default)]
        public List<S2CAchieveStatus> achieve_status
        {
            get { return this._achieve_status; }
        }

        /// <summary>
        /// Repeated int written unpacked, one key per element, in the same way as tag 26.
        /// </summary>
        [ProtoMember(41, Name="red_equip_enable_change_parts", DataFormat = DataFormat.TwosComplement)]
        public List<int> red_equip_enable_change_parts
        {
            get { return this._red_equip_enable_change_parts; }
        }

        /// <summary>
        /// Optional message; null when tag 42 is absent.
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        [ProtoMember(42, IsRequired = false, Name = "dataFor7vs7", DataFormat = DataFormat.Default)]
        public PB7vs7Data dataFor7vs7
        {
            get { return this._dataFor7vs7; }
            set { this._dataFor7vs7 = value; }
        }

	    /// <summary>
	    /// Tag 43 is the highest number in use. A new member needs a number not taken here, because
	    /// two members sharing a number would make the two ends decode each other's data into the
	    /// wrong property.
	    /// </summary>
	    [System.ComponentModel.DefaultValue(null)]
		[ProtoMember(43, IsRequired = false, Name="equip_view", DataFormat = DataFormat.Default)]
	    public PBEquipView equip_view
	    {
	        get { return this._equip_view; }
	        set { this._equip_view = value; }
	    }
    }
}
