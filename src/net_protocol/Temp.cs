/*
 * Defines protobuf-net message contracts for data such as daily resets, slot machine results,
 * buffers, counters, quests, rooms, friends, gangs, runes and balances. Each property is bound to
 * a numbered protobuf field by its ProtoMember attribute. The serializer reads and writes fields
 * by that number, not by the property name. Nested messages tie the types together;
 * S2CDailyDataReset, for example, embeds the S2CSceneDayCount declared further down. Each class
 * implements IExtensible, so fields it has no property for are kept in a per-instance extension
 * object rather than lost. Repeated fields are get-only lists that the serializer fills in place.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    /// <summary>
    /// Bundles four optional sub-messages under tags 1 to 4. Any of them may be missing from the
    /// payload, and a missing one leaves its property null after deserializing, so each must be
    /// null-checked before use.
    /// </summary>
    [Serializable, ProtoContract(Name = @"S2CDailyDataReset")]
    public class S2CDailyDataReset : IExtensible
    {
        /// <summary>
        /// These fields start as null, which matches DefaultValue(null) on their properties. A
        /// freshly built instance therefore writes no bytes for any sub-message that has not been
        /// set.
        /// </summary>
        private S2CAlchemy _alchemy;
        private S2CDailyAward _daily_award;
        private S2CDayCount _day_count;
        private S2CSceneDayCount _scene_day_count;

        /// <summary>
        /// Holds the wire fields this contract does not declare. It stays null until
        /// GetExtensionObject is asked to create it.
        /// </summary>
        private IExtension extensionObject;

        /// <summary>
        /// The tag number, not the name, identifies the field on the wire, so renumbering breaks
        /// compatibility with peers that still use the old number. DataFormat.Default on a
        /// message-typed member writes it as a length-delimited sub-message, with key (1 &lt;&lt;
        /// 3) | 2 = 0x0A.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"alchemy", DataFormat = DataFormat.Default), DefaultValue(null)]
        public S2CAlchemy alchemy
        {
            get { return _alchemy; }
            set { _alchemy = value; }
        }


        [ProtoMember(2, IsRequired = false, Name = @"daily_award", DataFormat = DataFormat.Default), DefaultValue(null)]
        public S2CDailyAward daily_award
        {
            get { return _daily_award; }
            set { _daily_award = value; }
        }


        [ProtoMember(3, IsRequired = false, Name = @"day_count", DataFormat = DataFormat.Default), DefaultValue(null)]
        public S2CDayCount day_count
        {
            get { return _day_count; }
            set { _day_count = value; }
        }


        /// <summary>
        /// The nested S2CSceneDayCount also exposes a list called scene_day_count, so the counts
        /// are reached as reset.scene_day_count.scene_day_count after a null check on the outer
        /// property.
        /// </summary>
        [ProtoMember(4, IsRequired = false, Name = @"scene_day_count", DataFormat = DataFormat.Default), DefaultValue(null)]
        public S2CSceneDayCount scene_day_count
        {
            get { return _scene_day_count; }
            set { _scene_day_count = value; }
        }

        /// <summary>
        /// Passes the field by ref so the shared helper can create the extension instance and store
        /// it back when createIfMissing is true. With false it just returns the current value,
        /// which may be null.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }

    /// <summary>
    /// Carries the list of slot results, an optional award and a remaining count.
    /// </summary>
    [Serializable, ProtoContract(Name = @"S2CSlotMachineStart")]
    public class S2CSlotMachineStart : IExtensible
    {
        private PBAward _award;

        private int _left_count;
        private IExtension extensionObject;

        /// <summary>
        /// Repeated int with no setter, so the serializer appends decoded values to the existing
        /// list. IsPacked is not set, so each element gets its own key: a list [3, 7] is written as
        /// 08 03 08 07.
        /// </summary>
        [ProtoMember(1, Name = @"slot_result", DataFormat = DataFormat.TwosComplement)]
        public List<int> slot_result { get { return _slot_result; } }

        [ProtoMember(2, IsRequired = false, Name = @"award", DataFormat = DataFormat.Default), DefaultValue(null)]
        public PBAward award
        {
            get { return _award; }
            set { _award = value; }
        }
        /// <summary>
        /// Because 0 is the declared default, a left_count of 0 is not written, and a reader that
        /// finds the field absent keeps the initial 0. Zero and "not sent" therefore cannot be told
        /// apart. A value of 5 is written as key 0x18 (tag 3, varint) followed by 05.
        /// </summary>
        [DefaultValue(typeof(int), "0")]
        [ProtoMember(3, IsRequired = false, Name = @"left_count", DataFormat = DataFormat.TwosComplement)]
        public int left_count
        {
            get { return _left_count; }
            set { _left_count = value; }
        }

        /// <summary>
        /// This field initializer runs at construction even though it sits after the property.
        /// Being readonly, the list object is never replaced, so callers change its contents
        /// through Clear and Add rather than by assignment.
        /// </summary>
        private readonly List<int> _slot_result = new List<int>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }

    /// <summary>
    /// Pairs a required session id with a repeated list of PBBuffer entries.
    /// </summary>
    [Serializable, ProtoContract(Name = @"S2CBuffers")]
    public class S2CBuffers : IExtensible
    {
        private long _session_id;

        private IExtension extensionObject;
        /// <summary>
        /// IsRequired means the value is written even when it is 0, with key 0x08. With
        /// TwosComplement varint encoding, a negative id takes ten bytes on the wire.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"session_id", DataFormat = DataFormat.TwosComplement)]
        public long session_id
        {
            get { return _session_id; }
            set { _session_id = value; }
        }

        /// <summary>
        /// Each PBBuffer is written as its own length-delimited entry under tag 2. An empty list
        /// contributes no bytes at all.
        /// </summary>
        [ProtoMember(2, Name = @"buffers", DataFormat = DataFormat.Default)]
        public List<PBBuffer> buffers { get { return _buffers; } }

        private readonly List<PBBuffer> _buffers = new List<PBBuffer>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }
    
    /// <summary>
    /// Holds only a repeated PBCount list under tag 1, so an instance with an empty list serializes
    /// to zero bytes.
    /// </summary>
    [Serializable, ProtoContract(Name = @"S2CDataCount")]
    public class S2CDataCount : IExtensible
    {
        private IExtension extensionObject;

        [ProtoMember(1, Name = @"data_count", DataFormat = DataFormat.Default)]
        public List<PBCount> data_count { get { return _data_count; } }

        private readonly List<PBCount> _data_count = new List<PBCount>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }

    /// <summary>
    /// Carries a role name and an int type, three optional string parameters and an optional nested
    /// S2CInventoryAddItem.
    /// </summary>
    [Serializable, ProtoContract(Name = @"S2CSplurge")]
    public class S2CSplurge : IExtensible
    {
        private string _role_name;

        /// <summary>
        /// Starting at string.Empty matches DefaultValue(""), so unset parameters are not written.
        /// After deserializing, an absent parameter reads as "" rather than null.
        /// </summary>
        private string _param1 = string.Empty;

        private string _param2 = string.Empty;

        private string _param3 = string.Empty;
        /// <summary>
        /// Backs the required type field at tag 2. Its value is written even when it is 0.
        /// </summary>
        private int _type;

        /// <summary>
        /// Null until set, matching DefaultValue(null) on item, so the sub-message is omitted
        /// unless assigned.
        /// </summary>
        private S2CInventoryAddItem _item = null;

        private IExtension extensionObject;

        /// <summary>
        /// A required string is written as key 0x0A, then a varint byte length, then the UTF-8
        /// bytes. For example, "Ann" becomes 0A 03 41 6E 6E.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"role_name", DataFormat = DataFormat.Default)]
        public string role_name
        {
            get { return _role_name; }
            set { _role_name = value; }
        }

        [ProtoMember(2, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// param1 to param3 take tags 3 to 5. Only non-empty values reach the wire.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = @"param1", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string param1
        {
            get { return _param1; }
            set { _param1 = value; }
        }

        [DefaultValue("")]
        [ProtoMember(4, IsRequired = false, Name = @"param2", DataFormat = DataFormat.Default)]
        public string param2
        {
            get { return _param2; }
            set { _param2 = value; }
        }

        [DefaultValue("")]
        [ProtoMember(5, IsRequired = false, Name = @"param3", DataFormat = DataFormat.Default)]
        public string param3
        {
            get { return _param3; }
            set { _param3 = value; }
        }

        /// <summary>
        /// Tag 6 embeds a whole S2CInventoryAddItem message. It is only written when item is not
        /// null.
        /// </summary>
        [ProtoMember(6, IsRequired = false, Name = @"item", DataFormat = DataFormat.Default), DefaultValue(null)]
        public S2CInventoryAddItem item
        {
            get { return _item; }
            set { _item = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }


    /// <summary>
    /// Holds a repeated list of PBQuestState under tag 1, filled in place during deserialization.
    /// </summary>
    [Serializable, ProtoContract(Name = @"S2CDailyQuest")]
    public class S2CDailyQuest : IExtensible
    {
        private IExtension extensionObject;

        [ProtoMember(1, Name = @"quest", DataFormat = DataFormat.Default)]
        public List<PBQuestState> quest { get { return _quest; } }

        private readonly List<PBQuestState> _quest = new List<PBQuestState>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }

    /// <summary>
    /// Has the same contract shape as S2CDataCount, a repeated PBCount at tag 1, so the bytes of
    /// either one decode as the other. It is the type embedded by S2CDailyDataReset at tag 4.
    /// </summary>
    [Serializable, ProtoContract(Name = @"S2CSceneDayCount")]
    public class S2CSceneDayCount : IExtensible
    {
        private IExtension extensionObject;

        [ProtoMember(1, Name = @"scene_day_count", DataFormat = DataFormat.Default)]
        public List<PBCount> scene_day_count { get { return _scene_day_count; } }

        private readonly List<PBCount> _scene_day_count = new List<PBCount>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }

    /// <summary>
    /// Reports a required win value, a repeated award list and an optional adversary score.
    /// </summary>
    [Serializable, ProtoContract(Name = @"S2CRoomPvpGameEnded")]
    public class S2CRoomPvpGameEnded : IExtensible
    {
        private int _win;
        private int _adversary_score = default(int);

        private IExtension extensionObject;

        /// <summary>
        /// win is an int, not a bool. It is written as a varint under key 0x08 even when it is 0.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"win", DataFormat = DataFormat.TwosComplement)]
        public int win
        {
            get { return _win; }
            set { _win = value; }
        }

        [ProtoMember(2, Name = @"awards", DataFormat = DataFormat.Default)]
        public List<PBAward> awards { get { return _awards; } }

        /// <summary>
        /// An adversary_score of 0 is omitted on write, and a reader then keeps the field's initial
        /// 0.
        /// </summary>
        [DefaultValue(default(int))]
        [ProtoMember(3, IsRequired = false, Name = @"adversary_score", DataFormat = DataFormat.TwosComplement)]
        public int adversary_score
        {
            get { return _adversary_score; }
            set { _adversary_score = value; }
        }

        /// <summary>
        /// The awards list is created once per instance. The serializer adds PBAward entries to it
        /// instead of replacing it.
        /// </summary>
        private readonly List<PBAward> _awards = new List<PBAward>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }

    /// <summary>
    /// Holds a repeated list of PBFriend under tag 1. An empty list means no bytes are written.
    /// </summary>
    [Serializable, ProtoContract(Name = @"S2CFriendList")]
    public class S2CFriendList : IExtensible
    {
        private IExtension extensionObject;

        [ProtoMember(1, Name = @"friends", DataFormat = DataFormat.Default)]
        public List<PBFriend> friends { get { return _friends; } }

        private readonly List<PBFriend> _friends = new List<PBFriend>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }

    /// <summary>
    /// Holds a repeated list of PBFriendPresent under tag 1, filled in place on read.
    /// </summary>
    [Serializable, ProtoContract(Name = @"S2CFriendQueryPresent")]
    public class S2CFriendQueryPresent : IExtensible
    {
        private IExtension extensionObject;

        [ProtoMember(1, Name = @"presents", DataFormat = DataFormat.Default)]
        public List<PBFriendPresent> presents { get { return _presents; } }

        private readonly List<PBFriendPresent> _presents = new List<PBFriendPresent>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }

    /// <summary>
    /// Pairs a required role id with a required PlayerBattleAttr sub-message.
    /// </summary>
    [Serializable, ProtoContract(Name = @"S2CFriendInfo")]
    public class S2CFriendInfo : IExtensible
    {
        private long _role_id;
        private PlayerBattleAttr _battleAttr = null;

        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, Name = @"role_id", DataFormat = DataFormat.TwosComplement)]
        public long role_id
        {
            get { return _role_id; }
            set { _role_id = value; }
        }

        /// <summary>
        /// battleAttr starts as null even though it is marked required, so a sender must assign it
        /// before serializing.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"battleAttr", DataFormat = DataFormat.Default)]
        public PlayerBattleAttr battleAttr
        {
            get { return _battleAttr; }
            set { _battleAttr = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }

    /// <summary>
    /// Links an equipment item id to a full PBRuneSlot sub-message. Both fields are required.
    /// </summary>
    [Serializable, ProtoContract(Name = @"S2CRuneSlot")]
    public class S2CRuneSlot : IExtensible
    {
        private long _equip_item_id;
        private PBRuneSlot _rune_slot = null;

        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, Name = @"equip_item_id", DataFormat = DataFormat.TwosComplement)]
        public long equip_item_id
        {
            get { return _equip_item_id; }
            set { _equip_item_id = value; }
        }

        [ProtoMember(2, IsRequired = true, Name = @"rune_slot", DataFormat = DataFormat.Default)]
        public PBRuneSlot rune_slot
        {
            get { return _rune_slot; }
            set { _rune_slot = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }

    /// <summary>
    /// This type also uses tag 2 for rune_slot, but as a varint int. S2CRuneSlot uses tag 2 for a
    /// length-delimited PBRuneSlot. The wire types differ, so the two messages cannot be read as
    /// each other.
    /// </summary>
    [Serializable, ProtoContract(Name = @"S2CRuneUnload")]
    public class S2CRuneUnload : IExtensible
    {
        private long _equip_item_id;
        private int _rune_slot;

        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, Name = @"equip_item_id", DataFormat = DataFormat.TwosComplement)]
        public long equip_item_id
        {
            get { return _equip_item_id; }
            set { _equip_item_id = value; }
        }

        [ProtoMember(2, IsRequired = true, Name = @"rune_slot", DataFormat = DataFormat.TwosComplement)]
        public int rune_slot
        {
            get { return _rune_slot; }
            set { _rune_slot = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }

    /// <summary>
    /// Carries two id-and-rune-slot pairs: equip_item_id with equip_rune_data, and item_id with
    /// rune_data. All four fields are optional.
    /// </summary>
    [Serializable, ProtoContract(Name = @"S2CRuneInherit")]
    public class S2CRuneInherit : IExtensible
    {
        private long _equip_item_id = default(long);
        private PBRuneSlot _equip_rune_data = null;

        private long _item_id = default(long);
        private PBRuneSlot _rune_data = null;

        private IExtension extensionObject;

        /// <summary>
        /// An id of 0 is treated as the default and not written. A reader cannot distinguish an id
        /// of 0 from an absent id.
        /// </summary>
        [DefaultValue(default(long))]
        [ProtoMember(1, IsRequired = false, Name = @"equip_item_id", DataFormat = DataFormat.TwosComplement)]
        public long equip_item_id
        {
            get { return _equip_item_id; }
            set { _equip_item_id = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"equip_rune_data", DataFormat = DataFormat.Default), DefaultValue(null)]
        public PBRuneSlot equip_rune_data
        {
            get { return _equip_rune_data; }
            set { _equip_rune_data = value; }
        }

        /// <summary>
        /// item_id at tag 3 follows the same rule: it is omitted when 0 and reads back as 0 when
        /// absent.
        /// </summary>
        [DefaultValue(default(long))]
        [ProtoMember(3, IsRequired = false, Name = @"item_id", DataFormat = DataFormat.TwosComplement)]
        public long item_id
        {
            get { return _item_id; }
            set { _item_id = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"rune_data", DataFormat = DataFormat.Default), DefaultValue(null)]
        public PBRuneSlot rune_data
        {
            get { return _rune_data; }
            set { _rune_data = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }

    /// <summary>
    /// Carries a required battle number, a repeated award list and an optional allInfo string.
    /// </summary>
    [Serializable, ProtoContract(Name = @"S2CSceneBattleAward")]
    public class S2CSceneBattleAward : IExtensible
    {
        private int _battle;
        private string _allInfo = string.Empty;

        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, Name = @"battle", DataFormat = DataFormat.TwosComplement)]
        public int battle
        {
            get { return _battle; }
            set { _battle = value; }
        }

        [ProtoMember(2, Name = @"awards", DataFormat = DataFormat.Default)]
        public List<PBAward> awards { get { return _awards; } }

        /// <summary>
        /// allInfo starts as string.Empty to match its default. It is written only when non-empty,
        /// and reads as "" when absent.
        /// </summary>
        [DefaultValue("")]
        [ProtoMember(3, IsRequired = false, Name = @"allInfo", DataFormat = DataFormat.Default)]
        public string allInfo
        {
            get { return _allInfo; }
            set { _allInfo = value; }
        }

        private readonly List<PBAward> _awards = new List<PBAward>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }


    /// <summary>
    /// Holds a repeated list of PBGangShopItem under tag 1. The property is named item, though it
    /// is a list.
    /// </summary>
    [Serializable, ProtoContract(Name = @"S2CGangShopItemList")]
    public class S2CGangShopItemList : IExtensible
    {
        private IExtension extensionObject;

        [ProtoMember(1, Name = @"item", DataFormat = DataFormat.Default)]
        public List<PBGangShopItem> item { get { return _item; } }

        private readonly List<PBGangShopItem> _item = new List<PBGangShopItem>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }
    /// <summary>
    /// Holds a repeated list of PBFriendBroadcast under tag 1.
    /// </summary>
    [Serializable, ProtoContract(Name = @"S2CFriendBroadcastList")]
    public class S2CFriendBroadcastList : IExtensible
    {
        private IExtension extensionObject;

        [ProtoMember(1, Name = @"broadcast", DataFormat = DataFormat.Default)]
        public List<PBFriendBroadcast> broadcast { get { return _broadcast; } }

        private readonly List<PBFriendBroadcast> _broadcast = new List<PBFriendBroadcast>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }

    /// <summary>
    /// The contract Name repeats the class spelling, and that name is what protobuf-net reports for
    /// this type in schema output.
    /// </summary>
    [Serializable, ProtoContract(Name = @"S2CRoooms")]
    public class S2CRoooms : IExtensible
    {
        private IExtension extensionObject;

        /// <summary>
        /// Each PBRooom is written as a separate length-delimited entry with key 0x0A.
        /// </summary>
        [ProtoMember(1, Name = @"rooms", DataFormat = DataFormat.Default)]
        public List<PBRooom> rooms { get { return _rooms; } }

        private readonly List<PBRooom> _rooms = new List<PBRooom>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }

    /// <summary>
    /// Combines a repeated player list at tag 1 with an optional PBRooom at tag 2. room stays null
    /// when the sender omits it.
    /// </summary>
    [Serializable, ProtoContract(Name = @"S2CRooomPlayers")]
    public class S2CRooomPlayers : IExtensible
    {
        private PBRooom _room = null;

        private IExtension extensionObject;

        [ProtoMember(1, Name = @"players", DataFormat = DataFormat.Default)]
        public List<PBRooomPlayer> players { get { return _players; } }

        [ProtoMember(2, IsRequired = false, Name = @"room", DataFormat = DataFormat.Default), DefaultValue(null)]
        public PBRooom room
        {
            get { return _room; }
            set { _room = value; }
        }

        private readonly List<PBRooomPlayer> _players = new List<PBRooomPlayer>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }

    /// <summary>
    /// Carries two required longs, role_id at key 0x08 and master_id at key 0x10. Both are written
    /// even when they are 0.
    /// </summary>
    [Serializable, ProtoContract(Name = @"S2CRooomQuit")]
    public class S2CRooomQuit : IExtensible
    {
        private long _role_id;
        private long _master_id;

        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, Name = @"role_id", DataFormat = DataFormat.TwosComplement)]
        public long role_id
        {
            get { return _role_id; }
            set { _role_id = value; }
        }

        [ProtoMember(2, IsRequired = true, Name = @"master_id", DataFormat = DataFormat.TwosComplement)]
        public long master_id
        {
            get { return _master_id; }
            set { _master_id = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }

    /// <summary>
    /// Holds a repeated PBRooomAward list and an optional game_end int.
    /// </summary>
    [Serializable, ProtoContract(Name = @"S2CRooomSceneAward")]
    public class S2CRooomSceneAward : IExtensible
    {
        private int _game_end = default(int);

        private IExtension extensionObject;

        [ProtoMember(1, Name = @"room_award", DataFormat = DataFormat.Default)]
        public List<PBRooomAward> room_award { get { return _room_award; } }

        /// <summary>
        /// A game_end of 0 is not written, so a reader sees 0 both when the sender wrote 0 and when
        /// it sent nothing.
        /// </summary>
        [DefaultValue(default(int))]
        [ProtoMember(2, IsRequired = false, Name = @"game_end", DataFormat = DataFormat.TwosComplement)]
        public int game_end
        {
            get { return _game_end; }
            set { _game_end = value; }
        }

        private readonly List<PBRooomAward> _room_award = new List<PBRooomAward>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }

    /// <summary>
    /// Holds a repeated list of PBGang under tag 1.
    /// </summary>
    [Serializable, ProtoContract(Name = @"S2CGangList")]
    public class S2CGangList : IExtensible
    {
        private IExtension extensionObject;

        [ProtoMember(1, Name = @"gang", DataFormat = DataFormat.Default)]
        public List<PBGang> gang { get { return _gang; } }

        private readonly List<PBGang> _gang = new List<PBGang>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }


    /// <summary>
    /// Holds a repeated list of PBGangMember under tag 1.
    /// </summary>
    [Serializable, ProtoContract(Name = @"S2CGangMemberList")]
    public class S2CGangMemberList : IExtensible
    {
        private IExtension extensionObject;

        [ProtoMember(1, Name = @"member", DataFormat = DataFormat.Default)]
        public List<PBGangMember> member { get { return _member; } }

        private readonly List<PBGangMember> _member = new List<PBGangMember>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }

    /// <summary>
    /// Holds a repeated list of PBBalance under tag 1. The property and the message share the name
    /// balance.
    /// </summary>
    [Serializable, ProtoContract(Name = @"S2CBalance")]
    public class S2CBalance : IExtensible
    {
        private IExtension extensionObject;

        [ProtoMember(1, Name = @"balance", DataFormat = DataFormat.Default)]
        public List<PBBalance> balance { get { return _balance; } }

        private readonly List<PBBalance> _balance = new List<PBBalance>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }

    /// <summary>
    /// Carries a single required string field, pwd, at tag 1.
    /// </summary>
    [Serializable, ProtoContract(Name = @"S2CChgPwd")]
    public class S2CChgPwd : IExtensible
    {
        private string _pwd;

        private IExtension extensionObject;

        /// <summary>
        /// Being required, pwd is written as key 0x0A plus a length-prefixed UTF-8 string. An empty
        /// string still produces the two bytes 0A 00.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"pwd", DataFormat = DataFormat.Default)]
        public string pwd
        {
            get { return _pwd; }
            set { _pwd = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }


    }

}
