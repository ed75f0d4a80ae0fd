/*
 * Declares protobuf-net message contracts for network traffic. Each class maps its properties to
 * numbered protobuf fields, and the serializer reads and writes those fields by number, not by
 * property name. Larger messages nest smaller ones through read-only lists: PBRing holds
 * PBRingElem entries and WorldS2CChallenge holds PBChallengePlayer entries. Every class keeps a
 * private extension store, so fields with numbers the contract does not declare survive a
 * decode-then-encode round trip. The classes share no state and need no call order; callers fill
 * the properties and hand the object to the serializer.
 */
using ProtoBuf;
using System;
using System.ComponentModel;
using System.Collections.Generic;

namespace net_protocol
{
    /// <summary>
    /// The contract Name is the message name used for schema output, while the wire carries only
    /// field numbers. Renaming a property is therefore wire-compatible, but changing a ProtoMember
    /// number breaks peers that still use the old number.
    /// </summary>
    [Serializable, ProtoContract(Name = @"PBBufferItem")]
    public class PBBufferItem : IExtensible
    {
        private int _id;
        /// <summary>
        /// Field 1 with varint wire type gives tag byte (1&lt;&lt;3)|0 = 0x08. For example, id =
        /// 300 encodes as 08 AC 02. Because it is required, the field is written even when the
        /// value is 0. Under TwosComplement a negative int is sign-extended to 64 bits and takes
        /// ten varint bytes.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement )]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        private int _num;
        /// <summary>
        /// Field 2 has tag byte (2&lt;&lt;3)|0 = 0x10. It is required, so num is written even when
        /// it is zero.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"num", DataFormat = DataFormat.TwosComplement )]
        public int num
        {
            get { return _num; }
            set { _num = value; }
        }

        private int _count;
        /// <summary>
        /// This field is optional with a default of 0. The serializer omits count when it equals 0,
        /// and a message without field 3 leaves _count at 0, so a receiver cannot tell an explicit
        /// zero from an absent field.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = @"count", DataFormat = DataFormat.TwosComplement ), DefaultValue(default(int))]
        public int count
        {
            get { return _count; }
            set { _count = value; }
        }
        /// <summary>
        /// Starts null. It collects fields whose numbers this contract does not declare during
        /// deserialization and writes them back on serialization.
        /// </summary>
        private IExtension extensionObject;

        /// <summary>
        /// Explicit interface implementation used by the serializer. Extensible.GetExtensionObject
        /// creates the store on demand when createIfMissing is true and otherwise may return the
        /// current null. The ref parameter lets the helper assign the new object into this
        /// instance's field.
        /// </summary>
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Two required ints, so both appear on the wire even when they are 0.
    /// </summary>
    [Serializable, ProtoContract(Name = @"PBEquipView")]
    public class PBEquipView : IExtensible
    {
        private int _weapon_item_id;
        [ProtoMember(1, IsRequired = true, Name = @"weapon_item_id", DataFormat = DataFormat.TwosComplement )]
        public int weapon_item_id
        {
            get { return _weapon_item_id; }
            set { _weapon_item_id = value; }
        }

        private int _body_item_id;
        [ProtoMember(2, IsRequired = true, Name = @"body_item_id", DataFormat = DataFormat.TwosComplement )]
        public int body_item_id
        {
            get { return _body_item_id; }
            set { _body_item_id = value; }
        }
        private IExtension extensionObject;

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Fields 1–3 are required and always written. Fields 4–8 are optional, and their declared
    /// defaults match their field initializers, so a value equal to its default is neither written
    /// nor distinguishable from absence.
    /// </summary>
    [Serializable, ProtoContract(Name = @"PBGvGAward")]
    public class PBGvGAward : IExtensible
    {
        private long _gang_id;
        /// <summary>
        /// A long under TwosComplement is a plain varint. An id near long.MaxValue needs 63 bits,
        /// which is ceil(63/7) = 9 bytes.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"gang_id", DataFormat = DataFormat.TwosComplement )]
        public long gang_id
        {
            get { return _gang_id; }
            set { _gang_id = value; }
        }

        /// <summary>
        /// This field has no initializer, so it stays null until it is assigned or deserialized.
        /// That differs from _other_gang_name, which starts empty.
        /// </summary>
        private string _gang_name;
        /// <summary>
        /// A string with DataFormat.Default is length-delimited UTF-8. Field 2 with wire type 2
        /// gives tag (2&lt;&lt;3)|2 = 0x12.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"gang_name", DataFormat = DataFormat.Default )]
        public string gang_name
        {
            get { return _gang_name; }
            set { _gang_name = value; }
        }

        private bool _win;
        /// <summary>
        /// A bool is a varint of 0 or 1. Because the field is required, false is still sent as 18
        /// 00, since the tag is (3&lt;&lt;3)|0 = 0x18.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"win", DataFormat = DataFormat.Default )]
        public bool win
        {
            get { return _win; }
            set { _win = value; }
        }

        private int _gang_kill_count;
        [ProtoMember(4, IsRequired = false, Name = @"gang_kill_count", DataFormat = DataFormat.TwosComplement ), DefaultValue(default(int))]
        public int gang_kill_count
        {
            get { return _gang_kill_count; }
            set { _gang_kill_count = value; }
        }

        /// <summary>
        /// new long() is 0, the same as default(long), so the initializer agrees with DefaultValue.
        /// An other_gang_id of 0 is never written.
        /// </summary>
        private long _other_gang_id = new long();
        [DefaultValue(default(long)), ProtoMember(5, IsRequired = false, Name = @"other_gang_id", DataFormat = DataFormat.TwosComplement )]
        public long other_gang_id
        {
            get { return _other_gang_id; }
            set { _other_gang_id = value; }
        }

        /// <summary>
        /// Starting at string.Empty matches DefaultValue(""). An empty name is left off the wire,
        /// and a message lacking field 6 reads back as "" rather than null.
        /// </summary>
        private string _other_gang_name = string.Empty;
        [DefaultValue(""), ProtoMember(6, IsRequired = false, Name = @"other_gang_name", DataFormat = DataFormat.Default )]
        public string other_gang_name
        {
            get { return _other_gang_name; }
            set { _other_gang_name = value; }
        }

        private int _other_gang_kill_count;
        [DefaultValue(default(int)), ProtoMember(7, IsRequired = false, Name = @"other_gang_kill_count", DataFormat = DataFormat.TwosComplement )]
        public int other_gang_kill_count
        {
            get { return _other_gang_kill_count; }
            set { _other_gang_kill_count = value; }
        }

        /// <summary>
        /// This value is carried as text, not as a number. Field 8 with wire type 2 gives tag
        /// (8&lt;&lt;3)|2 = 0x42. The same empty-string/default pairing as field 6 applies.
        /// </summary>
        private string _time = string.Empty;
        [DefaultValue("")]
        [ProtoMember(8, IsRequired = false, Name= @"time", DataFormat = DataFormat.Default)]
        public string time
        {
            get { return _time; }
            set { _time = value; }
        }

        private IExtension extensionObject;

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Both members are required, so a level of 0 is still transmitted.
    /// </summary>
    [Serializable, ProtoContract(Name = @"PBEquipGem")]
    public class PBEquipGem : IExtensible
    {
        private int _gem_id;
        [ProtoMember(1, IsRequired = true, Name = @"gem_id", DataFormat = DataFormat.TwosComplement )]
        public int gem_id
        {
            get { return _gem_id; }
            set { _gem_id = value; }
        }

        private int _level;
        [ProtoMember(2, IsRequired = true, Name = @"level", DataFormat = DataFormat.TwosComplement )]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }
        private IExtension extensionObject;

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Both members are required, so an item_count of 0 is still written rather than omitted.
    /// </summary>
    [Serializable, ProtoContract(Name = @"PBSoulFagment")]
    public class PBSoulFagment : IExtensible
    {
        private int _item_id;
        [ProtoMember(1, IsRequired = true, Name = @"item_id", DataFormat = DataFormat.TwosComplement )]
        public int item_id
        {
            get { return _item_id; }
            set { _item_id = value; }
        }

        private int _item_count;
        [ProtoMember(2, IsRequired = true, Name = @"item_count", DataFormat = DataFormat.TwosComplement )]
        public int item_count
        {
            get { return _item_count; }
            set { _item_count = value; }
        }
        private IExtension extensionObject;

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Pairs a day number with a repeated list of PBAward entries and a required flag.
    /// </summary>
    [Serializable, ProtoContract(Name = @"PBLoginDaysXml")]
    public class PBLoginDaysXml : IExtensible
    {
        private int _day;
        [ProtoMember(1, IsRequired = true, Name = @"day", DataFormat = DataFormat.TwosComplement )]
        public int day
        {
            get { return _day; }
            set { _day = value; }
        }

        /// <summary>
        /// This read-only list has a getter only. protobuf-net adds decoded elements into this
        /// existing list, so merging into a reused instance appends to entries already present
        /// rather than replacing them.
        /// </summary>
        private readonly List<PBAward> _item = new List<PBAward>();
        /// <summary>
        /// Repeated field with no IsRequired. Each element goes out as its own field-2 entry in
        /// list order, and an empty list contributes no bytes at all.
        /// </summary>
        [ProtoMember(2, Name = @"item", DataFormat = DataFormat.Default )]
        public List<PBAward> item
        {
            get { return _item; }
        }

        private bool _is_gained;
        /// <summary>
        /// Required bool, so false is sent explicitly as two bytes: tag 0x18, then 00.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"is_gained", DataFormat = DataFormat.Default )]
        public bool is_gained
        {
            get { return _is_gained; }
            set { _is_gained = value; }
        }
        private IExtension extensionObject;

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// All seven fields are required, so a receiver gets every value even when it is zero or false.
    /// </summary>
    [Serializable, ProtoContract(Name = @"PBConvoyPlayerAttr")]
    public class PBConvoyPlayerAttr : IExtensible
    {
        private long _role_id;
        [ProtoMember(1, IsRequired = true, Name = @"role_id", DataFormat = DataFormat.TwosComplement )]
        public long role_id
        {
            get { return _role_id; }
            set { _role_id = value; }
        }

        private string _role_name;
        /// <summary>
        /// Starts null. Callers should assign role_name before serializing, because the field is
        /// marked required.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"role_name", DataFormat = DataFormat.Default )]
        public string role_name
        {
            get { return _role_name; }
            set { _role_name = value; }
        }

        private int _star;
        [ProtoMember(3, IsRequired = true, Name = @"star", DataFormat = DataFormat.TwosComplement )]
        public int star
        {
            get { return _star; }
            set { _star = value; }
        }

        private int _time_up;
        /// <summary>
        /// Plain int varint. Like the other required members, time_up is written even when it is 0.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"time_up", DataFormat = DataFormat.TwosComplement )]
        public int time_up
        {
            get { return _time_up; }
            set { _time_up = value; }
        }

        private int _combat_power;
        [ProtoMember(5, IsRequired = true, Name = @"combat_power", DataFormat = DataFormat.TwosComplement )]
        public int combat_power
        {
            get { return _combat_power; }
            set { _combat_power = value; }
        }

        private int _occupation;
        [ProtoMember(6, IsRequired = true, Name = @"occupation", DataFormat = DataFormat.TwosComplement )]
        public int occupation
        {
            get { return _occupation; }
            set { _occupation = value; }
        }

        private int _level;
        [ProtoMember(7, IsRequired = true, Name = @"level", DataFormat = DataFormat.TwosComplement )]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }
        private IExtension extensionObject;

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Identifies attacker and defender each by a long id and a string name. Star and level exist
    /// only for the defender side, and all eight fields are required.
    /// </summary>
    [Serializable, ProtoContract(Name = @"PBBattleResult")]
    public class PBBattleResult : IExtensible
    {
        private long _result_id;
        [ProtoMember(1, IsRequired = true, Name = @"result_id", DataFormat = DataFormat.TwosComplement )]
        public long result_id
        {
            get { return _result_id; }
            set { _result_id = value; }
        }

        private long _attack_id;
        [ProtoMember(2, IsRequired = true, Name = @"attack_id", DataFormat = DataFormat.TwosComplement )]
        public long attack_id
        {
            get { return _attack_id; }
            set { _attack_id = value; }
        }

        private string _attack_name;
        [ProtoMember(3, IsRequired = true, Name = @"attack_name", DataFormat = DataFormat.Default )]
        public string attack_name
        {
            get { return _attack_name; }
            set { _attack_name = value; }
        }

        private long _defend_id;
        [ProtoMember(4, IsRequired = true, Name = @"defend_id", DataFormat = DataFormat.TwosComplement )]
        public long defend_id
        {
            get { return _defend_id; }
            set { _defend_id = value; }
        }

        private string _defend_name;
        [ProtoMember(5, IsRequired = true, Name = @"defend_name", DataFormat = DataFormat.Default )]
        public string defend_name
        {
            get { return _defend_name; }
            set { _defend_name = value; }
        }

        private int _defend_star;
        [ProtoMember(6, IsRequired = true, Name = @"defend_star", DataFormat = DataFormat.TwosComplement )]
        public int defend_star
        {
            get { return _defend_star; }
            set { _defend_star = value; }
        }

        private int _defend_level;
        [ProtoMember(7, IsRequired = true, Name = @"defend_level", DataFormat = DataFormat.TwosComplement )]
        public int defend_level
        {
            get { return _defend_level; }
            set { _defend_level = value; }
        }

        private bool _revenge;
        /// <summary>
        /// Required bool, written even when it is false, using tag (8&lt;&lt;3)|0 = 0x40.
        /// </summary>
        [ProtoMember(8, IsRequired = true, Name = @"revenge", DataFormat = DataFormat.Default )]
        public bool revenge
        {
            get { return _revenge; }
            set { _revenge = value; }
        }
        private IExtension extensionObject;

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Nests a repeated list of PBRingElem entries under field 3 beside its scalar fields.
    /// </summary>
    [Serializable, ProtoContract(Name = @"PBRing")]
    public class PBRing : IExtensible
    {
        private int _id;
        [ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement )]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        private int _level;
        [ProtoMember(2, IsRequired = true, Name = @"level", DataFormat = DataFormat.TwosComplement )]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }

        /// <summary>
        /// Getter-only list. Deserialization appends PBRingElem entries to this instance, and
        /// callers add to it rather than assigning a new list.
        /// </summary>
        private readonly List<PBRingElem> _elem_list = new List<PBRingElem>();
        [ProtoMember(3, Name = @"elem_list", DataFormat = DataFormat.Default )]
        public List<PBRingElem> elem_list
        {
            get { return _elem_list; }
        }

        private bool _open;
        [DefaultValue(default(bool))]
        [ProtoMember(4, IsRequired = false, Name = @"open", DataFormat = DataFormat.Default )]
        public bool open
        {
            get { return _open; }
            set { _open = value; }
        }

        private int _slot;
        /// <summary>
        /// slot is required even though it is declared after optional field 4. Field identity comes
        /// from the number 5, not from declaration order.
        /// </summary>
        [ProtoMember(5, IsRequired = true, Name = @"slot", DataFormat = DataFormat.TwosComplement )]
        public int slot
        {
            get { return _slot; }
            set { _slot = value; }
        }
        private IExtension extensionObject;

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Four required ints, each written even when it is zero. pos is its own field and does not
    /// depend on where the element sits in PBRing.elem_list.
    /// </summary>
    [Serializable, ProtoContract(Name = @"PBRingElem")]
    public class PBRingElem : IExtensible
    {
        private int _id;
        [ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement )]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        private int _level;
        [ProtoMember(2, IsRequired = true, Name = @"level", DataFormat = DataFormat.TwosComplement )]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }

        private int _cur_exp;
        [ProtoMember(3, IsRequired = true, Name = @"cur_exp", DataFormat = DataFormat.TwosComplement )]
        public int cur_exp
        {
            get { return _cur_exp; }
            set { _cur_exp = value; }
        }

        private int _pos;
        [ProtoMember(4, IsRequired = true, Name = @"pos", DataFormat = DataFormat.TwosComplement )]
        public int pos
        {
            get { return _pos; }
            set { _pos = value; }
        }
        private IExtension extensionObject;

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Fields 1–4 are required. Fields 5–8 are optional with default 0, so a player with zero
    /// score, rank or use_time sends none of those fields.
    /// </summary>
    [Serializable, ProtoContract(Name = @"PBChallengePlayer")]
    public class PBChallengePlayer : IExtensible
    {
        private long _role_id;
        [ProtoMember(1, IsRequired = true, Name = @"role_id", DataFormat = DataFormat.TwosComplement )]
        public long role_id
        {
            get { return _role_id; }
            set { _role_id = value; }
        }

        private string _role_name;
        [ProtoMember(2, IsRequired = true, Name = @"role_name", DataFormat = DataFormat.Default )]
        public string role_name
        {
            get { return _role_name; }
            set { _role_name = value; }
        }

        private int _occupation;
        [ProtoMember(3, IsRequired = true, Name = @"occupation", DataFormat = DataFormat.TwosComplement )]
        public int occupation
        {
            get { return _occupation; }
            set { _occupation = value; }
        }

        private int _level;
        [ProtoMember(4, IsRequired = true, Name = @"level", DataFormat = DataFormat.TwosComplement )]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }

        private int _combat_power;
        /// <summary>
        /// Optional with default 0. A combat_power of 0 is omitted, and an absent field leaves
        /// _combat_power at 0.
        /// </summary>
        [DefaultValue(default(int)), ProtoMember(5, IsRequired = false, Name = @"combat_power", DataFormat = DataFormat.TwosComplement )]
        public int combat_power
        {
            get { return _combat_power; }
            set { _combat_power = value; }
        }

        private int _score;
        [DefaultValue(default(int)), ProtoMember(6, IsRequired = false, Name = @"score", DataFormat = DataFormat.TwosComplement )]
        public int score
        {
            get { return _score; }
            set { _score = value; }
        }

        private int _rank;
        [DefaultValue(default(int)), ProtoMember(7, IsRequired = false, Name = @"rank", DataFormat = DataFormat.TwosComplement )]
        public int rank
        {
            get { return _rank; }
            set { _rank = value; }
        }

        private int _use_time;
        [DefaultValue(default(int)), ProtoMember(8, IsRequired = false, Name = @"use_time", DataFormat = DataFormat.TwosComplement )]
        public int use_time
        {
            get { return _use_time; }
            set { _use_time = value; }
        }
        private IExtension extensionObject;

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Seven required ints, followed by a repeated players list and one optional int. A message
    /// with no players still carries all seven required values.
    /// </summary>
    [Serializable, ProtoContract(Name = @"WorldS2CChallenge")]
    public class WorldS2CChallenge : IExtensible
    {
        private int _history_score;
        [ProtoMember(1, IsRequired = true, Name = @"history_score", DataFormat = DataFormat.TwosComplement )]
        public int history_score
        {
            get { return _history_score; }
            set { _history_score = value; }
        }

        private int _history_score_time;
        [ProtoMember(2, IsRequired = true, Name = @"history_score_time", DataFormat = DataFormat.TwosComplement )]
        public int history_score_time
        {
            get { return _history_score_time; }
            set { _history_score_time = value; }
        }

        private int _rank;
        [ProtoMember(3, IsRequired = true, Name = @"rank", DataFormat = DataFormat.TwosComplement )]
        public int rank
        {
            get { return _rank; }
            set { _rank = value; }
        }

        private int _rank_award_time;
        [ProtoMember(4, IsRequired = true, Name = @"rank_award_time", DataFormat = DataFormat.TwosComplement )]
        public int rank_award_time
        {
            get { return _rank_award_time; }
            set { _rank_award_time = value; }
        }

        private int _rank_award_time_gained;
        [ProtoMember(5, IsRequired = true, Name = @"rank_award_time_gained", DataFormat = DataFormat.TwosComplement )]
        public int rank_award_time_gained
        {
            get { return _rank_award_time_gained; }
            set { _rank_award_time_gained = value; }
        }

        private int _clearance_award_time;
        [ProtoMember(6, IsRequired = true, Name = @"clearance_award_time", DataFormat = DataFormat.TwosComplement )]
        public int clearance_award_time
        {
            get { return _clearance_award_time; }
            set { _clearance_award_time = value; }
        }

        private int _clearance_award_time_gained;
        [ProtoMember(7, IsRequired = true, Name = @"clearance_award_time_gained", DataFormat = DataFormat.TwosComplement )]
        public int clearance_award_time_gained
        {
            get { return _clearance_award_time_gained; }
            set { _clearance_award_time_gained = value; }
        }

        /// <summary>
        /// Getter-only list of PBChallengePlayer. Each entry is encoded as a nested
        /// length-delimited message under field 8, tag 0x42.
        /// </summary>
        private readonly List<PBChallengePlayer> _players = new List<PBChallengePlayer>();
        [ProtoMember(8, Name = @"players", DataFormat = DataFormat.Default )]
        public List<PBChallengePlayer> players
        {
            get { return _players; }
        }

        private int _avg_combat_power;
        /// <summary>
        /// Optional with default 0, so a value of 0 is omitted. This member is a separate wire
        /// value and is not derived here from the players list.
        /// </summary>
        [DefaultValue(default(int)), ProtoMember(9, IsRequired = false, Name = @"avg_combat_power", DataFormat = DataFormat.TwosComplement )]
        public int avg_combat_power
        {
            get { return _avg_combat_power; }
            set { _avg_combat_power = value; }
        }
        private IExtension extensionObject;

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Wraps a single repeated field in a message of its own. With an empty list the whole message
    /// encodes to zero bytes.
    /// </summary>
    [Serializable, ProtoContract(Name = @"PBMercenaryAttrList")]
    public class PBMercenaryAttrList : IExtensible
    {
        private readonly List<PBMercenaryAttr> _items = new List<PBMercenaryAttr>();
        [ProtoMember(1, Name = @"items", DataFormat = DataFormat.Default )]
        public List<PBMercenaryAttr> items
        {
            get { return _items; }
        }
        private IExtension extensionObject;

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Same shape as PBMercenaryAttrList but holding PBEffect items. An empty list again encodes to
    /// nothing.
    /// </summary>
    [Serializable, ProtoContract(Name = @"PBEffectList")]
    public class PBEffectList : IExtensible
    {
        private readonly List<PBEffect> _items = new List<PBEffect>();
        [ProtoMember(1, Name = @"items", DataFormat = DataFormat.Default )]
        public List<PBEffect> items
        {
            get { return _items; }
        }
        private IExtension extensionObject;

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Carries two long role ids and an int index, all required, so the message is always at least
    /// three tagged fields long.
    /// </summary>
    [Serializable, ProtoContract(Name = @"PBHeroBalanceMsg")]
    public class PBHeroBalanceMsg : IExtensible
    {
        private long _role_id_from;
        [ProtoMember(1, IsRequired = true, Name = @"role_id_from", DataFormat = DataFormat.TwosComplement )]
        public long role_id_from
        {
            get { return _role_id_from; }
            set { _role_id_from = value; }
        }

        private long _role_id_to;
        [ProtoMember(2, IsRequired = true, Name = @"role_id_to", DataFormat = DataFormat.TwosComplement )]
        public long role_id_to
        {
            get { return _role_id_to; }
            set { _role_id_to = value; }
        }

        private int _index;
        [ProtoMember(3, IsRequired = true, Name = @"index", DataFormat = DataFormat.TwosComplement )]
        public int index
        {
            get { return _index; }
            set { _index = value; }
        }
        private IExtension extensionObject;

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
