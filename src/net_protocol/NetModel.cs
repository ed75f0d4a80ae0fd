/*
 * Defines protobuf-net message contracts for gang, room, battle, ranking, donation and item data
 * sent over the network; each class is a plain property bag with no logic of its own. The
 * serializer reads and writes each member by the number in its ProtoMember attribute, so those
 * tags, not property names or declaration order, are the wire format both sides must share.
 * Required members are written on every serialize, while an optional scalar equal to its
 * DefaultValue is left off the wire and comes back from its field initializer on read. Some
 * messages nest others, as PBGangBattleParticipant holds a PBGang and a list of
 * PBGangBattlePlayer, and each class keeps an extension object so that fields with tags it does
 * not declare are kept for re-serialization rather than dropped.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;
using Sys = System;
namespace net_protocol{
	/// <summary>
	/// Gang summary message with sixteen tagged members; only gang_id is required, so a minimal
	/// encoding carries just tag 1.
	/// </summary>
	[System.Serializable, ProtoContract(Name=@"PBGang")]
	public class PBGang : IExtensible
	{
		/// <summary>
		/// The public parameterless constructor lets the serializer create an empty instance before
		/// filling members during deserialization.
		/// </summary>
		public PBGang() {}
		
		/// <summary>
		/// Required, so it is written even when 0: an id of 0 still encodes as key byte 8, which is
		/// (1&lt;&lt;3)|0 for a varint field, followed by a 0 byte.
		/// </summary>
		private long _gang_id;
		[ProtoMember(1, IsRequired = true, Name=@"gang_id", DataFormat = DataFormat.TwosComplement)]
		public long gang_id
		{
			get { return _gang_id; }
			set { _gang_id = value; }
		}
		/// <summary>
		/// Starts as empty rather than null, so a decoded message without tag 2 returns an empty
		/// string, and the matching DefaultValue keeps an empty name off the wire. Strings use wire
		/// type 2, so the key for tag 2 is (2&lt;&lt;3)|2 = 18, followed by the UTF-8 byte length
		/// and the bytes.
		/// </summary>
		private string _gang_name = string.Empty;
		[ProtoMember(2, IsRequired = false, Name=@"gang_name", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string gang_name
		{
			get { return _gang_name; }
			set { _gang_name = value; }
		}
		/// <summary>
		/// TwosComplement writes the value as a plain varint: small positive numbers are short (300
		/// takes two bytes), but any negative long takes ten bytes because its sign bits fill all
		/// 64 bits.
		/// </summary>
		private long _leader_id = default(long);
		[ProtoMember(3, IsRequired = false, Name=@"leader_id", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long leader_id
		{
			get { return _leader_id; }
			set { _leader_id = value; }
		}
		private string _leader_name = string.Empty;
		[ProtoMember(4, IsRequired = false, Name=@"leader_name", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string leader_name
		{
			get { return _leader_name; }
			set { _leader_name = value; }
		}
		/// <summary>
		/// Optional with default 0, so a gang with no experience sends nothing for tag 5 and the
		/// reader keeps 0 from this initializer.
		/// </summary>
		private int _gang_exp = default(int);
		[ProtoMember(5, IsRequired = false, Name=@"gang_exp", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int gang_exp
		{
			get { return _gang_exp; }
			set { _gang_exp = value; }
		}
		private int _gang_level = default(int);
		[ProtoMember(6, IsRequired = false, Name=@"gang_level", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int gang_level
		{
			get { return _gang_level; }
			set { _gang_level = value; }
		}
		/// <summary>
		/// Carried as a 32-bit int, not a long like gang_id, so any value written here must fit in
		/// the int range.
		/// </summary>
		private int _add_time = default(int);
		[ProtoMember(7, IsRequired = false, Name=@"add_time", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int add_time
		{
			get { return _add_time; }
			set { _add_time = value; }
		}
		private int _member_num = default(int);
		[ProtoMember(8, IsRequired = false, Name=@"member_num", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int member_num
		{
			get { return _member_num; }
			set { _member_num = value; }
		}
		private int _member_total = default(int);
		[ProtoMember(9, IsRequired = false, Name=@"member_total", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int member_total
		{
			get { return _member_total; }
			set { _member_total = value; }
		}
		private string _intro = string.Empty;
		[ProtoMember(10, IsRequired = false, Name=@"intro", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string intro
		{
			get { return _intro; }
			set { _intro = value; }
		}
		private int _territory_id = default(int);
		[ProtoMember(11, IsRequired = false, Name=@"territory_id", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int territory_id
		{
			get { return _territory_id; }
			set { _territory_id = value; }
		}
		private string _territory_name = string.Empty;
		[ProtoMember(12, IsRequired = false, Name=@"territory_name", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string territory_name
		{
			get { return _territory_name; }
			set { _territory_name = value; }
		}
		/// <summary>
		/// A long, while the member-level combat_power in PBGangMember and min_combat_power below
		/// are ints.
		/// </summary>
		private long _gang_combat_power = default(long);
		[ProtoMember(13, IsRequired = false, Name=@"gang_combat_power", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long gang_combat_power
		{
			get { return _gang_combat_power; }
			set { _gang_combat_power = value; }
		}
		private int _min_level = default(int);
		[ProtoMember(14, IsRequired = false, Name=@"min_level", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int min_level
		{
			get { return _min_level; }
			set { _min_level = value; }
		}
		private int _min_combat_power = default(int);
		[ProtoMember(15, IsRequired = false, Name=@"min_combat_power", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int min_combat_power
		{
			get { return _min_combat_power; }
			set { _min_combat_power = value; }
		}
		/// <summary>
		/// Tag 16 is the first key in this message that needs two varint bytes: (16&lt;&lt;3)|0 =
		/// 128 exceeds the one-byte limit of 127, so it encodes as 0x80 0x01. A false value equals
		/// the default and is not written.
		/// </summary>
		private bool _auto_approve = default(bool);
		[ProtoMember(16, IsRequired = false, Name=@"auto_approve", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(default(bool))]
		public bool auto_approve
		{
			get { return _auto_approve; }
			set { _auto_approve = value; }
		}
		/// <summary>
		/// Lazily created store for fields whose tags this class does not declare, letting the
		/// serializer keep unknown data and write it back out.
		/// </summary>
		private IExtension extensionObject;
		/// <summary>
		/// Explicit interface implementation, so it is reached only through IExtensible;
		/// Extensible.GetExtensionObject creates the store only when createIfMissing is true and
		/// otherwise may return null.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
			
	/// <summary>
	/// Member record tied to a gang by gang_id; gang_id and gang_position are required and the rest
	/// are optional.
	/// </summary>
	[System.Serializable, ProtoContract(Name=@"PBGangMember")]
	public class PBGangMember : IExtensible
	{
		public PBGangMember() {}
		
		private long _gang_id;
		[ProtoMember(1, IsRequired = true, Name=@"gang_id", DataFormat = DataFormat.TwosComplement)]
		public long gang_id
		{
			get { return _gang_id; }
			set { _gang_id = value; }
		}
		/// <summary>
		/// Although it has a default initializer, IsRequired makes the serializer write position 0
		/// instead of omitting it as it does for the optional ints below.
		/// </summary>
		private int _gang_position = default(int);
		[ProtoMember(2, IsRequired = true, Name=@"gang_position", DataFormat = DataFormat.TwosComplement)]
		public int gang_position
		{
			get { return _gang_position; }
			set { _gang_position = value; }
		}
		private int _gang_contribution = default(int);
		[ProtoMember(3, IsRequired = false, Name=@"gang_contribution", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int gang_contribution
		{
			get { return _gang_contribution; }
			set { _gang_contribution = value; }
		}
		private int _gang_contribution_aggregate = default(int);
		[ProtoMember(4, IsRequired = false, Name=@"gang_contribution_aggregate", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int gang_contribution_aggregate
		{
			get { return _gang_contribution_aggregate; }
			set { _gang_contribution_aggregate = value; }
		}
		/// <summary>
		/// Optional long, so 0 is omitted; a reader cannot tell an unset id from an explicit 0.
		/// </summary>
		private long _member_role_id = default(long);
		[ProtoMember(5, IsRequired = false, Name=@"member_role_id", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long member_role_id
		{
			get { return _member_role_id; }
			set { _member_role_id = value; }
		}
		private string _member_role_name = string.Empty;
		[ProtoMember(6, IsRequired = false, Name=@"member_role_name", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string member_role_name
		{
			get { return _member_role_name; }
			set { _member_role_name = value; }
		}
		private int _member_level = default(int);
		[ProtoMember(7, IsRequired = false, Name=@"member_level", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int member_level
		{
			get { return _member_level; }
			set { _member_level = value; }
		}
		private int _member_last_login_time = default(int);
		[ProtoMember(8, IsRequired = false, Name=@"member_last_login_time", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int member_last_login_time
		{
			get { return _member_last_login_time; }
			set { _member_last_login_time = value; }
		}
		private int _member_last_logout_time = default(int);
		[ProtoMember(9, IsRequired = false, Name=@"member_last_logout_time", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int member_last_logout_time
		{
			get { return _member_last_logout_time; }
			set { _member_last_logout_time = value; }
		}
		/// <summary>
		/// Sent as an int varint rather than a bool, so values other than 0 and 1 survive the round
		/// trip unchanged.
		/// </summary>
		private int _online = default(int);
		[ProtoMember(10, IsRequired = false, Name=@"online", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int online
		{
			get { return _online; }
			set { _online = value; }
		}
		private int _combat_power = default(int);
		[ProtoMember(11, IsRequired = false, Name=@"combat_power", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int combat_power
		{
			get { return _combat_power; }
			set { _combat_power = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
			
	/// <summary>
	/// Shop entry in which four of the five members are required: every encoded item carries
	/// shop_pos, category_code, amount and chargeTime even at 0, and only item_id is dropped when
	/// 0.
	/// </summary>
	[System.Serializable, ProtoContract(Name=@"PBGangShopItem")]
	public class PBGangShopItem : IExtensible
	{
		public PBGangShopItem() {}
		
		/// <summary>
		/// No initializer, so it holds 0 until set; being required, that 0 is still written.
		/// </summary>
		private int _shop_pos;
		[ProtoMember(1, IsRequired = true, Name=@"shop_pos", DataFormat = DataFormat.TwosComplement)]
		public int shop_pos
		{
			get { return _shop_pos; }
			set { _shop_pos = value; }
		}
		private int _category_code;
		[ProtoMember(2, IsRequired = true, Name=@"category_code", DataFormat = DataFormat.TwosComplement)]
		public int category_code
		{
			get { return _category_code; }
			set { _category_code = value; }
		}
		private int _item_id = default(int);
		[ProtoMember(3, IsRequired = false, Name=@"item_id", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int item_id
		{
			get { return _item_id; }
			set { _item_id = value; }
		}
		private int _amount;
		[ProtoMember(4, IsRequired = true, Name=@"amount", DataFormat = DataFormat.TwosComplement)]
		public int amount
		{
			get { return _amount; }
			set { _amount = value; }
		}
		private int _chargeTime;
		[ProtoMember(5, IsRequired = true, Name=@"chargeTime", DataFormat = DataFormat.TwosComplement)]
		public int chargeTime
		{
			get { return _chargeTime; }
			set { _chargeTime = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
			
	/// <summary>
	/// Small notification message; type and role_id are always written, while gang_name is omitted
	/// when empty.
	/// </summary>
	[System.Serializable, ProtoContract(Name=@"PBFriendBroadcast")]
	public class PBFriendBroadcast : IExtensible
	{
		public PBFriendBroadcast() {}
		
		private int _type;
		[ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		private long _role_id;
		[ProtoMember(2, IsRequired = true, Name=@"role_id", DataFormat = DataFormat.TwosComplement)]
		public long role_id
		{
			get { return _role_id; }
			set { _role_id = value; }
		}
		private string _gang_name = string.Empty;
		[ProtoMember(3, IsRequired = false, Name=@"gang_name", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string gang_name
		{
			get { return _gang_name; }
			set { _gang_name = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
			
	/// <summary>
	/// Room description message; only id is required, and seat_state is a repeated field declared
	/// ahead of tag 8.
	/// </summary>
	[System.Serializable, ProtoContract(Name=@"PBRooom")]
	public class PBRooom : IExtensible
	{
		public PBRooom() {}
		
		private int _id;
		[ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public int id
		{
			get { return _id; }
			set { _id = value; }
		}
		private string _name = string.Empty;
		[ProtoMember(2, IsRequired = false, Name=@"name", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string name
		{
			get { return _name; }
			set { _name = value; }
		}
		private int _secen_id = default(int);
		[ProtoMember(3, IsRequired = false, Name=@"secen_id", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int secen_id
		{
			get { return _secen_id; }
			set { _secen_id = value; }
		}
		private int _state = default(int);
		[ProtoMember(4, IsRequired = false, Name=@"state", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int state
		{
			get { return _state; }
			set { _state = value; }
		}
		private int _size = default(int);
		[ProtoMember(5, IsRequired = false, Name=@"size", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int size
		{
			get { return _size; }
			set { _size = value; }
		}
		private int _playerCount = default(int);
		[ProtoMember(6, IsRequired = false, Name=@"playerCount", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int playerCount
		{
			get { return _playerCount; }
			set { _playerCount = value; }
		}
		private int _room_type = default(int);
		[ProtoMember(7, IsRequired = false, Name=@"room_type", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int room_type
		{
			get { return _room_type; }
			set { _room_type = value; }
		}
		/// <summary>
		/// Repeated field with no setter: the serializer appends decoded elements to this existing
		/// list, so it is never null and a message with no tag 9 entries leaves it empty. Without
		/// packing, each element is written as its own entry, so [1, 0, 2] gives three key-value
		/// pairs, each keyed (9&lt;&lt;3)|0 = 72.
		/// </summary>
		private readonly List<int> _seat_state = new List<int>();
		[ProtoMember(9, Name=@"seat_state", DataFormat = DataFormat.TwosComplement)]
		public List<int> seat_state
		{
			get { return _seat_state; }
		}
		/// <summary>
		/// Declared after tag 9, which has no effect on the wire because members are matched by tag
		/// number; tags only need to be unique within the message, not in order.
		/// </summary>
		private int _tower_id = default(int);
		[ProtoMember(8, IsRequired = false, Name=@"tower_id", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int tower_id
		{
			get { return _tower_id; }
			set { _tower_id = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
			
	/// <summary>
	/// Seat entry in a room; all four members are required, so each one is written on every
	/// serialize.
	/// </summary>
	[System.Serializable, ProtoContract(Name=@"PBRooomPlayer")]
	public class PBRooomPlayer : IExtensible
	{
		public PBRooomPlayer() {}
		
		/// <summary>
		/// Nested message encoded as a length-delimited block under tag 1; with no initializer it
		/// stays null until assigned.
		/// </summary>
		private PlayerAttr _player;
		[ProtoMember(1, IsRequired = true, Name=@"player", DataFormat = DataFormat.Default)]
		public PlayerAttr player
		{
			get { return _player; }
			set { _player = value; }
		}
		private int _seat;
		[ProtoMember(2, IsRequired = true, Name=@"seat", DataFormat = DataFormat.TwosComplement)]
		public int seat
		{
			get { return _seat; }
			set { _seat = value; }
		}
		/// <summary>
		/// An int on the wire rather than a bool, so the sender and receiver must agree on which
		/// values mean what.
		/// </summary>
		private int _isMaster;
		[ProtoMember(3, IsRequired = true, Name=@"isMaster", DataFormat = DataFormat.TwosComplement)]
		public int isMaster
		{
			get { return _isMaster; }
			set { _isMaster = value; }
		}
		private int _state;
		[ProtoMember(4, IsRequired = true, Name=@"state", DataFormat = DataFormat.TwosComplement)]
		public int state
		{
			get { return _state; }
			set { _state = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
			
	/// <summary>
	/// Pair of required ints, so both are written even when 0.
	/// </summary>
	[System.Serializable, ProtoContract(Name=@"PBBalance")]
	public class PBBalance : IExtensible
	{
		public PBBalance() {}
		
		private int _subject;
		[ProtoMember(1, IsRequired = true, Name=@"subject", DataFormat = DataFormat.TwosComplement)]
		public int subject
		{
			get { return _subject; }
			set { _subject = value; }
		}
		private int _amount;
		[ProtoMember(2, IsRequired = true, Name=@"amount", DataFormat = DataFormat.TwosComplement)]
		public int amount
		{
			get { return _amount; }
			set { _amount = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
			
	/// <summary>
	/// Three required values; role_id and gang_id are longs and id is an int, all written as
	/// varints even when 0.
	/// </summary>
	[System.Serializable, ProtoContract(Name=@"PBGangDonate")]
	public class PBGangDonate : IExtensible
	{
		public PBGangDonate() {}
		
		private long _role_id;
		[ProtoMember(1, IsRequired = true, Name=@"role_id", DataFormat = DataFormat.TwosComplement)]
		public long role_id
		{
			get { return _role_id; }
			set { _role_id = value; }
		}
		private long _gang_id;
		[ProtoMember(2, IsRequired = true, Name=@"gang_id", DataFormat = DataFormat.TwosComplement)]
		public long gang_id
		{
			get { return _gang_id; }
			set { _gang_id = value; }
		}
		private int _id;
		[ProtoMember(3, IsRequired = true, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public int id
		{
			get { return _id; }
			set { _id = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
			
	/// <summary>
	/// Only activity_id is required; left_time is omitted at 0, so a reader sees 0 whether it was
	/// sent or not.
	/// </summary>
	[System.Serializable, ProtoContract(Name=@"PBActivity")]
	public class PBActivity : IExtensible
	{
		public PBActivity() {}
		
		private int _activity_id;
		[ProtoMember(1, IsRequired = true, Name=@"activity_id", DataFormat = DataFormat.TwosComplement)]
		public int activity_id
		{
			get { return _activity_id; }
			set { _activity_id = value; }
		}
		private int _left_time = default(int);
		[ProtoMember(2, IsRequired = false, Name=@"left_time", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int left_time
		{
			get { return _left_time; }
			set { _left_time = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
			
	/// <summary>
	/// Award list for a room, with an optional player attached.
	/// </summary>
	[System.Serializable, ProtoContract(Name=@"PBRooomAward")]
	public class PBRooomAward : IExtensible
	{
		public PBRooomAward() {}
		
		/// <summary>
		/// Repeated nested messages: each PBAward is written as its own length-delimited entry
		/// under tag 1, and decoded entries are appended to this never-null list.
		/// </summary>
		private readonly List<PBAward> _awards = new List<PBAward>();
		[ProtoMember(1, Name=@"awards", DataFormat = DataFormat.Default)]
		public List<PBAward> awards
		{
			get { return _awards; }
		}
		/// <summary>
		/// Optional nested message with a null default: nothing is written for tag 2 when unset,
		/// and after decoding it stays null if the sender left it out, so readers must check for
		/// null before use.
		/// </summary>
		private PlayerAttr _player = default(PlayerAttr);
		[ProtoMember(2, IsRequired = false, Name=@"player", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(null)]
		public PlayerAttr player
		{
			get { return _player; }
			set { _player = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
			
	/// <summary>
	/// Two required ints, both written even when 0.
	/// </summary>
	[System.Serializable, ProtoContract(Name=@"PBRank")]
	public class PBRank : IExtensible
	{
		public PBRank() {}
		
		private int _rank_type;
		[ProtoMember(1, IsRequired = true, Name=@"rank_type", DataFormat = DataFormat.TwosComplement)]
		public int rank_type
		{
			get { return _rank_type; }
			set { _rank_type = value; }
		}
		private int _rank;
		[ProtoMember(2, IsRequired = true, Name=@"rank", DataFormat = DataFormat.TwosComplement)]
		public int rank
		{
			get { return _rank; }
			set { _rank = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
			
	/// <summary>
	/// All three members are required, so each appears in every encoding.
	/// </summary>
	[System.Serializable, ProtoContract(Name=@"PBUserItemMinus")]
	public class PBUserItemMinus : IExtensible
	{
		public PBUserItemMinus() {}
		
		/// <summary>
		/// A long here, while PBActivity carries activity_id as an int; both are plain varints on
		/// the wire.
		/// </summary>
		private long _activity_id;
		[ProtoMember(1, IsRequired = true, Name=@"activity_id", DataFormat = DataFormat.TwosComplement)]
		public long activity_id
		{
			get { return _activity_id; }
			set { _activity_id = value; }
		}
		/// <summary>
		/// Unlike the other string members in this namespace, this one has no empty-string
		/// initializer, so it is null until set or decoded.
		/// </summary>
		private string _item_code;
		[ProtoMember(2, IsRequired = true, Name=@"item_code", DataFormat = DataFormat.Default)]
		public string item_code
		{
			get { return _item_code; }
			set { _item_code = value; }
		}
		private int _item_num;
		[ProtoMember(3, IsRequired = true, Name=@"item_num", DataFormat = DataFormat.TwosComplement)]
		public int item_num
		{
			get { return _item_num; }
			set { _item_num = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
			
	/// <summary>
	/// Every member is optional, so an instance with all defaults and no player encodes to nothing
	/// beyond any extension data.
	/// </summary>
	[System.Serializable, ProtoContract(Name=@"PBGangBattlePlayer")]
	public class PBGangBattlePlayer : IExtensible
	{
		public PBGangBattlePlayer() {}
		
		/// <summary>
		/// Null by default and written only when assigned; a decoded message without tag 1 leaves
		/// it null.
		/// </summary>
		private PlayerAttr _player = default(PlayerAttr);
		[ProtoMember(1, IsRequired = false, Name=@"player", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(null)]
		public PlayerAttr player
		{
			get { return _player; }
			set { _player = value; }
		}
		private int _left_count = default(int);
		[ProtoMember(2, IsRequired = false, Name=@"left_count", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int left_count
		{
			get { return _left_count; }
			set { _left_count = value; }
		}
		private int _total_count = default(int);
		[ProtoMember(3, IsRequired = false, Name=@"total_count", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int total_count
		{
			get { return _total_count; }
			set { _total_count = value; }
		}
		/// <summary>
		/// A long, unlike the int counters beside it; a negative value would cost ten bytes under
		/// TwosComplement.
		/// </summary>
		private long _life = default(long);
		[ProtoMember(4, IsRequired = false, Name=@"life", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long life
		{
			get { return _life; }
			set { _life = value; }
		}
		private int _state = default(int);
		[ProtoMember(5, IsRequired = false, Name=@"state", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int state
		{
			get { return _state; }
			set { _state = value; }
		}
		private int _kill_count = default(int);
		[ProtoMember(6, IsRequired = false, Name=@"kill_count", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int kill_count
		{
			get { return _kill_count; }
			set { _kill_count = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
			
	/// <summary>
	/// Groups a gang with its battle players and the side's counters; all members are optional and
	/// players is never null.
	/// </summary>
	[System.Serializable, ProtoContract(Name=@"PBGangBattleParticipant")]
	public class PBGangBattleParticipant : IExtensible
	{
		public PBGangBattleParticipant() {}
		
		/// <summary>
		/// Nested PBGang, so when present its own required gang_id is written inside this message's
		/// tag 1 block.
		/// </summary>
		private PBGang _gang = default(PBGang);
		[ProtoMember(1, IsRequired = false, Name=@"gang", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(null)]
		public PBGang gang
		{
			get { return _gang; }
			set { _gang = value; }
		}
		/// <summary>
		/// Repeated nested messages appended on decode; an empty list writes nothing for tag 2.
		/// </summary>
		private readonly List<PBGangBattlePlayer> _players = new List<PBGangBattlePlayer>();
		[ProtoMember(2, Name=@"players", DataFormat = DataFormat.Default)]
		public List<PBGangBattlePlayer> players
		{
			get { return _players; }
		}
		/// <summary>
		/// The Name attribute gives the schema name only, so the camel-case names here and the
		/// snake-case left_count and total_count in PBGangBattlePlayer do not affect compatibility;
		/// the wire uses tag 3 alone.
		/// </summary>
		private int _leftCount = default(int);
		[ProtoMember(3, IsRequired = false, Name=@"leftCount", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int leftCount
		{
			get { return _leftCount; }
			set { _leftCount = value; }
		}
		private int _totalCount = default(int);
		[ProtoMember(4, IsRequired = false, Name=@"totalCount", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int totalCount
		{
			get { return _totalCount; }
			set { _totalCount = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
			
	/// <summary>
	/// Per-gang counters; every member is optional and omitted when 0.
	/// </summary>
	[System.Serializable, ProtoContract(Name=@"PBGangBattlePlayerCount")]
	public class PBGangBattlePlayerCount : IExtensible
	{
		public PBGangBattlePlayerCount() {}
		
		/// <summary>
		/// Optional here, unlike the required gang_id in PBGang, PBGangMember and PBGangDonate, so
		/// a gang_id of 0 is not written and reads back as 0.
		/// </summary>
		private long _gang_id = default(long);
		[ProtoMember(1, IsRequired = false, Name=@"gang_id", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long gang_id
		{
			get { return _gang_id; }
			set { _gang_id = value; }
		}
		private int _left_count = default(int);
		[ProtoMember(2, IsRequired = false, Name=@"left_count", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int left_count
		{
			get { return _left_count; }
			set { _left_count = value; }
		}
		private int _total_count = default(int);
		[ProtoMember(3, IsRequired = false, Name=@"total_count", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int total_count
		{
			get { return _total_count; }
			set { _total_count = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
			
}
