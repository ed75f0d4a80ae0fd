/*
 * Declares protobuf-net data contracts: each class is a set of properties whose ProtoMember tag,
 * DataFormat and IsRequired settings decide how it is written to and read from the protocol buffer
 * wire format, and none holds logic of its own. The classes nest, so one serialize or deserialize
 * call walks a whole tree. A roulette display carries roulette entries, a level list carries
 * level-award groups, and a union carries member, application and donation records. Every class
 * keeps an extension object, so fields with tags it does not declare survive a read and are
 * written back. No call order is needed: an instance is filled by setters or by the serializer,
 * then handed over whole.
 */
using System.Collections.Generic;

namespace net_protocol {
  /// <summary>
  /// Three required ints. Because each is IsRequired, a zero is still written, so a reader sees the
  /// field even when its value is 0. TwosComplement is plain varint encoding: a value of 5 costs
  /// one byte after its key, while any negative value is sign-extended to 64 bits and costs ten
  /// bytes.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "S2CEnchantAttr")]
  public class S2CEnchantAttr : global::ProtoBuf.IExtensible {
    private int _process;
    /// <summary>
    /// The tag number, here 1, identifies the field on the wire, not the property name. Renaming
    /// the property leaves the bytes unchanged, but changing the number breaks every peer still
    /// using the old one.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "process", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int process {
      get { return this._process; }
      set { this._process = value; }
    }
    private int _enchantPower;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = "enchantPower", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int enchantPower {
      get { return this._enchantPower; }
      set { this._enchantPower = value; }
    }
    private int _type;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = "type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type {
      get { return this._type; }
      set { this._type = value; }
    }
    /// <summary>
    /// Starts null. GetExtensionObject only creates it when called with createIfMissing true, which
    /// the serializer does when it meets a tag this class does not declare. Unknown fields are then
    /// stored here rather than dropped.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Explicit interface implementation, so it is reachable only through an IExtensible reference.
    /// The field is passed by ref so the helper can store a newly created extension object in it.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
  }
  /// <summary>
  /// Required scalars plus a repeated list of S2CRoulette entries at tag 3. On the wire the list
  /// becomes one length-prefixed sub-message per element, all under tag 3, in list order.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "S2CRouletteShow")]
  public class S2CRouletteShow : global::ProtoBuf.IExtensible {
    private int _pos;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "pos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int pos {
      get { return this._pos; }
      set { this._pos = value; }
    }
    private int _score;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = "score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int score {
      get { return this._score; }
      set { this._score = value; }
    }
    /// <summary>
    /// Readonly and getter-only, so the serializer cannot replace the list and instead adds decoded
    /// entries to this instance. Reading into an object that already holds entries therefore
    /// appends after them. An empty list writes nothing, and a reader then gets an empty list,
    /// never null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<S2CRoulette> _itemList = new global::System.Collections.Generic.List<S2CRoulette>();
    [global::ProtoBuf.ProtoMember(3, Name = "itemList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<S2CRoulette> itemList {
      get { return this._itemList; }
    }

    private int _freeTime;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = "freeTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int freeTime {
      get { return this._freeTime; }
      set { this._freeTime = value; }
    }
    private int _maxPayTime;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = "maxPayTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int maxPayTime {
      get { return this._maxPayTime; }
      set { this._maxPayTime = value; }
    }
    private int _cost;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = "cost", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int cost {
      get { return this._cost; }
      set { this._cost = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Element type of S2CRouletteShow.itemList, so it is always written nested inside that message.
  /// Required ints and two optional strings are mixed, and only the strings can be left off the
  /// wire.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "S2CRoulette")]
  public class S2CRoulette : global::ProtoBuf.IExtensible {
    private int _pos;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "pos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int pos {
      get { return this._pos; }
      set { this._pos = value; }
    }
    private int _itemId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = "itemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int itemId {
      get { return this._itemId; }
      set { this._itemId = value; }
    }
    private int _count;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = "count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int count {
      get { return this._count; }
      set { this._count = value; }
    }
    /// <summary>
    /// Initialized to empty and marked DefaultValue("") with IsRequired false. An empty name is not
    /// written at all, and a message without tag 4 leaves it as the empty initializer rather than
    /// null.
    /// </summary>
    private string _name = string.Empty;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = "name", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
    public string name {
      get { return this._name; }
      set { this._name = value; }
    }
    /// <summary>
    /// Same rule as name: only a non-empty string reaches the wire. For example "" costs zero
    /// bytes, while "ab" costs one key byte, one length byte and two UTF-8 bytes.
    /// </summary>
    private string _des = string.Empty;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = "des", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
    public string des {
      get { return this._des; }
      set { this._des = value; }
    }
    private int _type;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = "type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type {
      get { return this._type; }
      set { this._type = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Two required positions, an optional flag, a required int and a repeated PBAward list. Among
  /// the scalars, only back is optional.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "S2CRouletteBuy")]
  public class S2CRouletteBuy : global::ProtoBuf.IExtensible {
    private int _posEnd;
    /// <summary>
    /// Tag 1 goes to posEnd and tag 2 to posStart, the reverse of what the names might suggest.
    /// Peers match by number, so swapping these tags would silently swap the two positions.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "posEnd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int posEnd {
      get { return this._posEnd; }
      set { this._posEnd = value; }
    }
    private int _posStart;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = "posStart", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int posStart {
      get { return this._posStart; }
      set { this._posStart = value; }
    }
    /// <summary>
    /// DefaultValue(false) with IsRequired false means false is never sent, and only true costs
    /// bytes: a key plus a one-byte varint 1. A reader that finds no tag 3 keeps the false
    /// initializer, so an absent flag and a false flag cannot be told apart.
    /// </summary>
    private bool _back = false;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = "back", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(false)]
    public bool back {
      get { return this._back; }
      set { this._back = value; }
    }
    private int _direct;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = "direct", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int direct {
      get { return this._direct; }
      set { this._direct = value; }
    }
    /// <summary>
    /// Same append-into-existing-list rule as itemList. Each PBAward is written as its own nested
    /// message under tag 5.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBAward> _awardList = new global::System.Collections.Generic.List<PBAward>();
    [global::ProtoBuf.ProtoMember(5, Name = "awardList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBAward> awardList {
      get { return this._awardList; }
    }
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }

  }

  /// <summary>
  /// A single repeated field and no scalars. With an empty award list and no extension data, an
  /// instance encodes to zero bytes.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "S2CRouletteawardLog")]
  public class S2CRouletteawardLog : global::ProtoBuf.IExtensible {
    private readonly global::System.Collections.Generic.List<PBAward> _award = new global::System.Collections.Generic.List<PBAward>();
    [global::ProtoBuf.ProtoMember(1, Name = "award", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBAward> award {
      get { return this._award; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
  }

  /// <summary>
  /// An award list plus two required ints. It is the element type of S2CRouletteLevels.awards, so
  /// every instance on the wire sits inside a length-prefixed sub-message.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "S2CRouletteLevelAwards")]
  public class S2CRouletteLevelAwards : global::ProtoBuf.IExtensible {
    private readonly global::System.Collections.Generic.List<PBAward> _awards = new global::System.Collections.Generic.List<PBAward>();
    [global::ProtoBuf.ProtoMember(1, Name = "awards", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBAward> awards {
      get { return this._awards; }
    }

    private int _level;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = "level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level {
      get { return this._level; }
      set { this._level = value; }
    }
    private int _status;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = "status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int status {
      get { return this._status; }
      set { this._status = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Two levels of nesting: each S2CRouletteLevelAwards element is a length-prefixed sub-message,
  /// and each PBAward inside it is another. An outer length prefix depends on the encoded size of
  /// everything beneath it.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "S2CRouletteLevels")]
  public class S2CRouletteLevels : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Shares the name awards with S2CRouletteLevelAwards.awards but holds a different element
    /// type. Tag numbers are scoped per message, so both using tag 1 does not clash.
    /// </summary>
    private readonly global::System.Collections.Generic.List<S2CRouletteLevelAwards> _awards = new global::System.Collections.Generic.List<S2CRouletteLevelAwards>();
    [global::ProtoBuf.ProtoMember(1, Name = "awards", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<S2CRouletteLevelAwards> awards {
      get { return this._awards; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
  }

  /// <summary>
  /// A required Kingdom paired with an optional Union. Only the union may be missing from the wire.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "S2CKingLand")]
  public class S2CKingLand : global::ProtoBuf.IExtensible {
    /// <summary>
    /// No initializer, so it stays null until a setter or the serializer assigns it. IsRequired
    /// marks it as always expected in the message.
    /// </summary>
    private Kingdom _kingdom;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "kingdom", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Kingdom kingdom {
      get { return this._kingdom; }
      set { this._kingdom = value; }
    }
    private Union _union;
    /// <summary>
    /// DefaultValue(null) with IsRequired false: a null union is left out. A message without tag 2
    /// deserializes with union still null, so code reading it must check for null before touching
    /// its members.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = "union", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
    public Union union {
      get { return this._union; }
      set { this._union = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Scalar kingdom data, an optional king id and name, and two repeated knight fields. It appears
  /// nested as S2CKingLand.kingdom.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "Kingdom")]
  public class Kingdom : global::ProtoBuf.IExtensible {
    private int _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id {
      get { return this._id; }
      set { this._id = value; }
    }
    /// <summary>
    /// Unlike the optional strings, this required string has no initializer and starts null. The
    /// same holds for every required string in Union, UnionMember, UnionApply and UnionDonate.
    /// </summary>
    private string _name;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = "name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string name {
      get { return this._name; }
      set { this._name = value; }
    }
    private int _stone;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = "stone", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int stone {
      get { return this._stone; }
      set { this._stone = value; }
    }
    private int _wood;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = "wood", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int wood {
      get { return this._wood; }
      set { this._wood = value; }
    }
    private long _king_role_id;
    /// <summary>
    /// DefaultValue(default(long)) is 0. A zero id is not sent, and an absent tag 5 reads back as
    /// 0, so an id of 0 looks the same as no id.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = "king_role_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(long))]
    public long king_role_id {
      get { return this._king_role_id; }
      set { this._king_role_id = value; }
    }
    private string _king_role_name = string.Empty;
    /// <summary>
    /// Optional like king_role_id. An empty name is skipped and an absent one reads back as "",
    /// never null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = "king_role_name", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
    public string king_role_name {
      get { return this._king_role_name; }
      set { this._king_role_name = value; }
    }
    /// <summary>
    /// Longs use varint encoding: an id up to 127 takes one byte and 128 takes two. The list is not
    /// marked packed, so each id is written under its own key.
    /// </summary>
    private readonly global::System.Collections.Generic.List<long> _knight_role_id = new global::System.Collections.Generic.List<long>();
    [global::ProtoBuf.ProtoMember(7, Name = "knight_role_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<long> knight_role_id {
      get { return this._knight_role_id; }
    }
  
    /// <summary>
    /// A separate repeated field from knight_role_id. Nothing in this class ties an index in one
    /// list to the same index in the other or keeps their counts equal.
    /// </summary>
    private readonly global::System.Collections.Generic.List<string> _knight_role_name = new global::System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMember(8, Name = "knight_role_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> knight_role_name {
      get { return this._knight_role_name; }
    }
  
    private int _national_flag;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name = "national_flag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int national_flag {
      get { return this._national_flag; }
      set { this._national_flag = value; }
    }
    private int _grow_step;
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name = "grow_step", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int grow_step {
      get { return this._grow_step; }
      set { this._grow_step = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
  }

  /// <summary>
  /// The largest contract here: fourteen required fields (tags 1 to 12, 16 and 17) and three
  /// repeated lists at tags 13 to 15. It appears alone in S2CKingUnion and S2CKingLand and as list
  /// elements in S2CKingUnionList.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "Union")]
  public class Union : global::ProtoBuf.IExtensible {
    private int _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id {
      get { return this._id; }
      set { this._id = value; }
    }
    private string _name;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = "name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string name {
      get { return this._name; }
      set { this._name = value; }
    }
    private int _prestige;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = "prestige", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int prestige {
      get { return this._prestige; }
      set { this._prestige = value; }
    }
    private int _kingdom_id;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = "kingdom_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int kingdom_id {
      get { return this._kingdom_id; }
      set { this._kingdom_id = value; }
    }
    private long _leader_role_id;
    /// <summary>
    /// A long, so it is encoded as a 64-bit varint. Ids beyond the int range still fit, at up to
    /// ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = "leader_role_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long leader_role_id {
      get { return this._leader_role_id; }
      set { this._leader_role_id = value; }
    }
    private string _leader_role_name;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = "leader_role_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string leader_role_name {
      get { return this._leader_role_name; }
      set { this._leader_role_name = value; }
    }
    private long _leader_gang_id;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = "leader_gang_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long leader_gang_id {
      get { return this._leader_gang_id; }
      set { this._leader_gang_id = value; }
    }
    private string _leader_gang_name;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = "leader_gang_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string leader_gang_name {
      get { return this._leader_gang_name; }
      set { this._leader_gang_name = value; }
    }
    private int _money;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name = "money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int money {
      get { return this._money; }
      set { this._money = value; }
    }
    /// <summary>
    /// Sent as its own number. Nothing here checks memberNum against memberLimit or against
    /// unionMember.Count; each value is written exactly as set.
    /// </summary>
    private int _memberNum;
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name = "memberNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int memberNum {
      get { return this._memberNum; }
      set { this._memberNum = value; }
    }
    private int _memberLimit;
    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name = "memberLimit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int memberLimit {
      get { return this._memberLimit; }
      set { this._memberLimit = value; }
    }
    private int _add_time;
    [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name = "add_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int add_time {
      get { return this._add_time; }
      set { this._add_time = value; }
    }
    /// <summary>
    /// One of three getter-only lists in Union. All three follow the append-on-read rule, and each
    /// element is a nested message.
    /// </summary>
    private readonly global::System.Collections.Generic.List<UnionMember> _unionMember = new global::System.Collections.Generic.List<UnionMember>();
    [global::ProtoBuf.ProtoMember(13, Name = "unionMember", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<UnionMember> unionMember {
      get { return this._unionMember; }
    }
  
    private readonly global::System.Collections.Generic.List<UnionApply> _unionApply = new global::System.Collections.Generic.List<UnionApply>();
    [global::ProtoBuf.ProtoMember(14, Name = "unionApply", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<UnionApply> unionApply {
      get { return this._unionApply; }
    }
  
    private readonly global::System.Collections.Generic.List<UnionDonate> _unionDonate = new global::System.Collections.Generic.List<UnionDonate>();
    [global::ProtoBuf.ProtoMember(15, Name = "unionDonate", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<UnionDonate> unionDonate {
      get { return this._unionDonate; }
    }
  
    private string _intro;
    /// <summary>
    /// Tag 16 follows the three list tags. Only the number's uniqueness within Union matters on the
    /// wire, not where the property is declared.
    /// </summary>
    [global::ProtoBuf.ProtoMember(16, IsRequired = true, Name = "intro", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string intro {
      get { return this._intro; }
      set { this._intro = value; }
    }
    private bool _isApply;
    /// <summary>
    /// A required bool, so false is still written as a key plus a varint 0. This differs from the
    /// optional back flag in S2CRouletteBuy, which drops false.
    /// </summary>
    [global::ProtoBuf.ProtoMember(17, IsRequired = true, Name = "isApply", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isApply {
      get { return this._isApply; }
      set { this._isApply = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Element type of Union.unionMember. It carries its own union_id, which this code does not
  /// compare with the enclosing Union.id.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "UnionMember")]
  public class UnionMember : global::ProtoBuf.IExtensible {
    private long _gang_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "gang_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long gang_id {
      get { return this._gang_id; }
      set { this._gang_id = value; }
    }
    private string _gang_name;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = "gang_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string gang_name {
      get { return this._gang_name; }
      set { this._gang_name = value; }
    }
    private int _union_id;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = "union_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int union_id {
      get { return this._union_id; }
      set { this._union_id = value; }
    }
    private int _union_job;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = "union_job", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int union_job {
      get { return this._union_job; }
      set { this._union_job = value; }
    }
    private int _prestige;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = "prestige", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int prestige {
      get { return this._prestige; }
      set { this._prestige = value; }
    }
    private int _contribution;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = "contribution", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int contribution {
      get { return this._contribution; }
      set { this._contribution = value; }
    }
    private string _server_name;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = "server_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string server_name {
      get { return this._server_name; }
      set { this._server_name = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Used both as an element of Union.unionApply and as the single payload of S2CKingApplyUnion.
  /// The same bytes decode the same way in either place.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "UnionApply")]
  public class UnionApply : global::ProtoBuf.IExtensible {
    private int _union_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "union_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int union_id {
      get { return this._union_id; }
      set { this._union_id = value; }
    }
    private long _gang_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = "gang_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long gang_id {
      get { return this._gang_id; }
      set { this._gang_id = value; }
    }
    private string _gang_name;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = "gang_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string gang_name {
      get { return this._gang_name; }
      set { this._gang_name = value; }
    }
    private int _gang_level;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = "gang_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int gang_level {
      get { return this._gang_level; }
      set { this._gang_level = value; }
    }
    private int _gang_prestige;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = "gang_prestige", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int gang_prestige {
      get { return this._gang_prestige; }
      set { this._gang_prestige = value; }
    }
    private string _server_name;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = "server_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string server_name {
      get { return this._server_name; }
      set { this._server_name = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }

  }

  /// <summary>
  /// Element of Union.unionDonate. The amount is a plain int, so a negative amount is accepted here
  /// and costs ten bytes on the wire.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "UnionDonate")]
  public class UnionDonate : global::ProtoBuf.IExtensible {
    private int _union_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "union_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int union_id {
      get { return this._union_id; }
      set { this._union_id = value; }
    }
    private long _gang_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = "gang_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long gang_id {
      get { return this._gang_id; }
      set { this._gang_id = value; }
    }
    private string _gang_name;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = "gang_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string gang_name {
      get { return this._gang_name; }
      set { this._gang_name = value; }
    }
    private int _amount;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = "amount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int amount {
      get { return this._amount; }
      set { this._amount = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
  }

  /// <summary>
  /// A page number plus a list of full Union records. Each record carries its own member,
  /// application and donation lists, so the encoded size grows with every nested list of every
  /// union on the page.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "S2CKingUnionList")]
  public class S2CKingUnionList : global::ProtoBuf.IExtensible {
    private int _page;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "page", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int page {
      get { return this._page; }
      set { this._page = value; }
    }
    private readonly global::System.Collections.Generic.List<Union> _unionList = new global::System.Collections.Generic.List<Union>();
    [global::ProtoBuf.ProtoMember(2, Name = "unionList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<Union> unionList {
      get { return this._unionList; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
  }

  /// <summary>
  /// A single required Union. In S2CKingLand, by contrast, the union is optional and may be null.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "S2CKingUnion")]
  public class S2CKingUnion : global::ProtoBuf.IExtensible {
    private Union _union;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "union", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Union union {
      get { return this._union; }
      set { this._union = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Wraps one required UnionApply as a nested message at tag 1. Its fields are read through the
  /// unionApply property.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "S2CKingApplyUnion")]
  public class S2CKingApplyUnion : global::ProtoBuf.IExtensible {
    private UnionApply _unionApply;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "unionApply", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public UnionApply unionApply {
      get { return this._unionApply; }
      set { this._unionApply = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
  }

  /// <summary>
  /// The same two fields and tags as S2CKingApplyUnionRefuse, so the bytes of one decode cleanly as
  /// the other. Only the type the reader chooses tells them apart.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "S2CKingApplyUnionAccept")]
  public class S2CKingApplyUnionAccept : global::ProtoBuf.IExtensible {
    private int _union_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "union_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int union_id {
      get { return this._union_id; }
      set { this._union_id = value; }
    }
    private long _gang_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = "gang_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long gang_id {
      get { return this._gang_id; }
      set { this._gang_id = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }

  }
  
  /// <summary>
  /// Layout mirrors S2CKingApplyUnionAccept exactly. For example, a union_id of 3 and a gang_id of
  /// 300 encode as 08 03 10 AC 02 in either class.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "S2CKingApplyUnionRefuse")]
  public class S2CKingApplyUnionRefuse : global::ProtoBuf.IExtensible {
    private int _union_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "union_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int union_id {
      get { return this._union_id; }
      set { this._union_id = value; }
    }
    private long _gang_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = "gang_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long gang_id {
      get { return this._gang_id; }
      set { this._gang_id = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }

  }
}
