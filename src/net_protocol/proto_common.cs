/*
 * Declares two protobuf-net message contracts, PlayerAttr and ItemData, that hold data and no
 * logic. protobuf-net reads the ProtoMember attributes to encode and decode them. The tag number,
 * not the property name or declaration order, fixes where each value sits on the wire. Scalars sit
 * in private backing fields behind get/set properties. Repeated values are read-only lists,
 * created with the object and filled in place by the serializer. Each class keeps an extension
 * object, so fields whose tags it does not map survive a decode and are written again on
 * re-encode.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
#pragma warning disable 1591, 0612
#pragma warning disable 1591, 0612

namespace net_protocol
{
    /// <summary>
    /// Maps 42 members to tags 1 through 46, leaving 10, 11, 15 and 26 unassigned. A new member
    /// must take a number not used here, because two members sharing a tag would read each other's
    /// bytes.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PlayerAttr")]
    public class PlayerAttr : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// protobuf-net builds instances through this constructor before filling fields. Any field
        /// absent from the stream keeps its initializer value: 0, false, an empty string, null or
        /// an empty list.
        /// </summary>
        public PlayerAttr() { }

        /// <summary>
        /// TwosComplement on a long is a plain varint. For example, 300 encodes as the two bytes AC
        /// 02, while any negative value takes the full 10 bytes.
        /// </summary>
        private long _role_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"role_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long role_id
        {
            get { return _role_id; }
            set { _role_id = value; }
        }
        /// <summary>
        /// Starts as string.Empty rather than null, so a decoded message that omits tag 2 still
        /// yields a non-null name unless a caller assigns null.
        /// </summary>
        private string _name = string.Empty;
        /// <summary>
        /// With IsRequired false, a value equal to this default is skipped when encoding, so an
        /// empty name puts no bytes on the wire and decodes back to the empty initializer.
        /// </summary>
        [global::System.ComponentModel.DefaultValue("")]
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        /// <summary>
        /// An int with TwosComplement is sign-extended to 64 bits before varint encoding. A level
        /// of -1 therefore costs 10 bytes, and 0 matches the DefaultValue and is not written at
        /// all.
        /// </summary>
        private int _level;
        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }
        private int _occupation;
        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"occupation", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int occupation
        {
            get { return _occupation; }
            set { _occupation = value; }
        }
        private int _prestige;
        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"prestige", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int prestige
        {
            get { return _prestige; }
            set { _prestige = value; }
        }
        private int _body;
        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"body", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int body
        {
            get { return _body; }
            set { _body = value; }
        }
        private int _weapon;
        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"weapon", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int weapon
        {
            get { return _weapon; }
            set { _weapon = value; }
        }
        /// <summary>
        /// Null by default, and a null reference writes nothing for tag 8. When the tag is present,
        /// the bytes decode as a length-delimited nested message. If the tag repeats in one stream,
        /// protobuf merges the second copy into the first instead of replacing it.
        /// </summary>
        private PlayerBattleAttr _battleAttr = null;
        [global::System.ComponentModel.DefaultValue(null)]
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"battleAttr", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public PlayerBattleAttr battleAttr
        {
            get { return _battleAttr; }
            set { _battleAttr = value; }
        }
        /// <summary>
        /// The property has no setter, so decoding adds elements to this existing list. Merging
        /// into an instance that already holds skills appends after them rather than clearing. An
        /// empty list writes nothing, so a receiver cannot tell empty from absent.
        /// </summary>
        private readonly global::System.Collections.Generic.List<Skill> _skills = new global::System.Collections.Generic.List<Skill>();
        /// <summary>
        /// No DefaultValue or IsRequired applies to a repeated member. Each element is written as
        /// its own tag-9 entry in list order.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9, Name = @"skills", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<Skill> skills
        {
            get { return _skills; }
        }

        /// <summary>
        /// Tags jump from 9 to 12 here. Values a sender puts under tags 10 or 11 match no member
        /// and end up in the extension object.
        /// </summary>
        private int _pvp_win;
        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"pvp_win", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int pvp_win
        {
            get { return _pvp_win; }
            set { _pvp_win = value; }
        }
        private int _pvp_lose;
        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = @"pvp_lose", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int pvp_lose
        {
            get { return _pvp_lose; }
            set { _pvp_lose = value; }
        }
        /// <summary>
        /// Like the other message-typed members, a null position is simply not sent. A receiver
        /// that reads null cannot tell whether it was never set or deliberately cleared.
        /// </summary>
        private PBVector3 _cityPosition = null;
        [global::System.ComponentModel.DefaultValue(null)]
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name = @"cityPosition", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public PBVector3 cityPosition
        {
            get { return _cityPosition; }
            set { _cityPosition = value; }
        }

        /// <summary>
        /// Tag 15 is unassigned, so numbering resumes at 16.
        /// </summary>
        private int _state;
        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name = @"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int state
        {
            get { return _state; }
            set { _state = value; }
        }
        private int _vip;
        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name = @"vip", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int vip
        {
            get { return _vip; }
            set { _vip = value; }
        }
        /// <summary>
        /// Holds elements of another contract type, encoded as repeated length-delimited entries
        /// under tag 18. It appends on decode, the same as skills.
        /// </summary>
        private readonly global::System.Collections.Generic.List<PBRank> _rank_list = new global::System.Collections.Generic.List<PBRank>();
        [global::ProtoBuf.ProtoMember(18, Name = @"rank_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PBRank> rank_list
        {
            get { return _rank_list; }
        }

        private int _rank_state;
        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name = @"rank_state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int rank_state
        {
            get { return _rank_state; }
            set { _rank_state = value; }
        }
        /// <summary>
        /// A 64-bit varint like role_id. A zero gang_id is omitted from the encoding.
        /// </summary>
        private long _gang_id;
        [global::System.ComponentModel.DefaultValue(default(long))]
        [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name = @"gang_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long gang_id
        {
            get { return _gang_id; }
            set { _gang_id = value; }
        }
        private int _equipSoul;
        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name = @"equipSoul", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int equipSoul
        {
            get { return _equipSoul; }
            set { _equipSoul = value; }
        }
        private int _displaySoul;
        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name = @"displaySoul", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int displaySoul
        {
            get { return _displaySoul; }
            set { _displaySoul = value; }
        }
        private int _upgradedOccupation;
        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name = @"upgradedOccupation", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int upgradedOccupation
        {
            get { return _upgradedOccupation; }
            set { _upgradedOccupation = value; }
        }

        private int _game_id;
        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(24, IsRequired = false, Name = @"game_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int game_id
        {
            get { return _game_id; }
            set { _game_id = value; }
        }
        /// <summary>
        /// Stored as long, while game_id just above is an int. Values above int.MaxValue can
        /// round-trip here but not in game_id.
        /// </summary>
        private long _gateway_id;
        [global::System.ComponentModel.DefaultValue(default(long))]
        [global::ProtoBuf.ProtoMember(25, IsRequired = false, Name = @"gateway_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long gateway_id
        {
            get { return _gateway_id; }
            set { _gateway_id = value; }
        }
        /// <summary>
        /// Tag 26 is unassigned, so this string takes 27. An empty string is not written, the same
        /// as name.
        /// </summary>
        private string _server_name = string.Empty;
        [global::System.ComponentModel.DefaultValue("")]
        [global::ProtoBuf.ProtoMember(27, IsRequired = false, Name = @"server_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string server_name
        {
            get { return _server_name; }
            set { _server_name = value; }
        }
        private long _title;
        [global::System.ComponentModel.DefaultValue(default(long))]
        [global::ProtoBuf.ProtoMember(28, IsRequired = false, Name = @"title", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long title
        {
            get { return _title; }
            set { _title = value; }
        }
        private int _wing;
        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(29, IsRequired = false, Name = @"wing", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int wing
        {
            get { return _wing; }
            set { _wing = value; }
        }
        /// <summary>
        /// The attribute order here differs from the neighbouring fields. That has no effect, since
        /// protobuf-net reads both attributes regardless of order.
        /// </summary>
        private PBMercenaryAttr _mercenary_attr = null;
        [global::ProtoBuf.ProtoMember(30, IsRequired = false, Name = @"mercenary_attr", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public PBMercenaryAttr mercenary_attr
        {
            get { return _mercenary_attr; }
            set { _mercenary_attr = value; }
        }
        /// <summary>
        /// Not marked packed, so each int goes out as a separate tag-31 varint. Three entries cost
        /// three tag bytes plus three values, and any negative entry takes 10 bytes.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _specialIdArray = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(31, Name = @"specialIdArray", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> specialIdArray
        {
            get { return _specialIdArray; }
        }

        private long _gateway_id_born;
        [global::System.ComponentModel.DefaultValue(default(long))]
        [global::ProtoBuf.ProtoMember(32, IsRequired = false, Name = @"gateway_id_born", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long gateway_id_born
        {
            get { return _gateway_id_born; }
            set { _gateway_id_born = value; }
        }
        /// <summary>
        /// Repeated int list like specialIdArray. Elements are encoded one per tag-33 entry and
        /// appended on decode.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _equip_title_list = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(33, Name = @"equip_title_list", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> equip_title_list
        {
            get { return _equip_title_list; }
        }

        private int _fashion_id;
        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(34, IsRequired = false, Name = @"fashion_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int fashion_id
        {
            get { return _fashion_id; }
            set { _fashion_id = value; }
        }
        private int _equipGroupId;
        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(35, IsRequired = false, Name = @"equipGroupId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int equipGroupId
        {
            get { return _equipGroupId; }
            set { _equipGroupId = value; }
        }
        private int _battle_group;
        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(36, IsRequired = false, Name = @"battle_group", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int battle_group
        {
            get { return _battle_group; }
            set { _battle_group = value; }
        }

        private int _ping_time;
        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(37, IsRequired = false, Name = @"ping_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int ping_time
        {
            get { return _ping_time; }
            set { _ping_time = value; }
        }
        private int _ladder_score;
        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(38, IsRequired = false, Name = @"ladder_score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int ladder_score
        {
            get { return _ladder_score; }
            set { _ladder_score = value; }
        }
        /// <summary>
        /// Nested message that stays null unless sent. The ladder_score int above is a separate
        /// tag, and neither is derived from the other here.
        /// </summary>
        private PBLadderInfo _ladderInfo = null;
        [global::ProtoBuf.ProtoMember(39, IsRequired = false, Name = @"ladderInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public PBLadderInfo ladderInfo
        {
            get { return _ladderInfo; }
            set { _ladderInfo = value; }
        }
        private int _constellation_id;
        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(40, IsRequired = false, Name = @"constellation_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int constellation_id
        {
            get { return _constellation_id; }
            set { _constellation_id = value; }
        }
        private int _fashion_battle_id;
        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(41, IsRequired = false, Name = @"fashion_battle_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int fashion_battle_id
        {
            get { return _fashion_battle_id; }
            set { _fashion_battle_id = value; }
        }
        /// <summary>
        /// Uses S2CInventoryAddItem as its element type. Each entry is encoded as a nested message
        /// under tag 42 and appended in arrival order.
        /// </summary>
        private readonly global::System.Collections.Generic.List<S2CInventoryAddItem> _items = new global::System.Collections.Generic.List<S2CInventoryAddItem>();
        [global::ProtoBuf.ProtoMember(42, Name = @"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<S2CInventoryAddItem> items
        {
            get { return _items; }
        }

        private int _fairy_display_id;
        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(43, IsRequired = false, Name = @"fairy_display_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int fairy_display_id
        {
            get { return _fairy_display_id; }
            set { _fairy_display_id = value; }
        }
        /// <summary>
        /// DataFormat.Default encodes a bool as a varint 0 or 1. False equals the DefaultValue and
        /// is omitted, so only true puts bytes on the wire.
        /// </summary>
        private bool _dead;
        [global::System.ComponentModel.DefaultValue(false)]
        [global::ProtoBuf.ProtoMember(44, IsRequired = false, Name = @"dead", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool dead
        {
            get { return _dead; }
            set { _dead = value; }
        }
        /// <summary>
        /// Repeated nested messages under tag 45. The list is never replaced, only filled, so
        /// callers hold a reference that stays valid across decodes into the same instance.
        /// </summary>
        private readonly global::System.Collections.Generic.List<PBEquipStar> _equip_star_list = new global::System.Collections.Generic.List<PBEquipStar>();
        [global::ProtoBuf.ProtoMember(45, Name = @"equip_star_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PBEquipStar> equip_star_list
        {
            get { return _equip_star_list; }
        }

        /// <summary>
        /// A list of the same type as the single mercenary_attr at tag 30. The two use separate
        /// tags, so filling one leaves the other untouched.
        /// </summary>
        private readonly global::System.Collections.Generic.List<PBMercenaryAttr> _mercenary_attr_items = new global::System.Collections.Generic.List<PBMercenaryAttr>();
        [global::ProtoBuf.ProtoMember(46, Name = @"mercenary_attr_items", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PBMercenaryAttr> mercenary_attr_items
        {
            get { return _mercenary_attr_items; }
        }
        /// <summary>
        /// Holds the bytes of fields whose tags match no member. It stays null until the serializer
        /// first needs it.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// The Extensible helper creates the backing extension through the ref only when
        /// createIfMissing is true, and otherwise returns the current one, which may be null.
        /// protobuf-net calls it during decode to store unknown fields and during encode to write
        /// them back.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    /// <summary>
    /// The first four members are IsRequired with no DefaultValue, so they are written on every
    /// encode even when zero. Members from tag 7 onward are optional, and zero values there are
    /// omitted.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ItemData")]
    public class ItemData : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// The parameterless constructor lets protobuf-net create the instance before it reads tags
        /// into it.
        /// </summary>
        public ItemData() { }

        /// <summary>
        /// IsRequired makes the serializer write tag 1 even when item_index is 0. This differs from
        /// the optional ints in PlayerAttr, which drop zeros.
        /// </summary>
        private int _item_index;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"item_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int item_index
        {
            get { return _item_index; }
            set { _item_index = value; }
        }
        /// <summary>
        /// Always written like item_index, so a quantity of 0 still appears on the wire.
        /// </summary>
        private int _quantity;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"quantity", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int quantity
        {
            get { return _quantity; }
            set { _quantity = value; }
        }
        /// <summary>
        /// Has no initializer, unlike the strings in PlayerAttr, so a fresh ItemData holds null
        /// here until data is assigned or decoded.
        /// </summary>
        private string _data;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"data", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string data
        {
            get { return _data; }
            set { _data = value; }
        }
        /// <summary>
        /// Required int with TwosComplement: always emitted, and a negative value takes 10 bytes.
        /// </summary>
        private int _dietime;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"dietime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int dietime
        {
            get { return _dietime; }
            set { _dietime = value; }
        }
        /// <summary>
        /// Repeated nested messages appended on decode. Being repeated, it carries no IsRequired,
        /// even though it sits next to required scalars.
        /// </summary>
        private readonly global::System.Collections.Generic.List<PBRuneSlot> _rune_slots = new global::System.Collections.Generic.List<PBRuneSlot>();
        [global::ProtoBuf.ProtoMember(5, Name = @"rune_slots", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PBRuneSlot> rune_slots
        {
            get { return _rune_slots; }
        }

        /// <summary>
        /// Another appended list of nested messages under tag 6. An empty list writes nothing.
        /// </summary>
        private readonly global::System.Collections.Generic.List<PBEquipAttr> _equip_random_attrs = new global::System.Collections.Generic.List<PBEquipAttr>();
        [global::ProtoBuf.ProtoMember(6, Name = @"equip_random_attrs", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PBEquipAttr> equip_random_attrs
        {
            get { return _equip_random_attrs; }
        }

        /// <summary>
        /// From here on, scalars are optional with DefaultValue 0, so a failNum of 0 adds no bytes.
        /// </summary>
        private int _failNum;
        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"failNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int failNum
        {
            get { return _failNum; }
            set { _failNum = value; }
        }
        private int _addAddEffectProId;
        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"addAddEffectProId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int addAddEffectProId
        {
            get { return _addAddEffectProId; }
            set { _addAddEffectProId = value; }
        }
        private int _binding;
        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"binding", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int binding
        {
            get { return _binding; }
            set { _binding = value; }
        }
        /// <summary>
        /// Shares its name and element type with PlayerAttr.specialIdArray, but uses tag 10 here
        /// instead of 31. Tag numbers are scoped to each message, so the two never collide.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _specialIdArray = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(10, Name = @"specialIdArray", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> specialIdArray
        {
            get { return _specialIdArray; }
        }

        private int _output;
        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"output", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int output
        {
            get { return _output; }
            set { _output = value; }
        }
        /// <summary>
        /// Repeated nested messages under tag 12, filled in place like the other lists.
        /// </summary>
        private readonly global::System.Collections.Generic.List<PBSoul> _souls = new global::System.Collections.Generic.List<PBSoul>();
        [global::ProtoBuf.ProtoMember(12, Name = @"souls", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PBSoul> souls
        {
            get { return _souls; }
        }

        /// <summary>
        /// The last mapped tag is 13, so tags above 13 in an ItemData stream go to the extension
        /// object.
        /// </summary>
        private readonly global::System.Collections.Generic.List<PBEquipGem> _equip_gems = new global::System.Collections.Generic.List<PBEquipGem>();
        [global::ProtoBuf.ProtoMember(13, Name = @"equip_gems", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PBEquipGem> equip_gems
        {
            get { return _equip_gems; }
        }
        /// <summary>
        /// Works the same way as in PlayerAttr: each instance keeps its own unknown fields, created
        /// only on demand.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
