/*
 * Defines the wire message that carries one role's attribute snapshot as a protobuf-net contract.
 * Each private field backs a public property tagged with a unique field number from 1 to 51, and
 * the serializer matches data to members by those numbers, not by name. Numbers use plain varint
 * encoding, strings and nested messages are length-delimited, and a non-required member equal to
 * its declared default is left off the wire. Tags found while reading that match no member are
 * kept in an extension store, so a round trip does not drop them. The class only holds data: no
 * member checks or links another member's value.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
namespace net_protocol
{
	/// <summary>
	/// The contract Name and each member's Name are used for schema output and name-based tooling,
	/// but the binary stream carries only tag numbers. Renaming a property therefore leaves
	/// existing data readable, while changing or reusing a tag number breaks compatibility with
	/// everything already written.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RoleAttr")]
	public class RoleAttr : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Tag 1 with the varint wire type gives the key byte (1 &lt;&lt; 3) | 0 = 0x08.
		/// TwosComplement writes signed values without zigzag mapping, so small positives are short
		/// and negatives are long: 300 encodes as 0xAC 0x02, but any negative id costs ten bytes.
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
		/// Initialised to string.Empty to match its DefaultValue of "". An empty name is not
		/// written, and a reader that finds no tag 2 keeps this initialiser, so empty survives a
		/// round trip. The key is (2 &lt;&lt; 3) | 2 = 0x12, followed by a length and the UTF-8
		/// bytes.
		/// </summary>
		private string _name = string.Empty;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string name
		{
			get { return _name; }
			set { _name = value; }
		}
		/// <summary>
		/// IsRequired is false and the DefaultValue is 0, so a level of 0 is omitted entirely. The
		/// reader's field then stays at its zero initialiser, which means a missing tag and an
		/// explicit zero cannot be told apart. The same holds for every scalar member in this
		/// class.
		/// </summary>
		private int _level;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int level
		{
			get { return _level; }
			set { _level = value; }
		}
		/// <summary>
		/// Declared long while level is int, but both travel as varints with the same wire type.
		/// Widening an int tag to long later keeps old data readable, whereas a reader that decodes
		/// a long tag into a 32-bit field cuts off large values.
		/// </summary>
		private long _exp;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(long))]
		public long exp
		{
			get { return _exp; }
			set { _exp = value; }
		}
		private int _occupation;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"occupation", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int occupation
		{
			get { return _occupation; }
			set { _occupation = value; }
		}
		/// <summary>
		/// Setters throughout the class store the value with no range or sign check. A negative or
		/// oversized bag size is accepted here, so whoever assigns it must enforce the limits.
		/// </summary>
		private int _bank_bag_size;
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"bank_bag_size", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int bank_bag_size
		{
			get { return _bank_bag_size; }
			set { _bank_bag_size = value; }
		}
		private int _inventory_bag_size;
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"inventory_bag_size", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int inventory_bag_size
		{
			get { return _inventory_bag_size; }
			set { _inventory_bag_size = value; }
		}
		private long _money;
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(long))]
		public long money
		{
			get { return _money; }
			set { _money = value; }
		}
		private long _coin;
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"coin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(long))]
		public long coin
		{
			get { return _coin; }
			set { _coin = value; }
		}
		private int _prestige;
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"prestige", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int prestige
		{
			get { return _prestige; }
			set { _prestige = value; }
		}
		private int _honor;
		[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"honor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int honor
		{
			get { return _honor; }
			set { _honor = value; }
		}
		private int _story;
		[global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"story", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int story
		{
			get { return _story; }
			set { _story = value; }
		}
		/// <summary>
		/// loginTime, logoutTime, deleteTime and createTime are 32-bit ints, unlike the long id and
		/// currency members. Whatever unit callers store must stay within int range. Tag 13 still
		/// gets a one-byte key.
		/// </summary>
		private int _loginTime;
		[global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = @"loginTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int loginTime
		{
			get { return _loginTime; }
			set { _loginTime = value; }
		}
		private int _logoutTime;
		[global::ProtoBuf.ProtoMember(14, IsRequired = false, Name = @"logoutTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int logoutTime
		{
			get { return _logoutTime; }
			set { _logoutTime = value; }
		}
		private int _state;
		[global::ProtoBuf.ProtoMember(15, IsRequired = false, Name = @"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int state
		{
			get { return _state; }
			set { _state = value; }
		}
		/// <summary>
		/// From tag 16 on, keys need two bytes. Here (16 &lt;&lt; 3) | 0 = 128 is encoded as 0x80
		/// 0x01, so each later scalar costs one extra byte per value written.
		/// </summary>
		private int _deleteTime;
		[global::ProtoBuf.ProtoMember(16, IsRequired = false, Name = @"deleteTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int deleteTime
		{
			get { return _deleteTime; }
			set { _deleteTime = value; }
		}
		private int _createTime;
		[global::ProtoBuf.ProtoMember(17, IsRequired = false, Name = @"createTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int createTime
		{
			get { return _createTime; }
			set { _createTime = value; }
		}
		/// <summary>
		/// open_battles, unpass_battle, open_scenes, unpass_scene and battle_award each travel as
		/// one string rather than as a repeated field. This class does not parse them: the
		/// serializer treats each as opaque text, and any inner format is up to the code that fills
		/// and reads them.
		/// </summary>
		private string _open_battles = string.Empty;
		[global::ProtoBuf.ProtoMember(18, IsRequired = false, Name = @"open_battles", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string open_battles
		{
			get { return _open_battles; }
			set { _open_battles = value; }
		}
		private string _unpass_battle = string.Empty;
		[global::ProtoBuf.ProtoMember(19, IsRequired = false, Name = @"unpass_battle", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string unpass_battle
		{
			get { return _unpass_battle; }
			set { _unpass_battle = value; }
		}
		private string _open_scenes = string.Empty;
		[global::ProtoBuf.ProtoMember(20, IsRequired = false, Name = @"open_scenes", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string open_scenes
		{
			get { return _open_scenes; }
			set { _open_scenes = value; }
		}
		private string _unpass_scene = string.Empty;
		[global::ProtoBuf.ProtoMember(21, IsRequired = false, Name = @"unpass_scene", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string unpass_scene
		{
			get { return _unpass_scene; }
			set { _unpass_scene = value; }
		}
		private int _dragon_stone;
		[global::ProtoBuf.ProtoMember(22, IsRequired = false, Name = @"dragon_stone", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int dragon_stone
		{
			get { return _dragon_stone; }
			set { _dragon_stone = value; }
		}
		private int _stamina;
		[global::ProtoBuf.ProtoMember(23, IsRequired = false, Name = @"stamina", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int stamina
		{
			get { return _stamina; }
			set { _stamina = value; }
		}
		private int _godpower_bag_size;
		[global::ProtoBuf.ProtoMember(24, IsRequired = false, Name = @"godpower_bag_size", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int godpower_bag_size
		{
			get { return _godpower_bag_size; }
			set { _godpower_bag_size = value; }
		}
		private int _gem_bag_size;
		[global::ProtoBuf.ProtoMember(25, IsRequired = false, Name = @"gem_bag_size", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int gem_bag_size
		{
			get { return _gem_bag_size; }
			set { _gem_bag_size = value; }
		}
		private int _rune_bag_size;
		[global::ProtoBuf.ProtoMember(26, IsRequired = false, Name = @"rune_bag_size", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int rune_bag_size
		{
			get { return _rune_bag_size; }
			set { _rune_bag_size = value; }
		}
		private int _rune_stone;
		[global::ProtoBuf.ProtoMember(27, IsRequired = false, Name = @"rune_stone", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int rune_stone
		{
			get { return _rune_stone; }
			set { _rune_stone = value; }
		}
		/// <summary>
		/// Held independently of rune_bag_size. Nothing here keeps the open size at or below the
		/// bag size.
		/// </summary>
		private int _rune_open_size;
		[global::ProtoBuf.ProtoMember(28, IsRequired = false, Name = @"rune_open_size", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int rune_open_size
		{
			get { return _rune_open_size; }
			set { _rune_open_size = value; }
		}
		private string _battle_award = string.Empty;
		[global::ProtoBuf.ProtoMember(29, IsRequired = false, Name = @"battle_award", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string battle_award
		{
			get { return _battle_award; }
			set { _battle_award = value; }
		}
		private int _godpower_piece;
		[global::ProtoBuf.ProtoMember(30, IsRequired = false, Name = @"godpower_piece", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int godpower_piece
		{
			get { return _godpower_piece; }
			set { _godpower_piece = value; }
		}
		
		/// <summary>
		/// Tags continue without gaps up to 51. A new member must take an unused number, because an
		/// old stream holding that tag with a different wire type would be misread or rejected.
		/// </summary>
		private int _soul_bag_size;
		[global::ProtoBuf.ProtoMember(31, IsRequired = false, Name = @"soul_bag_size", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int soul_bag_size
		{
			get { return  _soul_bag_size;}
			set { _soul_bag_size = value;}
		}
		
		/// <summary>
		/// Stored beside occupation (tag 5) as a separate int. The class does not derive either
		/// value from the other.
		/// </summary>
		private int _upgradedOccupation;
		[global::ProtoBuf.ProtoMember(32, IsRequired = false, Name = @"upgradedOccupation", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int upgradedOccupation
		{
			get { return  _upgradedOccupation;}
			set { _upgradedOccupation = value;}
		}

        private int _medal;
        [global::ProtoBuf.ProtoMember(33, IsRequired = false, Name = @"medal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int medal
        {
            get {
                return _medal;
            }
            set { _medal = value; }
        }

        private int _stone_bag_size;
        [global::ProtoBuf.ProtoMember(34, IsRequired = false, Name = @"stone_bag_size", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int stone_bag_size
        {
            get {
                return _stone_bag_size;
            }
            set {
                _stone_bag_size = value;
            }
        }

        private int _potential_points;
        [global::ProtoBuf.ProtoMember(35, IsRequired = false, Name = @"potential_points", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int potential_points
        {
            get {
                return _potential_points;
            }
            set {
                _potential_points = value;
            }
        }

        /// <summary>
        /// DataFormat is written here without the global::ProtoBuf prefix and resolves through the
        /// using ProtoBuf directive at the top of the file. Removing that directive stops only this
        /// member from compiling. Listing both attributes in one bracket has the same effect as
        /// separate brackets.
        /// </summary>
        private long _gang_id;
        [global::ProtoBuf.ProtoMember(36, IsRequired = false, Name = @"gang_id", DataFormat = DataFormat.TwosComplement),
        global::System.ComponentModel.DefaultValue(default(long))]
        public long gang_id
        {
            get
            {
                return _gang_id;
            }
            set
            {
                _gang_id = value;
            }
        }

        private int _bind_name_flag;
        [global::ProtoBuf.ProtoMember(37, IsRequired = false, Name = @"bind_name_flag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int bind_name_flag
        {
            get { return _bind_name_flag; }
            set { _bind_name_flag = value; }
        }

        /// <summary>
        /// A repeated field without IsPacked, so each id is written as its own key plus varint. Tag
        /// 38 gives key 38 &lt;&lt; 3 = 304, encoded 0xB0 0x02, so the list [5, 7] costs 2+1+2+1 =
        /// 6 bytes, and an empty list writes nothing. The field is readonly with a getter only: the
        /// serializer adds decoded items to this same instance. Merging into an already filled
        /// object therefore appends to the existing ids rather than replacing them, and callers
        /// change contents through the returned reference.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _fashion_id_list = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(38, Name = @"fashion_id_list", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> fashion_id_list
        {
            get {
                return _fashion_id_list;
            }
        }

        /// <summary>
        /// A single id held apart from fashion_id_list. Nothing in this class checks that it
        /// appears in that list.
        /// </summary>
        private int _fashion_id;
        [global::ProtoBuf.ProtoMember(39, IsRequired = false, Name = @"fashion_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int fashion_id {
            get {
                return _fashion_id;
            }
            set {
                _fashion_id = value;
            }
        }

        private int _equipGroupId;
        [global::ProtoBuf.ProtoMember(40, IsRequired = false, Name = @"equipGroupId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int equipGroupId
        {
            get { return _equipGroupId; }
            set { _equipGroupId = value; }
        }
		

		private int _constellation_id;
		[global::ProtoBuf.ProtoMember(41, IsRequired=false, Name = @"constellation_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int constellation_id {
			get { return _constellation_id; }
			set { _constellation_id = value; }
		}
		
		/// <summary>
		/// Each PBFashionInfo element is written as its own length-delimited nested message under
		/// tag 42. As with fashion_id_list, there is no setter and deserialization adds into this
		/// existing list, so merged data accumulates.
		/// </summary>
		private readonly global::System.Collections.Generic.List<PBFashionInfo> _fashionInfo_list = new global::System.Collections.Generic.List<PBFashionInfo>();
		[global::ProtoBuf.ProtoMember(42, Name = @"fashionInfo_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<PBFashionInfo> fashionInfo_list
		{
			get { return _fashionInfo_list; }
		}

        /// <summary>
        /// soul_money is an int, while soul_fragment_money further down is a long. The two ranges
        /// differ, so sums that fit one may overflow the other.
        /// </summary>
        private int _soul_money;
        [global::ProtoBuf.ProtoMember(43, IsRequired = false, Name = @"soul_money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int soul_money
        {
            get { return _soul_money; }
            set
            {
                _soul_money = value;
            }
        }

        private int _fashion_battle_id;
        [global::ProtoBuf.ProtoMember(44, IsRequired = false, Name = @"fashion_battle_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int fashion_battle_id
        {
            get
            {
                return _fashion_battle_id;
            }
            set
            {
                _fashion_battle_id = value;
            }
        }

        private int _fairy_bag_size;
        [global::ProtoBuf.ProtoMember(45, IsRequired = false, Name = @"fairy_bag_size", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int fairy_bag_size
        {
            get { return _fairy_bag_size; }
            set { _fairy_bag_size = value; }
        }

        private int _fairy_display_id;
        [global::ProtoBuf.ProtoMember(46, IsRequired = false, Name = @"fairy_display_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int fairy_display_id
        {
            get { return _fairy_display_id; }
            set { _fairy_display_id = value; }
        }

        /// <summary>
        /// fairy_coin, mercenary_point, gvg_point, soul_fragment_money and hero_balance_score are
        /// long. They hold values past int.MaxValue (2147483647), which the int counters such as
        /// soul_money and stamina cannot.
        /// </summary>
        private long _fairy_coin;
        [global::ProtoBuf.ProtoMember(47, IsRequired = false, Name = @"fairy_coin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long fairy_coin
        {
            get { return _fairy_coin; }
            set { _fairy_coin = value; }
        }

        private long _mercenary_point;
        [global::ProtoBuf.ProtoMember(48, IsRequired = false, Name = @"mercenary_point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long mercenary_point
        {
            get { return _mercenary_point; }
            set { _mercenary_point = value; }
        }

        private long _gvg_point;
        [global::ProtoBuf.ProtoMember(49, IsRequired = false, Name = @"gvg_point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long gvg_point
        {
            get { return _gvg_point; }
            set { _gvg_point = value; }
        }

        private long _soul_fragment_money;
        [global::ProtoBuf.ProtoMember(50, IsRequired = false, Name = @"soul_fragment_money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long soul_fragment_money
        {
            get { return _soul_fragment_money; }
            set { _soul_fragment_money = value; }
        }

        /// <summary>
        /// Tag 51 is the highest number in use, so the next new member would normally take 52.
        /// </summary>
        private long _hero_balance_score;
        [global::ProtoBuf.ProtoMember(51, IsRequired = false, Name = @"hero_balance_score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long hero_balance_score
        {
            get { return _hero_balance_score; }
            set { _hero_balance_score = value; }
        }

        /// <summary>
        /// Holds fields the reader met whose tags match no member here, for example a tag 52 from a
        /// newer schema. It stays null until such data arrives and is written back out on
        /// serialization, so relaying an instance keeps those fields.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        
        /// <summary>
        /// Explicit interface implementation, reachable only through an IExtensible reference. The
        /// serializer passes createIfMissing as true when it must store unknown data and false when
        /// it only checks for existing data. Extensible.GetExtensionObject allocates into the ref
        /// field on first need, which is why the field is passed by reference rather than returned.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
