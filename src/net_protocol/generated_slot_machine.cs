/*
 * Defines protobuf-net message contracts for slot machine state, inventory changes, movement,
 * skills, bullets, revival, effects and hits. Each message is a plain class whose properties map
 * to numbered protobuf fields. A serializer reads the ProtoContract and ProtoMember attributes,
 * writes every required field and any optional field whose value differs from its DefaultValue,
 * and on reading fills the private backing fields through the setters. No class holds logic or
 * shared state, and each keeps its own extension object so that fields with tags it does not
 * declare survive a read and a later write. Vectors and item records are nested messages of types
 * declared elsewhere.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;
namespace net_protocol
{
/// <summary>
/// The contract name is the message name protobuf-net uses in schemas. The tag numbers below, not
/// the property names, decide the wire layout, so renumbering a member breaks compatibility with
/// peers that still use the old tags.
/// </summary>
[global::System.Serializable]
[ProtoBuf.ProtoContract(Name = @"S2CSlotMachineStatus")]
public class S2CSlotMachineStatus : ProtoBuf.IExtensible
{
	/// <summary>
	/// Required, so status is written even when it is 0. With tag 1 and varint encoding, a value of
	/// 3 becomes the two bytes 0x08 0x03.
	/// </summary>
	private int _status;

	/// <summary>
	/// TwosComplement is plain varint encoding: a small non-negative value takes one byte, but any
	/// negative int is sign-extended and takes ten bytes.
	/// </summary>
	[ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"status", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
	public int status
	{
		get { return _status; }
		set { _status = value; }
	}
	/// <summary>
	/// Optional with a DefaultValue of 0, so a 0 here is left off the wire and an absent field
	/// reads back as 0. A receiver cannot tell an explicit 0 from a missing field.
	/// </summary>
	private int _first_add = default(int);

	[global::System.ComponentModel.DefaultValue(default(int))]
	[ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"first_add", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
	public int first_add
	{
		get { return _first_add; }
		set { _first_add = value; }
	}
	/// <summary>
	/// second_add and third_add follow the same rule as first_add, on tags 3 and 4.
	/// </summary>
	private int _second_add = default(int);

	[global::System.ComponentModel.DefaultValue(default(int))]
	[ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"second_add", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
	public int second_add
	{
		get { return _second_add; }
		set { _second_add = value; }
	}
	private int _third_add = default(int);

	[global::System.ComponentModel.DefaultValue(default(int))]
	[ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"third_add", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
	public int third_add
	{
		get { return _third_add; }
		set { _third_add = value; }
	}
	/// <summary>
	/// The list is read-only with no setter, so deserialization adds the received elements to this
	/// existing instance. Reading into an object that already holds elements appends rather than
	/// replaces.
	/// </summary>
	private readonly global::System.Collections.Generic.List<int> _slot = new global::System.Collections.Generic.List<int>();

	/// <summary>
	/// Not marked packed, so each element gets its own key. Slot values [2, 5] encode as 0x28 0x02
	/// 0x28 0x05, where 0x28 is tag 5 with wire type 0.
	/// </summary>
	[ProtoBuf.ProtoMember(5, Name = @"slot", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
	public global::System.Collections.Generic.List<int> slot
	{
		get { return _slot; }
	}

	/// <summary>
	/// Holds fields whose tags this class does not declare, so they are kept on read and written
	/// back out. It starts as null.
	/// </summary>
	private ProtoBuf.IExtension extensionObject;
	/// <summary>
	/// Explicit interface implementation, reachable only through an IExtensible reference. With
	/// createIfMissing true it creates and stores the extension object on the first call.
	/// </summary>
	ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
	{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
}

/// <summary>
/// Uses the same three tags and types as S2CInventoryItem, so bytes written for either of these two
/// messages parse as the other.
/// </summary>
[global::System.Serializable]
[ProtoBuf.ProtoContract(Name = @"S2CInventoryAddItem")]
public class S2CInventoryAddItem : ProtoBuf.IExtensible
{
	/// <summary>
	/// A long on tag 1 as a varint: an item_id of 300 encodes as 0x08 0xAC 0x02.
	/// </summary>
	private long _item_id;

	[ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"item_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
	public long item_id
	{
		get { return _item_id; }
		set { _item_id = value; }
	}
	private int _item_slot;

	[ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"item_slot", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
	public int item_slot
	{
		get { return _item_slot; }
		set { _item_slot = value; }
	}
	/// <summary>
	/// Nested message on tag 3, written as 0x1A, then a length prefix, then the inner bytes. It
	/// starts as null and nothing here creates one.
	/// </summary>
	private ItemData _item_data = null;

	[ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"item_data", DataFormat = ProtoBuf.DataFormat.Default)]
	public ItemData item_data
	{
		get { return _item_data; }
		set { _item_data = value; }
	}

	private ProtoBuf.IExtension extensionObject;
	ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
	{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
}

/// <summary>
/// Matches S2CInventoryAddItem field for field: item_id on tag 1, item_slot on tag 2 and ItemData
/// on tag 3, all required.
/// </summary>
[global::System.Serializable]
[ProtoBuf.ProtoContract(Name = @"S2CInventoryItem")]
public class S2CInventoryItem : ProtoBuf.IExtensible
{
	private long _item_id;

	[ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"item_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
	public long item_id
	{
		get { return _item_id; }
		set { _item_id = value; }
	}
	private int _item_slot;

	[ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"item_slot", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
	public int item_slot
	{
		get { return _item_slot; }
		set { _item_slot = value; }
	}
	/// <summary>
	/// Same nested ItemData on tag 3 as in S2CInventoryAddItem, initialised to null.
	/// </summary>
	private ItemData _item_data = null;

	[ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"item_data", DataFormat = ProtoBuf.DataFormat.Default)]
	public ItemData item_data
	{
		get { return _item_data; }
		set { _item_data = value; }
	}

	private ProtoBuf.IExtension extensionObject;
	ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
	{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
}

/// <summary>
/// Every member is required, so both flags are written even when false, each costing two bytes (the
/// key, then 0x00).
/// </summary>
[global::System.Serializable]
[ProtoBuf.ProtoContract(Name = @"S2CInventoryDelItem")]
public class S2CInventoryDelItem : ProtoBuf.IExtensible
{
	private long _item_id;

	[ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"item_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
	public long item_id
	{
		get { return _item_id; }
		set { _item_id = value; }
	}
	/// <summary>
	/// A bool in Default format is a one-byte varint, 0 or 1, so true on tag 2 is written as 0x10
	/// 0x01.
	/// </summary>
	private bool _hide_msg;

	[ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"hide_msg", DataFormat = ProtoBuf.DataFormat.Default)]
	public bool hide_msg
	{
		get { return _hide_msg; }
		set { _hide_msg = value; }
	}
	/// <summary>
	/// destroy on tag 3 is written the same way as hide_msg, with key byte 0x18.
	/// </summary>
	private bool _destroy;

	[ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"destroy", DataFormat = ProtoBuf.DataFormat.Default)]
	public bool destroy
	{
		get { return _destroy; }
		set { _destroy = value; }
	}

	private ProtoBuf.IExtension extensionObject;
	ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
	{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
}

/// <summary>
/// Tag 1 is item_id, tag 2 is item_slot and tag 3 is a move flag. All three are required and always
/// written.
/// </summary>
[global::System.Serializable]
[ProtoBuf.ProtoContract(Name = @"S2CInventorySetItem")]
public class S2CInventorySetItem : ProtoBuf.IExtensible
{
	private long _item_id;

	[ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"item_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
	public long item_id
	{
		get { return _item_id; }
		set { _item_id = value; }
	}
	private int _item_slot;

	[ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"item_slot", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
	public int item_slot
	{
		get { return _item_slot; }
		set { _item_slot = value; }
	}
	/// <summary>
	/// Written as a varint bool on tag 3, so true becomes 0x18 0x01 and false becomes 0x18 0x00.
	/// </summary>
	private bool _move;

	[ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"move", DataFormat = ProtoBuf.DataFormat.Default)]
	public bool move
	{
		get { return _move; }
		set { _move = value; }
	}

	private ProtoBuf.IExtension extensionObject;
	ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
	{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
}

/// <summary>
/// Here item_data is a string on tag 2, whereas S2CInventoryAddItem and S2CInventoryItem carry an
/// ItemData message on tag 3 under the same name.
/// </summary>
[global::System.Serializable]
[ProtoBuf.ProtoContract(Name = @"S2CUpdateItemData")]
public class S2CUpdateItemData : ProtoBuf.IExtensible
{
	private long _item_id;

	[ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"item_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
	public long item_id
	{
		get { return _item_id; }
		set { _item_id = value; }
	}
	/// <summary>
	/// Strings are written as UTF-8 after the key 0x12 and a byte length, so "ab" becomes 0x12 0x02
	/// 0x61 0x62. The field starts as null.
	/// </summary>
	private string _item_data;

	[ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"item_data", DataFormat = ProtoBuf.DataFormat.Default)]
	public string item_data
	{
		get { return _item_data; }
		set { _item_data = value; }
	}

	private ProtoBuf.IExtension extensionObject;
	ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
	{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
}

/// <summary>
/// item_id keeps tag 1 as in the other inventory messages. quantity is a signed varint on tag 2, so
/// a negative quantity takes ten bytes.
/// </summary>
[global::System.Serializable]
[ProtoBuf.ProtoContract(Name = @"S2CInventoryUpdateItemQuantity")]
public class S2CInventoryUpdateItemQuantity : ProtoBuf.IExtensible
{
	private long _item_id;

	[ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"item_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
	public long item_id
	{
		get { return _item_id; }
		set { _item_id = value; }
	}
	private int _quantity;

	[ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"quantity", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
	public int quantity
	{
		get { return _quantity; }
		set { _quantity = value; }
	}
	/// <summary>
	/// Required, so false is still sent as 0x18 0x00.
	/// </summary>
	private bool _hide_msg;

	[ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"hide_msg", DataFormat = ProtoBuf.DataFormat.Default)]
	public bool hide_msg
	{
		get { return _hide_msg; }
		set { _hide_msg = value; }
	}

	private ProtoBuf.IExtension extensionObject;
	ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
	{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
}

/// <summary>
/// The first four fields are required. stop_point on tag 5 is the only optional member and is left
/// off when null.
/// </summary>
[global::System.Serializable]
[ProtoBuf.ProtoContract(Name = @"S2CWalkNotify")]
public class S2CWalkNotify : ProtoBuf.IExtensible
{
	/// <summary>
	/// session is a long varint on tag 1, the same tag and type used for session in the later
	/// movement, skill, relive and hit messages.
	/// </summary>
	private long _session;

	[ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"session", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
	public long session
	{
		get { return _session; }
		set { _session = value; }
	}
	/// <summary>
	/// position and direction are nested PBVector3 messages on tags 2 and 3, and each starts as
	/// null.
	/// </summary>
	private PBVector3 _position = null;

	[ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"position", DataFormat = ProtoBuf.DataFormat.Default)]
	public PBVector3 position
	{
		get { return _position; }
		set { _position = value; }
	}
	private PBVector3 _direction = null;

	[ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"direction", DataFormat = ProtoBuf.DataFormat.Default)]
	public PBVector3 direction
	{
		get { return _direction; }
		set { _direction = value; }
	}
	/// <summary>
	/// FixedSize makes this a 4-byte fixed32 field. Tag 4 with wire type 5 gives the key byte 0x25,
	/// followed by the float's four little-endian bytes whatever its value.
	/// </summary>
	private float _speed;

	[ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"speed", DataFormat = ProtoBuf.DataFormat.FixedSize)]
	public float speed
	{
		get { return _speed; }
		set { _speed = value; }
	}

	/// <summary>
	/// With DefaultValue(null) and IsRequired false, a null stop_point is omitted, and a message
	/// without tag 5 reads back with stop_point null. Code that reads it must check for null.
	/// </summary>
	private PBVector3 _stop_point = null;

	[global::System.ComponentModel.DefaultValue(null)]
	[ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"stop_point", DataFormat = ProtoBuf.DataFormat.Default)]
	public PBVector3 stop_point
	{
		get { return _stop_point; }
		set { _stop_point = value; }
	}

	private ProtoBuf.IExtension extensionObject;
	ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
	{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
}

/// <summary>
/// Has the same first four tags and types as S2CWalkNotify but no stop_point. S2CWalkNotify bytes
/// that include tag 5 still parse here, with tag 5 kept in the extension object.
/// </summary>
[global::System.Serializable]
[ProtoBuf.ProtoContract(Name = @"S2CSkillWalkNotify")]
public class S2CSkillWalkNotify : ProtoBuf.IExtensible
{
	private long _session;

	[ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"session", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
	public long session
	{
		get { return _session; }
		set { _session = value; }
	}
	private PBVector3 _position = null;

	[ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"position", DataFormat = ProtoBuf.DataFormat.Default)]
	public PBVector3 position
	{
		get { return _position; }
		set { _position = value; }
	}
	private PBVector3 _direction = null;

	[ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"direction", DataFormat = ProtoBuf.DataFormat.Default)]
	public PBVector3 direction
	{
		get { return _direction; }
		set { _direction = value; }
	}
	/// <summary>
	/// Same fixed32 float layout as speed in S2CWalkNotify, behind key byte 0x25.
	/// </summary>
	private float _speed;

	[ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"speed", DataFormat = ProtoBuf.DataFormat.FixedSize)]
	public float speed
	{
		get { return _speed; }
		set { _speed = value; }
	}

	private ProtoBuf.IExtension extensionObject;
	ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
	{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
}

/// <summary>
/// Carries only session, position and direction on tags 1 to 3, all required.
/// S2CSkillWalkStopNotify has the identical layout.
/// </summary>
[global::System.Serializable]
[ProtoBuf.ProtoContract(Name = @"S2CWalkStopNotify")]
public class S2CWalkStopNotify : ProtoBuf.IExtensible
{
	private long _session;

	[ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"session", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
	public long session
	{
		get { return _session; }
		set { _session = value; }
	}
	private PBVector3 _position = null;

	[ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"position", DataFormat = ProtoBuf.DataFormat.Default)]
	public PBVector3 position
	{
		get { return _position; }
		set { _position = value; }
	}
	private PBVector3 _direction = null;

	[ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"direction", DataFormat = ProtoBuf.DataFormat.Default)]
	public PBVector3 direction
	{
		get { return _direction; }
		set { _direction = value; }
	}

	private ProtoBuf.IExtension extensionObject;
	ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
	{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
}

/// <summary>
/// slot is required on tag 1. op is optional and omitted when it is 0.
/// </summary>
[global::System.Serializable]
[ProtoBuf.ProtoContract(Name = @"S2CSlotMachineNewOper")]
public class S2CSlotMachineNewOper : ProtoBuf.IExtensible
{
	private int _slot;

	[ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"slot", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
	public int slot
	{
		get { return _slot; }
		set { _slot = value; }
	}
	/// <summary>
	/// Because op defaults to 0, a receiver sees 0 both when the sender set 0 and when it left op
	/// unset.
	/// </summary>
	private int _op = default(int);

	[global::System.ComponentModel.DefaultValue(default(int))]
	[ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"op", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
	public int op
	{
		get { return _op; }
		set { _op = value; }
	}

	private ProtoBuf.IExtension extensionObject;
	ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
	{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
}

/// <summary>
/// awardType and awardValue are required and always written. addCount is omitted when 0 and reads
/// back as 0 when absent.
/// </summary>
[global::System.Serializable]
[ProtoBuf.ProtoContract(Name = @"S2CSlotMachineNewAward")]
public class S2CSlotMachineNewAward : ProtoBuf.IExtensible
{
	private int _awardType;

	[ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"awardType", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
	public int awardType
	{
		get { return _awardType; }
		set { _awardType = value; }
	}
	/// <summary>
	/// A long on tag 2 as a varint: an awardValue of 1000 encodes as 0x10 0xE8 0x07.
	/// </summary>
	private long _awardValue;

	[ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"awardValue", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
	public long awardValue
	{
		get { return _awardValue; }
		set { _awardValue = value; }
	}
	private int _addCount = default(int);

	[global::System.ComponentModel.DefaultValue(default(int))]
	[ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"addCount", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
	public int addCount
	{
		get { return _addCount; }
		set { _addCount = value; }
	}

	private ProtoBuf.IExtension extensionObject;
	ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
	{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
}

/// <summary>
/// Same three required fields and tags as S2CWalkStopNotify.
/// </summary>
[global::System.Serializable]
[ProtoBuf.ProtoContract(Name = @"S2CSkillWalkStopNotify")]
public class S2CSkillWalkStopNotify : ProtoBuf.IExtensible
{
	private long _session;

	[ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"session", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
	public long session
	{
		get { return _session; }
		set { _session = value; }
	}
	private PBVector3 _position = null;

	[ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"position", DataFormat = ProtoBuf.DataFormat.Default)]
	public PBVector3 position
	{
		get { return _position; }
		set { _position = value; }
	}
	private PBVector3 _direction = null;

	[ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"direction", DataFormat = ProtoBuf.DataFormat.Default)]
	public PBVector3 direction
	{
		get { return _direction; }
		set { _direction = value; }
	}

	private ProtoBuf.IExtension extensionObject;
	ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
	{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
}

/// <summary>
/// Here direction is an int on tag 4, not a PBVector3 as in the walk messages, while position on
/// tag 3 is still a nested vector.
/// </summary>
[global::System.Serializable]
[ProtoBuf.ProtoContract(Name = @"S2CSkillStartNotify")]
public class S2CSkillStartNotify : ProtoBuf.IExtensible
{
	private long _session;

	[ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"session", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
	public long session
	{
		get { return _session; }
		set { _session = value; }
	}
	/// <summary>
	/// id is a required varint on tag 2, written even when it is 0.
	/// </summary>
	private int _id;

	[ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
	public int id
	{
		get { return _id; }
		set { _id = value; }
	}
	private PBVector3 _position = null;

	[ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"position", DataFormat = ProtoBuf.DataFormat.Default)]
	public PBVector3 position
	{
		get { return _position; }
		set { _position = value; }
	}
	private int _direction;

	[ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"direction", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
	public int direction
	{
		get { return _direction; }
		set { _direction = value; }
	}

	private ProtoBuf.IExtension extensionObject;
	ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
	{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
}

/// <summary>
/// Unlike in S2CWalkNotify, stop_point here is required, on tag 4.
/// </summary>
[global::System.Serializable]
[ProtoBuf.ProtoContract(Name = @"S2CAttackStopPointNotify")]
public class S2CAttackStopPointNotify : ProtoBuf.IExtensible
{
	private long _session;

	[ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"session", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
	public long session
	{
		get { return _session; }
		set { _session = value; }
	}
	/// <summary>
	/// state is a length-prefixed UTF-8 string on tag 2 and starts as null.
	/// </summary>
	private string _state;

	[ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"state", DataFormat = ProtoBuf.DataFormat.Default)]
	public string state
	{
		get { return _state; }
		set { _state = value; }
	}
	private PBVector3 _position = null;

	[ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"position", DataFormat = ProtoBuf.DataFormat.Default)]
	public PBVector3 position
	{
		get { return _position; }
		set { _position = value; }
	}
	private PBVector3 _stop_point = null;

	[ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"stop_point", DataFormat = ProtoBuf.DataFormat.Default)]
	public PBVector3 stop_point
	{
		get { return _stop_point; }
		set { _stop_point = value; }
	}

	private ProtoBuf.IExtension extensionObject;
	ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
	{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
}

/// <summary>
/// The whole message is one required long. A bullet_id of 5 encodes as just 0x08 0x05.
/// </summary>
[global::System.Serializable]
[ProtoBuf.ProtoContract(Name = @"S2CBulletClearNotify")]
public class S2CBulletClearNotify : ProtoBuf.IExtensible
{
	private long _bullet_id;

	[ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"bullet_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
	public long bullet_id
	{
		get { return _bullet_id; }
		set { _bullet_id = value; }
	}

	private ProtoBuf.IExtension extensionObject;
	ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
	{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
}

/// <summary>
/// Only session is required. dir is omitted when 0, and position is omitted when null.
/// </summary>
[global::System.Serializable]
[ProtoBuf.ProtoContract(Name = @"S2CPvePlayerReliveNotify")]
public class S2CPvePlayerReliveNotify : ProtoBuf.IExtensible
{
	private long _session;

	[ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"session", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
	public long session
	{
		get { return _session; }
		set { _session = value; }
	}
	/// <summary>
	/// An omitted dir reads back as 0, the same as an explicit 0.
	/// </summary>
	private int _dir = default(int);

	[global::System.ComponentModel.DefaultValue(default(int))]
	[ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"dir", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
	public int dir
	{
		get { return _dir; }
		set { _dir = value; }
	}
	/// <summary>
	/// Optional: a null value is omitted, and an absent tag 3 leaves position null, so receivers
	/// must handle a null position.
	/// </summary>
	private PBVector3 _position = null;

	[global::System.ComponentModel.DefaultValue(null)]
	[ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"position", DataFormat = ProtoBuf.DataFormat.Default)]
	public PBVector3 position
	{
		get { return _position; }
		set { _position = value; }
	}

	private ProtoBuf.IExtension extensionObject;
	ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
	{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
}

/// <summary>
/// x and y are plain floats rather than a PBVector3, each a fixed 4-byte field.
/// </summary>
[global::System.Serializable]
[ProtoBuf.ProtoContract(Name = @"S2CPlayEffectNotify")]
public class S2CPlayEffectNotify : ProtoBuf.IExtensible
{
	private int _type;

	[ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
	public int type
	{
		get { return _type; }
		set { _type = value; }
	}
	/// <summary>
	/// Tag 2 with wire type 5 gives the key byte 0x15, so x always costs five bytes. y on tag 3
	/// uses key byte 0x1D.
	/// </summary>
	private float _x;

	[ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"x", DataFormat = ProtoBuf.DataFormat.FixedSize)]
	public float x
	{
		get { return _x; }
		set { _x = value; }
	}
	private float _y;

	[ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"y", DataFormat = ProtoBuf.DataFormat.FixedSize)]
	public float y
	{
		get { return _y; }
		set { _y = value; }
	}

	private ProtoBuf.IExtension extensionObject;
	ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
	{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
}

/// <summary>
/// Six required fields on tags 1 to 6. session and attack_session are both longs on varint
/// encoding.
/// </summary>
[global::System.Serializable]
[ProtoBuf.ProtoContract(Name = @"S2CUnderAttackNotify")]
public class S2CUnderAttackNotify : ProtoBuf.IExtensible
{
	private long _session;

	[ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"session", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
	public long session
	{
		get { return _session; }
		set { _session = value; }
	}
	private long _attack_session;

	[ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"attack_session", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
	public long attack_session
	{
		get { return _attack_session; }
		set { _attack_session = value; }
	}
	/// <summary>
	/// damage is a signed varint, so a negative value takes ten bytes. A 0 is still written because
	/// the field is required.
	/// </summary>
	private int _damage;

	[ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"damage", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
	public int damage
	{
		get { return _damage; }
		set { _damage = value; }
	}
	private int _dir;

	[ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"dir", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
	public int dir
	{
		get { return _dir; }
		set { _dir = value; }
	}
	private int _effect_id;

	[ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"effect_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
	public int effect_id
	{
		get { return _effect_id; }
		set { _effect_id = value; }
	}
	/// <summary>
	/// A nested message on tag 6: key byte 0x32, then the length, then the inner bytes.
	/// </summary>
	private PBVector3 _position = null;

	[ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"position", DataFormat = ProtoBuf.DataFormat.Default)]
	public PBVector3 position
	{
		get { return _position; }
		set { _position = value; }
	}

	private ProtoBuf.IExtension extensionObject;
	ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
	{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
}

/// <summary>
/// Carries only session, as a required long on tag 1.
/// </summary>
[global::System.Serializable]
[ProtoBuf.ProtoContract(Name = @"S2CUnderAttackColorNotify")]
public class S2CUnderAttackColorNotify : ProtoBuf.IExtensible
{
	private long _session;

	[ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"session", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
	public long session
	{
		get { return _session; }
		set { _session = value; }
	}

	private ProtoBuf.IExtension extensionObject;
	ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
	{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
}

/// <summary>
/// dir and change_dir are varint ints on tags 2 and 3, speed and dis are fixed32 floats on tags 4
/// and 5, and position is a nested message on tag 6.
/// </summary>
[global::System.Serializable]
[ProtoBuf.ProtoContract(Name = @"S2CUnderAttackMoveNotify")]
public class S2CUnderAttackMoveNotify : ProtoBuf.IExtensible
{
	private long _session;

	[ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"session", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
	public long session
	{
		get { return _session; }
		set { _session = value; }
	}
	private int _dir;

	[ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"dir", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
	public int dir
	{
		get { return _dir; }
		set { _dir = value; }
	}
	private int _change_dir;

	[ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"change_dir", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
	public int change_dir
	{
		get { return _change_dir; }
		set { _change_dir = value; }
	}
	private float _speed;

	[ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"speed", DataFormat = ProtoBuf.DataFormat.FixedSize)]
	public float speed
	{
		get { return _speed; }
		set { _speed = value; }
	}
	/// <summary>
	/// Like speed, dis is always four bytes after its key byte 0x2D.
	/// </summary>
	private float _dis;

	[ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"dis", DataFormat = ProtoBuf.DataFormat.FixedSize)]
	public float dis
	{
		get { return _dis; }
		set { _dis = value; }
	}
	/// <summary>
	/// A required nested vector on tag 6, null until assigned.
	/// </summary>
	private PBVector3 _position = null;

	[ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"position", DataFormat = ProtoBuf.DataFormat.Default)]
	public PBVector3 position
	{
		get { return _position; }
		set { _position = value; }
	}

	private ProtoBuf.IExtension extensionObject;
	ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
	{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
}
} // namespace net_protocol
