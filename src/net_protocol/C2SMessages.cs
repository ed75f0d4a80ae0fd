/*
 * Defines protobuf-net message contracts, each a plain data holder whose properties are bound to
 * numbered wire tags. The classes do not call one another; a caller creates one, sets its
 * properties and hands it to a protobuf-net serializer, which writes each field by tag number. On
 * reading, protobuf-net builds the object through its parameterless constructor, so field
 * initializers run first and only the tags present in the data overwrite them. Every class follows
 * one pattern: a private backing field, a ProtoMember attribute fixing tag, name and encoding, a
 * public property, and an extension slot for unknown tags. No call order is needed beyond setting
 * the fields before serializing.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

namespace net_protocol
{
	/// <summary>
	/// Pairs an int item_index at tag 1 with a 64-bit to_role_id at tag 2; both are required, so a
	/// zero index or a zero id is still written instead of being left out.
	/// </summary>
	[ProtoContract(Name = @"C2SFriendSendBuyItem")]
	[global::System.Serializable]
	public class C2SFriendSendBuyItem : global::ProtoBuf.IExtensible
	{
		private int _item_index;
		public C2SFriendSendBuyItem() { }

		/// <summary>
		/// IsRequired = true makes protobuf-net write the value even when it equals the type
		/// default, so an explicit 0 is sent. TwosComplement is plain varint encoding, where a
		/// negative number is sign-extended to 64 bits: 1 takes one byte, but -1 takes ten.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = @"item_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int item_index
		{
			get { return _item_index; }
			set { _item_index = value; }
		}

		private long _to_role_id;
		[ProtoMember(2, IsRequired = true, Name = @"to_role_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long to_role_id
		{
			get { return _to_role_id; }
			set { _to_role_id = value; }
		}

		/// <summary>
		/// Holds fields read from the wire whose tags this class does not declare.
		/// GetExtensionObject creates it only when createIfMissing is true, so it stays null until
		/// such data appears, and whatever it keeps is written back out when the object is
		/// serialized again.
		/// </summary>
		private ProtoBuf.IExtension extensionObject;
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}

	/// <summary>
	/// Two required 64-bit values, friend_Role_Id at tag 1 and present_Id at tag 2. The Name
	/// strings only matter to name-based tooling; the binary encoding identifies fields by tag
	/// number alone.
	/// </summary>
	[ProtoContract(Name = @"C2SFriendGetPresent")]
	[global::System.Serializable]
	public class C2SFriendGetPresent : global::ProtoBuf.IExtensible
	{
		public C2SFriendGetPresent() { }

		private long _friend_Role_Id;
		[ProtoMember(1, IsRequired = true, Name = @"friend_Role_Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long friend_Role_Id
		{
			get { return _friend_Role_Id; }
			set { _friend_Role_Id = value; }
		}

		private long _present_Id;
		[ProtoMember(2, IsRequired = true, Name = @"present_Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long present_Id
		{
			get { return _present_Id; }
			set { _present_Id = value; }
		}

		private ProtoBuf.IExtension extensionObject;
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}

	/// <summary>
	/// slot and type use tags 1 and 2 with the same int encoding as C2SUpQuality and
	/// C2SMercenaryPotentialUp, so all three give byte-for-byte identical payloads for equal
	/// values. Protobuf data carries no type name, so the receiver must learn which of them it
	/// holds from outside the payload.
	/// </summary>
	[ProtoContract(Name = @"C2SMercenaryEncourage")]
	[global::System.Serializable]
	public class C2SMercenaryEncourage : global::ProtoBuf.IExtensible
	{
		public C2SMercenaryEncourage() { }

		private int _slot;
		[ProtoMember(1, IsRequired = true, Name = @"slot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int slot
		{
			get { return _slot; }
			set { _slot = value; }
		}

		private int _type;
		[ProtoMember(2, IsRequired = true, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}

		private ProtoBuf.IExtension extensionObject;
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}

	/// <summary>
	/// Same two required ints as C2SMercenaryEncourage, slot at tag 1 and type at tag 2; a slot of
	/// 0 is still sent because the field is required.
	/// </summary>
	[ProtoContract(Name = @"C2SUpQuality")]
	[global::System.Serializable]
	public class C2SUpQuality : global::ProtoBuf.IExtensible
	{
		public C2SUpQuality() { }

		private int _slot;
		[ProtoMember(1, IsRequired = true, Name = @"slot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int slot
		{
			get { return _slot; }
			set { _slot = value; }
		}

		private int _type;
		[ProtoMember(2, IsRequired = true, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}

		private ProtoBuf.IExtension extensionObject;
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}

	/// <summary>
	/// Shares its layout with C2SMercenaryEncourage and C2SUpQuality; changing a tag or type here
	/// alone would make it differ from those two on the wire.
	/// </summary>
	[ProtoContract(Name = @"C2SMercenaryPotentialUp")]
	[global::System.Serializable]
	public class C2SMercenaryPotentialUp : global::ProtoBuf.IExtensible
	{
		public C2SMercenaryPotentialUp() { }

		private int _slot;
		[ProtoMember(1, IsRequired = true, Name = @"slot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int slot
		{
			get { return _slot; }
			set { _slot = value; }
		}

		private int _type;
		[ProtoMember(2, IsRequired = true, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}

		private ProtoBuf.IExtension extensionObject;
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}

	/// <summary>
	/// The second field is spelled skillId here but skill_id in the other skill messages; since
	/// only tags reach the binary form, it encodes exactly like C2SMercenarySkillLevelUP for equal
	/// values.
	/// </summary>
	[ProtoContract(Name = @"C2SMercenarySkillDelete")]
	[global::System.Serializable]
	public class C2SMercenarySkillDelete : global::ProtoBuf.IExtensible
	{
		public C2SMercenarySkillDelete() { }

		private int _slot;
		[ProtoMember(1, IsRequired = true, Name = @"slot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int slot
		{
			get { return _slot; }
			set { _slot = value; }
		}

		private int _skillId;
		[ProtoMember(2, IsRequired = true, Name = @"skillId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int skillId
		{
			get { return _skillId; }
			set { _skillId = value; }
		}

		private ProtoBuf.IExtension extensionObject;
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}


	/// <summary>
	/// item_id is an int here but a long in C2SExchangeSell; both are varints, so any value that
	/// fits in 32 bits produces the same bytes at the same tag in either width.
	/// </summary>
	[ProtoContract(Name = @"C2SMercenarySkillItem")]
	[global::System.Serializable]
	public class C2SMercenarySkillItem : global::ProtoBuf.IExtensible
	{
		public C2SMercenarySkillItem() { }

		private int _slot;
		[ProtoMember(1, IsRequired = true, Name = @"slot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int slot
		{
			get { return _slot; }
			set { _slot = value; }
		}

		private int _item_id;
		[ProtoMember(2, IsRequired = true, Name = @"item_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int item_id
		{
			get { return _item_id; }
			set { _item_id = value; }
		}

		private ProtoBuf.IExtension extensionObject;
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}

	/// <summary>
	/// The only message in the file with a third required field, a bool at tag 3 after the two int
	/// identifiers.
	/// </summary>
	[ProtoContract(Name = @"C2SMercenarySkillLockStatus")]
	[global::System.Serializable]
	public class C2SMercenarySkillLockStatus : global::ProtoBuf.IExtensible
	{
		public C2SMercenarySkillLockStatus() { }

		private int _slot;
		[ProtoMember(1, IsRequired = true, Name = @"slot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int slot
		{
			get { return _slot; }
			set { _slot = value; }
		}

		private int _skill_id;
		[ProtoMember(2, IsRequired = true, Name = @"skill_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int skill_id
		{
			get { return _skill_id; }
			set { _skill_id = value; }
		}

		private bool _lock;
		/// <summary>
		/// The @ prefix escapes the C# keyword; the wire name stays lock. As a required bool it is
		/// always written as varint 0 or 1, so false is sent explicitly rather than dropped.
		/// </summary>
		[ProtoMember(3, IsRequired = true, Name = @"lock", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool @lock
		{
			get { return _lock; }
			set { _lock = value; }
		}

		private ProtoBuf.IExtension extensionObject;
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}

	/// <summary>
	/// Same tags and int types as C2SMercenarySkillDelete. A C2SMercenarySkillLockStatus payload
	/// read as this type would land its tag 3 value in extensionObject instead of a property.
	/// </summary>
	[ProtoContract(Name = @"C2SMercenarySkillLevelUP")]
	[global::System.Serializable]
	public class C2SMercenarySkillLevelUP : global::ProtoBuf.IExtensible
	{
		public C2SMercenarySkillLevelUP() { }

		private int _slot;
		[ProtoMember(1, IsRequired = true, Name = @"slot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int slot
		{
			get { return _slot; }
			set { _slot = value; }
		}

		private int _skill_id;
		[ProtoMember(2, IsRequired = true, Name = @"skill_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int skill_id
		{
			get { return _skill_id; }
			set { _skill_id = value; }
		}

		private ProtoBuf.IExtension extensionObject;
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}

	/// <summary>
	/// Only category (tag 1) and page (tag 5) are required; the other seven are optional filter
	/// values whose field initializers match their DefaultValue attributes, so a request with only
	/// the two required fields set carries just those.
	/// </summary>
	[ProtoContract(Name = @"C2SExchangeGoodsList")]
	[global::System.Serializable]
	public class C2SExchangeGoodsList : global::ProtoBuf.IExtensible
	{
		public C2SExchangeGoodsList()
		{
		}


		private int _category;
		[ProtoMember(1, IsRequired = true, Name = @"category", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int category
		{
			get { return _category; }
			set { _category = value; }
		}

		/// <summary>
		/// Initializer and DefaultValue must stay equal. protobuf-net skips writing quality when it
		/// equals -1, and the reader's constructor restores -1 for the absent field. If they
		/// drifted apart, say initializer 0 with DefaultValue(-1), a sent -1 would be dropped and
		/// read back as 0.
		/// </summary>
		private int _quality = (int)-1;
		[ProtoMember(2, IsRequired = false, Name = @"quality", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(-1)]
		public int quality
		{
			get { return _quality; }
			set { _quality = value; }
		}

		/// <summary>
		/// Written as length-prefixed UTF-8; protobuf-net skips a null reference, so a null keyword
		/// is not sent and the reader keeps the initializer's value.
		/// </summary>
		private string _keyword = string.Empty;
		[ProtoMember(3, IsRequired = false, Name = @"keyword", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string keyword
		{
			get { return _keyword; }
			set { _keyword = value; }
		}

		/// <summary>
		/// The sentinel here is -2, not -1 like the other filters, so a profession of -1 is written
		/// to the wire while -2 is omitted. Keep initializer and attribute in step if either
		/// changes.
		/// </summary>
		private int _profession = (int)-2;
		[ProtoMember(4, IsRequired = false, Name = @"profession", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(-2)]
		public int profession
		{
			get { return _profession; }
			set { _profession = value; }
		}

		/// <summary>
		/// Required, so page 0 is written explicitly; no default or range is applied here.
		/// </summary>
		private int _page;
		[ProtoMember(5, IsRequired = true, Name = @"page", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int page
		{
			get { return _page; }
			set { _page = value; }
		}

		/// <summary>
		/// Like quality, -1 is omitted and reconstructed from the initializer; any other value,
		/// including 0, is written.
		/// </summary>
		private int _use_level = (int)-1;
		[ProtoMember(6, IsRequired = false, Name = @"use_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(-1)]
		public int use_level
		{
			get { return _use_level; }
			set { _use_level = value; }
		}

		private int _part = (int)-1;
		[ProtoMember(7, IsRequired = false, Name = @"part", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(-1)]
		public int part
		{
			get { return _part; }
			set { _part = value; }
		}

		/// <summary>
		/// The one optional filter whose default equals the int default, so removing its
		/// initializer would change nothing, unlike the -1 and -2 fields where it would.
		/// </summary>
		private int _order = (int)0;
		[ProtoMember(8, IsRequired = false, Name = @"order", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(0)]
		public int order
		{
			get { return _order; }
			set { _order = value; }
		}

		/// <summary>
		/// Omitted at -1 like use_level and part; a value of 0 here is written, taking one byte
		/// after the field key.
		/// </summary>
		private int _prefixe_level = (int)-1;
		[ProtoMember(9, IsRequired = false, Name = @"prefixe_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(-1)]
		public int prefixe_level
		{
			get { return _prefixe_level; }
			set { _prefixe_level = value; }
		}

		private ProtoBuf.IExtension extensionObject;
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}

	/// <summary>
	/// Declared in the order item_id, quantity, price but tagged 1, 3, 2. protobuf-net matches by
	/// tag, so moving declarations is harmless, whereas renumbering a tag changes the wire format.
	/// </summary>
	[ProtoContract(Name = @"C2SExchangeSell")]
	[global::System.Serializable]
	public class C2SExchangeSell : global::ProtoBuf.IExtensible
	{
		public C2SExchangeSell()
		{
		}

		private long _item_id;
		[ProtoMember(1, IsRequired = true, Name = @"item_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long item_id
		{
			get { return _item_id; }
			set { _item_id = value; }
		}

		/// <summary>
		/// A quantity of 1 is not written and comes back as 1 from the initializer; any other
		/// count, such as 5 or 0, is sent as a varint at tag 3.
		/// </summary>
		private int _quantity = (int)1;
		[ProtoMember(3, IsRequired = false, Name = @"quantity", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(1)]
		public int quantity
		{
			get { return _quantity; }
			set { _quantity = value; }
		}

		/// <summary>
		/// Required int at tag 2; a price of 0 is still sent because IsRequired forces it onto the
		/// wire.
		/// </summary>
		private int _price;
		[ProtoMember(2, IsRequired = true, Name = @"price", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int price
		{
			get { return _price; }
			set { _price = value; }
		}

		private ProtoBuf.IExtension extensionObject;
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}

	/// <summary>
	/// All three fields are required, so unlike C2SExchangeSell the quantity here is sent even when
	/// it is 1 or 0, and no initializer supplies a default.
	/// </summary>
	[ProtoContract(Name = @"C2SExchangeCancel")]
	[global::System.Serializable]
	public class C2SExchangeCancel : global::ProtoBuf.IExtensible
	{
		public C2SExchangeCancel()
		{
		}

		private long _exchange_id;
		[ProtoMember(1, IsRequired = true, Name = @"exchange_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long exchange_id
		{
			get { return _exchange_id; }
			set { _exchange_id = value; }
		}

		private int _item_index;
		[ProtoMember(2, IsRequired = true, Name = @"item_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int item_index
		{
			get { return _item_index; }
			set { _item_index = value; }
		}

		/// <summary>
		/// Required with no initializer; an unset quantity goes out as 0 rather than 1.
		/// </summary>
		private int _quantity;
		[ProtoMember(3, IsRequired = true, Name = @"quantity", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int quantity
		{
			get { return _quantity; }
			set { _quantity = value; }
		}

		private ProtoBuf.IExtension extensionObject;
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}


	/// <summary>
	/// boss_id and damage are both required 32-bit ints; nothing in the class limits their range,
	/// and a negative damage would occupy ten bytes under TwosComplement.
	/// </summary>
	[ProtoContract(Name = @"C2SGangBossDamage")]
	[global::System.Serializable]
	public class C2SGangBossDamage : global::ProtoBuf.IExtensible
	{
		public C2SGangBossDamage()
		{
		}

		private int _boss_id;
		[ProtoMember(1, IsRequired = true, Name = @"boss_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int boss_id
		{
			get { return _boss_id; }
			set { _boss_id = value; }
		}

		private int _damage;
		[ProtoMember(2, IsRequired = true, Name = @"damage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int damage
		{
			get { return _damage; }
			set { _damage = value; }
		}

		private ProtoBuf.IExtension extensionObject;
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}

	/// <summary>
	/// id at tag 1 and item_num at tag 2, both required ints, so a count of 0 is sent explicitly.
	/// </summary>
	[ProtoContract(Name = @"C2SEffectivelyBuy")]
	[global::System.Serializable]
	public class C2SEffectivelyBuy : global::ProtoBuf.IExtensible
	{
		public C2SEffectivelyBuy() { }

		private int _id;
		[ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int id
		{
			get { return _id; }
			set { _id = value; }
		}

		private int _item_num;
		[ProtoMember(2, IsRequired = true, Name = @"item_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int item_num
		{
			get { return _item_num; }
			set { _item_num = value; }
		}

		private ProtoBuf.IExtension extensionObject;
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}

	/// <summary>
	/// item_index and exchange_num are required ints with the same tag layout as C2SEffectivelyBuy,
	/// so equal values encode identically.
	/// </summary>
	[ProtoContract(Name = @"C2SGemExchange")]
	[global::System.Serializable]
	public class C2SGemExchange : global::ProtoBuf.IExtensible
	{
		public C2SGemExchange()
		{
		}

		private int _item_index;
		[ProtoMember(1, IsRequired = true, Name = @"item_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int item_index
		{
			get { return _item_index; }
			set { _item_index = value; }
		}

		private int _exchange_num;
		[ProtoMember(2, IsRequired = true, Name = @"exchange_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int exchange_num
		{
			get { return _exchange_num; }
			set { _exchange_num = value; }
		}

		private ProtoBuf.IExtension extensionObject;
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}

	/// <summary>
	/// quest_id and buy_id, both required ints at tags 1 and 2; each is written even when 0.
	/// </summary>
	[ProtoContract(Name = @"C2SDailyQuest")]
	[global::System.Serializable]
	public class C2SDailyQuest : global::ProtoBuf.IExtensible
	{
		public C2SDailyQuest() { }

		private int _quest_id;
		[ProtoMember(1, IsRequired = true, Name = @"quest_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int quest_id
		{
			get { return _quest_id; }
			set { _quest_id = value; }
		}

		private int _buy_id;
		[ProtoMember(2, IsRequired = true, Name = @"buy_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int buy_id
		{
			get { return _buy_id; }
			set { _buy_id = value; }
		}

		private ProtoBuf.IExtension extensionObject;
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}

	/// <summary>
	/// A required bool sits at tag 2 between two required ints, so a false isPassed is sent
	/// explicitly alongside scene_no and time_level.
	/// </summary>
	[ProtoContract(Name = @"C2SSceneThroughPassed")]
	[global::System.Serializable]
	public class C2SSceneThroughPassed : global::ProtoBuf.IExtensible
	{
		public C2SSceneThroughPassed()
		{

		}

		private int _scene_no;
		[ProtoMember(1, IsRequired = true, Name = @"scene_no", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int scene_no
		{
			get { return _scene_no; }
			set { _scene_no = value; }
		}

		private bool _isPassed;
		[ProtoMember(2, IsRequired = true, Name = @"isPassed", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool isPassed
		{
			get { return _isPassed; }
			set { _isPassed = value; }
		}

		private int _time_level;
		[ProtoMember(3, IsRequired = true, Name = @"time_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int time_level
		{
			get { return _time_level; }
			set { _time_level = value; }
		}

		private ProtoBuf.IExtension extensionObject;
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}

	/// <summary>
	/// Mixes widths: occupation is an int at tag 1 and gatewayid_born a long at tag 2, both written
	/// as varints.
	/// </summary>
	[ProtoContract(Name = @"C2SCreateRole")]
	[global::System.Serializable]
	public class C2SCreateRole : global::ProtoBuf.IExtensible
	{
		public C2SCreateRole()
		{
		}


		private int _occupation;
		[ProtoMember(1, IsRequired = true, Name = @"occupation", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int occupation
		{
			get { return _occupation; }
			set { _occupation = value; }
		}

		/// <summary>
		/// Large 64-bit values take up to ten varint bytes; the field is required, so 0 is sent
		/// too.
		/// </summary>
		private long _gatewayid_born;
		[ProtoMember(2, IsRequired = true, Name = @"gatewayid_born", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long gatewayid_born
		{
			get { return _gatewayid_born; }
			set { _gatewayid_born = value; }
		}
		private ProtoBuf.IExtension extensionObject;
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}

	/// <summary>
	/// killer_id and death_id are required longs at tags 1 and 2, the same layout as
	/// C2SGroupGamePlayerDead despite the different second name.
	/// </summary>
	[ProtoContract(Name = @"C2SRoomKillEnemy")]
	[global::System.Serializable]
	public class C2SRoomKillEnemy : global::ProtoBuf.IExtensible
	{
		public C2SRoomKillEnemy()
		{
		}
		private long _killer_id;
		[ProtoMember(1, IsRequired = true, Name = @"killer_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long killer_id
		{
			get { return _killer_id; }
			set { _killer_id = value; }
		}

		private long _death_id;
		[ProtoMember(2, IsRequired = true, Name = @"death_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long death_id
		{
			get { return _death_id; }
			set { _death_id = value; }
		}

		private ProtoBuf.IExtension extensionObject;
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}

	/// <summary>
	/// The only message here with a repeated field and no required ones; PBHeroTowerInfo is
	/// declared elsewhere and serialized as a nested message.
	/// </summary>
	[ProtoContract(Name = @"C2SHeroTowerInfo")]
	[global::System.Serializable]
	public class C2SHeroTowerInfo : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Created once and exposed without a setter; protobuf-net fills it by calling Add on the
		/// existing list during deserialization, so callers add entries rather than assigning a new
		/// list. An empty list writes nothing because repeated fields carry no count.
		/// </summary>
		private readonly global::System.Collections.Generic.List<PBHeroTowerInfo> _tower_info = new global::System.Collections.Generic.List<PBHeroTowerInfo>();
		public C2SHeroTowerInfo() { }

		[global::ProtoBuf.ProtoMember(1, Name = @"tower_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<PBHeroTowerInfo> tower_info
		{
			get { return _tower_info; }
		}
		private ProtoBuf.IExtension extensionObject;
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}

	/// <summary>
	/// scene_id and times are required ints; a times of 0 is sent explicitly and no range check is
	/// made here.
	/// </summary>
	[ProtoContract(Name = @"C2SConstellationMopUp")]
	[global::System.Serializable]
	public class C2SConstellationMopUp : global::ProtoBuf.IExtensible
	{
		public C2SConstellationMopUp()
		{
		}

		private int _scene_id;
		[ProtoMember(1, IsRequired = true, Name = @"scene_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int scene_id
		{
			get { return _scene_id; }
			set { _scene_id = value; }
		}

		private int _times;
		[ProtoMember(2, IsRequired = true, Name = @"times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int times
		{
			get { return _times; }
			set { _times = value; }
		}

		private ProtoBuf.IExtension extensionObject;
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}

	/// <summary>
	/// Both ids are required longs at tags 1 and 2, matching C2SRoomKillEnemy's encoding for equal
	/// values.
	/// </summary>
	[ProtoContract(Name = @"C2SGroupGamePlayerDead")]
	[global::System.Serializable]
	public class C2SGroupGamePlayerDead : global::ProtoBuf.IExtensible
	{
		public C2SGroupGamePlayerDead()
		{
		}
		private long _killer_id;
		[ProtoMember(1, IsRequired = true, Name = @"killer_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long killer_id
		{
			get { return _killer_id; }
			set { _killer_id = value; }
		}

		private long _dead_id;
		[ProtoMember(2, IsRequired = true, Name = @"dead_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long dead_id
		{
			get { return _dead_id; }
			set { _dead_id = value; }
		}

		private ProtoBuf.IExtension extensionObject;
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}
}
