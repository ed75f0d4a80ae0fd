/*
 * Plain data holders that protobuf-net maps to and from protocol buffer messages. Each class pairs
 * private backing fields with public properties tagged by ProtoMember numbers, and those numbers,
 * not the property names, decide the wire layout. Scalar fields marked IsRequired are always
 * written, while optional ones carry a zero DefaultValue that lets the serializer skip them when
 * they hold zero. Repeated fields are get-only lists created with the object, so deserialization
 * and callers fill them by adding elements. Several messages nest others, such as a rank message
 * wrapping a row list of row records. Every class also keeps an extension store so that fields
 * with undeclared tags survive a read and a rewrite.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;
namespace net_protocol {
  /// <summary>
  /// Three required scalars identify the member and the offset, followed by three optional counters
  /// that are sent only when they are nonzero.
  /// </summary>
  [Serializable, ProtoContract(Name=@"S2CGangMemberDonateData")]
  public class S2CGangMemberDonateData : IExtensible
  {

    private long _role_id;
    /// <summary>
    /// Tag 1 with TwosComplement makes role_id a plain varint. An id of 300 is written as the key
    /// byte plus the two bytes AC 02. A negative value always takes ten bytes, because the sign
    /// bits are not zig-zag folded.
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name=@"role_id", DataFormat = DataFormat.TwosComplement)]
    public long role_id
    {
      get { return _role_id; }
      set { _role_id = value; }
    }
    private string _role_name;
    /// <summary>
    /// This field has no initializer, so it stays null until a caller sets it or a reader fills it.
    /// The binary form carries only tag 2, so renaming the property leaves the wire format
    /// unchanged, while changing the tag number breaks agreement with the other side.
    /// </summary>
    [ProtoMember(2, IsRequired = true, Name=@"role_name", DataFormat = DataFormat.Default)]
    public string role_name
    {
      get { return _role_name; }
      set { _role_name = value; }
    }
    private int _offset;
    [ProtoMember(3, IsRequired = true, Name=@"offset", DataFormat = DataFormat.TwosComplement)]
    public int offset
    {
      get { return _offset; }
      set { _offset = value; }
    }
    private int _gang_exp = default(int);
    /// <summary>
    /// With IsRequired false and a DefaultValue of 0, the serializer leaves gang_exp out of the
    /// output when it is 0. A reader then keeps the 0 from the field initializer, so the receiver
    /// cannot tell a sent 0 from a field that was never sent.
    /// </summary>
    [DefaultValue(default(int))]
    [ProtoMember(4, IsRequired = false, Name=@"gang_exp", DataFormat = DataFormat.TwosComplement)]
    public int gang_exp
    {
      get { return _gang_exp; }
      set { _gang_exp = value; }
    }
    private int _member_contribute = default(int);
    /// <summary>
    /// The same zero-skipping rule applies here. The DefaultValue and the field initializer must
    /// stay equal. Otherwise an omitted field would read back as the initializer while the writer
    /// compared against a different value.
    /// </summary>
    [DefaultValue(default(int))]
    [ProtoMember(5, IsRequired = false, Name=@"member_contribute", DataFormat = DataFormat.TwosComplement)]
    public int member_contribute
    {
      get { return _member_contribute; }
      set { _member_contribute = value; }
    }
    private int _member_contribute_aggregate = default(int);
    [DefaultValue(default(int))]
    [ProtoMember(6, IsRequired = false, Name=@"member_contribute_aggregate", DataFormat = DataFormat.TwosComplement)]
    public int member_contribute_aggregate
    {
      get { return _member_contribute_aggregate; }
      set { _member_contribute_aggregate = value; }
    }
    /// <summary>
    /// This starts null and is filled lazily. It holds fields whose tags this class does not
    /// declare, so they are written back out when the object is serialized again.
    /// </summary>
    private IExtension extensionObject;
    /// <summary>
    /// Passing the field by ref lets the helper allocate the store on the first request when
    /// createIfMissing is true. When the store does not exist and createIfMissing is false, the
    /// helper returns null.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// This message carries a single repeated field whose elements are PlayerAttr messages.
  /// </summary>
  [Serializable, ProtoContract(Name=@"S2CRooomPlayerAttr")]
  public class S2CRooomPlayerAttr : IExtensible
  {
    /// <summary>
    /// The list is allocated with the object and is never replaced. protobuf-net fills it through
    /// the getter by adding each decoded element, so deserializing into an instance that already
    /// holds items appends to those items.
    /// </summary>
    private readonly List<PlayerAttr> _players = new List<PlayerAttr>();
    /// <summary>
    /// An empty list writes no bytes for tag 1. Reading a message without tag 1 leaves the list
    /// empty rather than null, so callers can iterate without a null check.
    /// </summary>
    [ProtoMember(1, Name=@"players", DataFormat = DataFormat.Default)]
    public List<PlayerAttr> players
    {
      get { return _players; }
    }
  
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [Serializable, ProtoContract(Name=@"S2CActivity")]
  public class S2CActivity : IExtensible
  {
    /// <summary>
    /// This field follows the same pattern: the get-only list grows by Add during decoding and is
    /// omitted from the output while it is empty.
    /// </summary>
    private readonly List<PBActivity> _activity = new List<PBActivity>();
    [ProtoMember(1, Name=@"activity", DataFormat = DataFormat.Default)]
    public List<PBActivity> activity
    {
      get { return _activity; }
    }
  
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Both ids are required ints, so they are written even when they are 0. Each value must fit in a
  /// signed 32-bit range, up to 2147483647.
  /// </summary>
  [Serializable, ProtoContract(Name=@"S2CActivityEnterScene")]
  public class S2CActivityEnterScene : IExtensible
  {

    private int _activity_id;
    [ProtoMember(1, IsRequired = true, Name=@"activity_id", DataFormat = DataFormat.TwosComplement)]
    public int activity_id
    {
      get { return _activity_id; }
      set { _activity_id = value; }
    }
    private int _scene_id;
    [ProtoMember(2, IsRequired = true, Name=@"scene_id", DataFormat = DataFormat.TwosComplement)]
    public int scene_id
    {
      get { return _scene_id; }
      set { _scene_id = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [Serializable, ProtoContract(Name=@"S2CActivityOutScene")]
  public class S2CActivityOutScene : IExtensible
  {
    /// <summary>
    /// Award entries decoded from repeated tag 1 are appended here in the order they appear on the
    /// wire.
    /// </summary>
    private readonly List<PBAward> _awards = new List<PBAward>();
    [ProtoMember(1, Name=@"awards", DataFormat = DataFormat.Default)]
    public List<PBAward> awards
    {
      get { return _awards; }
    }
  
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// This is a single donation record. S2CGangDonateList carries a repeated list of these records
  /// in its data field.
  /// </summary>
  [Serializable, ProtoContract(Name=@"S2CDonateData")]
  public class S2CDonateData : IExtensible
  {

    private long _role_id;
    [ProtoMember(1, IsRequired = true, Name=@"role_id", DataFormat = DataFormat.TwosComplement)]
    public long role_id
    {
      get { return _role_id; }
      set { _role_id = value; }
    }
    private string _role_name;
    [ProtoMember(2, IsRequired = true, Name=@"role_name", DataFormat = DataFormat.Default)]
    public string role_name
    {
      get { return _role_name; }
      set { _role_name = value; }
    }
    private long _gang_id;
    /// <summary>
    /// gang_id is a long, like role_id. An id above 2147483647 still round-trips here, but it would
    /// not fit the int fields elsewhere in this document.
    /// </summary>
    [ProtoMember(3, IsRequired = true, Name=@"gang_id", DataFormat = DataFormat.TwosComplement)]
    public long gang_id
    {
      get { return _gang_id; }
      set { _gang_id = value; }
    }
    private int _add_exp = default(int);
    [DefaultValue(default(int))]
    [ProtoMember(4, IsRequired = false, Name=@"add_exp", DataFormat = DataFormat.TwosComplement)]
    public int add_exp
    {
      get { return _add_exp; }
      set { _add_exp = value; }
    }
    /// <summary>
    /// addTime is optional with a zero default, so a record whose addTime is 0 goes out without tag
    /// 5 at all.
    /// </summary>
    private int _addTime = default(int);
    [DefaultValue(default(int))]
    [ProtoMember(5, IsRequired = false, Name=@"addTime", DataFormat = DataFormat.TwosComplement)]
    public int addTime
    {
      get { return _addTime; }
      set { _addTime = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [Serializable, ProtoContract(Name=@"S2CGangDonateList")]
  public class S2CGangDonateList : IExtensible
  {
    /// <summary>
    /// Each element is a full S2CDonateData. Its required fields are written inside a nested
    /// length-prefixed block for every entry.
    /// </summary>
    private readonly List<S2CDonateData> _data = new List<S2CDonateData>();
    [ProtoMember(1, Name=@"data", DataFormat = DataFormat.Default)]
    public List<S2CDonateData> data
    {
      get { return _data; }
    }
  
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// This record shares tags 1 to 3 with S2CDonateData, and their types match, so both messages
  /// encode those three fields the same way.
  /// </summary>
  [Serializable, ProtoContract(Name=@"S2CPrayData")]
  public class S2CPrayData : IExtensible
  {

    private long _role_id;
    [ProtoMember(1, IsRequired = true, Name=@"role_id", DataFormat = DataFormat.TwosComplement)]
    public long role_id
    {
      get { return _role_id; }
      set { _role_id = value; }
    }
    private string _role_name;
    [ProtoMember(2, IsRequired = true, Name=@"role_name", DataFormat = DataFormat.Default)]
    public string role_name
    {
      get { return _role_name; }
      set { _role_name = value; }
    }
    private long _gang_id;
    [ProtoMember(3, IsRequired = true, Name=@"gang_id", DataFormat = DataFormat.TwosComplement)]
    public long gang_id
    {
      get { return _gang_id; }
      set { _gang_id = value; }
    }
    private int _addTime = default(int);
    /// <summary>
    /// addTime uses tag 6, so a reader matches it only against tag 6. Tags 4 and 5 are not declared
    /// in this message, and an incoming field with either tag lands in the extension store instead
    /// of a property.
    /// </summary>
    [DefaultValue(default(int))]
    [ProtoMember(6, IsRequired = false, Name=@"addTime", DataFormat = DataFormat.TwosComplement)]
    public int addTime
    {
      get { return _addTime; }
      set { _addTime = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [Serializable, ProtoContract(Name=@"S2CGangPrayList")]
  public class S2CGangPrayList : IExtensible
  {
    /// <summary>
    /// Each element is an S2CPrayData record. Decoding appends one entry per occurrence of tag 1.
    /// </summary>
    private readonly List<S2CPrayData> _data = new List<S2CPrayData>();
    [ProtoMember(1, Name=@"data", DataFormat = DataFormat.Default)]
    public List<S2CPrayData> data
    {
      get { return _data; }
    }
  
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [Serializable, ProtoContract(Name=@"S2CFriendDetail")]
  public class S2CFriendDetail : IExtensible
  {

    /// <summary>
    /// This nested message is a settable reference that starts null. The sender assigns it, and a
    /// reader creates it when tag 1 is present.
    /// </summary>
    private PlayerBattleAttr _battleAttr;
    [ProtoMember(1, IsRequired = true, Name=@"battleAttr", DataFormat = DataFormat.Default)]
    public PlayerBattleAttr battleAttr
    {
      get { return _battleAttr; }
      set { _battleAttr = value; }
    }
    private int _vip_level;
    [ProtoMember(2, IsRequired = true, Name=@"vip_level", DataFormat = DataFormat.TwosComplement)]
    public int vip_level
    {
      get { return _vip_level; }
      set { _vip_level = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [Serializable, ProtoContract(Name=@"S2CGangMemberAttr")]
  public class S2CGangMemberAttr : IExtensible
  {

    private long _role_id;
    [ProtoMember(1, IsRequired = true, Name=@"role_id", DataFormat = DataFormat.TwosComplement)]
    public long role_id
    {
      get { return _role_id; }
      set { _role_id = value; }
    }
    /// <summary>
    /// contribution and contribution_aggregate both default to 0 and are dropped from the output
    /// when they are 0. A receiver therefore reads 0 for either the unchanged value or an actual
    /// zero.
    /// </summary>
    private int _contribution = default(int);
    [DefaultValue(default(int))]
    [ProtoMember(2, IsRequired = false, Name=@"contribution", DataFormat = DataFormat.TwosComplement)]
    public int contribution
    {
      get { return _contribution; }
      set { _contribution = value; }
    }
    private int _contribution_aggregate = default(int);
    [DefaultValue(default(int))]
    [ProtoMember(3, IsRequired = false, Name=@"contribution_aggregate", DataFormat = DataFormat.TwosComplement)]
    public int contribution_aggregate
    {
      get { return _contribution_aggregate; }
      set { _contribution_aggregate = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// This is one row of a ranking. Its four fields are all required, so every row carries its
  /// index, value, object id and name even when they are zero.
  /// </summary>
  [Serializable, ProtoContract(Name=@"S2CRankRowData")]
  public class S2CRankRowData : IExtensible
  {

    private int _rank_index;
    [ProtoMember(1, IsRequired = true, Name=@"rank_index", DataFormat = DataFormat.TwosComplement)]
    public int rank_index
    {
      get { return _rank_index; }
      set { _rank_index = value; }
    }
    private int _rank_value;
    [ProtoMember(2, IsRequired = true, Name=@"rank_value", DataFormat = DataFormat.TwosComplement)]
    public int rank_value
    {
      get { return _rank_value; }
      set { _rank_value = value; }
    }
    private long _obj_id;
    [ProtoMember(3, IsRequired = true, Name=@"obj_id", DataFormat = DataFormat.TwosComplement)]
    public long obj_id
    {
      get { return _obj_id; }
      set { _obj_id = value; }
    }
    private string _obj_name;
    [ProtoMember(4, IsRequired = true, Name=@"obj_name", DataFormat = DataFormat.Default)]
    public string obj_name
    {
      get { return _obj_name; }
      set { _obj_name = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [Serializable, ProtoContract(Name=@"S2CRankRowList")]
  public class S2CRankRowList : IExtensible
  {
    /// <summary>
    /// Rows keep their wire order. The code here does no sorting by rank_index, so the order seen
    /// by a reader is the order the sender added them.
    /// </summary>
    private readonly List<S2CRankRowData> _rank_rows = new List<S2CRankRowData>();
    [ProtoMember(1, Name=@"rank_rows", DataFormat = DataFormat.Default)]
    public List<S2CRankRowData> rank_rows
    {
      get { return _rank_rows; }
    }
  
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [Serializable, ProtoContract(Name=@"S2CRankData")]
  public class S2CRankData : IExtensible
  {

    /// <summary>
    /// Unlike the get-only lists, this nested message is a replaceable reference that starts null.
    /// A sender must assign an S2CRankRowList and fill its rank_rows, and a reader gets a new
    /// instance when tag 1 is present.
    /// </summary>
    private S2CRankRowList _rank_list;
    [ProtoMember(1, IsRequired = true, Name=@"rank_list", DataFormat = DataFormat.Default)]
    public S2CRankRowList rank_list
    {
      get { return _rank_list; }
      set { _rank_list = value; }
    }
    private int _rank_type;
    [ProtoMember(2, IsRequired = true, Name=@"rank_type", DataFormat = DataFormat.TwosComplement)]
    public int rank_type
    {
      get { return _rank_type; }
      set { _rank_type = value; }
    }
    private int _update_time;
    [ProtoMember(3, IsRequired = true, Name=@"update_time", DataFormat = DataFormat.TwosComplement)]
    public int update_time
    {
      get { return _update_time; }
      set { _update_time = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// This message wraps a full S2CRankData and adds the receiving role's own rank index and value,
  /// plus a second row list. Reaching the main rows takes three steps:
  /// rank_data.rank_list.rank_rows.
  /// </summary>
  [Serializable, ProtoContract(Name=@"S2CRankListWithRoleData")]
  public class S2CRankListWithRoleData : IExtensible
  {

    private S2CRankData _rank_data;
    [ProtoMember(1, IsRequired = true, Name=@"rank_data", DataFormat = DataFormat.Default)]
    public S2CRankData rank_data
    {
      get { return _rank_data; }
      set { _rank_data = value; }
    }
    private int _role_rank_index;
    [ProtoMember(2, IsRequired = true, Name=@"role_rank_index", DataFormat = DataFormat.TwosComplement)]
    public int role_rank_index
    {
      get { return _role_rank_index; }
      set { _role_rank_index = value; }
    }
    private int _role_rank_value;
    [ProtoMember(3, IsRequired = true, Name=@"role_rank_value", DataFormat = DataFormat.TwosComplement)]
    public int role_rank_value
    {
      get { return _role_rank_value; }
      set { _role_rank_value = value; }
    }
    private S2CRankRowList _rank_data_extra;
    /// <summary>
    /// This is the same type as rank_data.rank_list but a separate instance, so its rows are
    /// independent of the main rank rows. It also starts null until it is assigned or read.
    /// </summary>
    [ProtoMember(4, IsRequired = true, Name=@"rank_data_extra", DataFormat = DataFormat.Default)]
    public S2CRankRowList rank_data_extra
    {
      get { return _rank_data_extra; }
      set { _rank_data_extra = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// All seven fields are optional with a zero default. An instance left at all zeros serializes to
  /// no field bytes and reads back as the same all-zero object.
  /// </summary>
  [Serializable, ProtoContract(Name=@"S2CAuthurMap")]
  public class S2CAuthurMap : IExtensible
  {

    private int _awardId = default(int);
    [DefaultValue(default(int))]
    [ProtoMember(1, IsRequired = false, Name=@"awardId", DataFormat = DataFormat.TwosComplement)]
    public int awardId
    {
      get { return _awardId; }
      set { _awardId = value; }
    }
    private int _awardValue = default(int);
    [DefaultValue(default(int))]
    [ProtoMember(2, IsRequired = false, Name=@"awardValue", DataFormat = DataFormat.TwosComplement)]
    public int awardValue
    {
      get { return _awardValue; }
      set { _awardValue = value; }
    }
    private int _dam = default(int);
    [DefaultValue(default(int))]
    [ProtoMember(3, IsRequired = false, Name=@"dam", DataFormat = DataFormat.TwosComplement)]
    public int dam
    {
      get { return _dam; }
      set { _dam = value; }
    }
    private int _count = default(int);
    [DefaultValue(default(int))]
    [ProtoMember(4, IsRequired = false, Name=@"count", DataFormat = DataFormat.TwosComplement)]
    public int count
    {
      get { return _count; }
      set { _count = value; }
    }
    private int _buff = default(int);
    [DefaultValue(default(int))]
    [ProtoMember(5, IsRequired = false, Name=@"buff", DataFormat = DataFormat.TwosComplement)]
    public int buff
    {
      get { return _buff; }
      set { _buff = value; }
    }
    private int _buffAward = default(int);
    [DefaultValue(default(int))]
    [ProtoMember(6, IsRequired = false, Name=@"buffAward", DataFormat = DataFormat.TwosComplement)]
    public int buffAward
    {
      get { return _buffAward; }
      set { _buffAward = value; }
    }
    private int _endBatch = default(int);
    [DefaultValue(default(int))]
    [ProtoMember(7, IsRequired = false, Name=@"endBatch", DataFormat = DataFormat.TwosComplement)]
    public int endBatch
    {
      get { return _endBatch; }
      set { _endBatch = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Every field is an optional int defaulting to 0. isBigBoat is also an int rather than a bool,
  /// so any int value round-trips unchanged.
  /// </summary>
  [Serializable, ProtoContract(Name=@"S2CAuthurMapRecoveryNotify")]
  public class S2CAuthurMapRecoveryNotify : IExtensible
  {

    private int _position = default(int);
    [DefaultValue(default(int))]
    [ProtoMember(1, IsRequired = false, Name=@"position", DataFormat = DataFormat.TwosComplement)]
    public int position
    {
      get { return _position; }
      set { _position = value; }
    }
    private int _life = default(int);
    [DefaultValue(default(int))]
    [ProtoMember(2, IsRequired = false, Name=@"life", DataFormat = DataFormat.TwosComplement)]
    public int life
    {
      get { return _life; }
      set { _life = value; }
    }
    private int _buff = default(int);
    [DefaultValue(default(int))]
    [ProtoMember(3, IsRequired = false, Name=@"buff", DataFormat = DataFormat.TwosComplement)]
    public int buff
    {
      get { return _buff; }
      set { _buff = value; }
    }
    private int _recovery = default(int);
    [DefaultValue(default(int))]
    [ProtoMember(4, IsRequired = false, Name=@"recovery", DataFormat = DataFormat.TwosComplement)]
    public int recovery
    {
      get { return _recovery; }
      set { _recovery = value; }
    }
    private int _isBigBoat = default(int);
    [DefaultValue(default(int))]
    [ProtoMember(5, IsRequired = false, Name=@"isBigBoat", DataFormat = DataFormat.TwosComplement)]
    public int isBigBoat
    {
      get { return _isBigBoat; }
      set { _isBigBoat = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [Serializable, ProtoContract(Name=@"S2CAppliedGangDataRow")]
  public class S2CAppliedGangDataRow : IExtensible
  {

    /// <summary>
    /// gang_id is required and written even when it is 0, while add_time is omitted when it is 0.
    /// </summary>
    private long _gang_id;
    [ProtoMember(1, IsRequired = true, Name=@"gang_id", DataFormat = DataFormat.TwosComplement)]
    public long gang_id
    {
      get { return _gang_id; }
      set { _gang_id = value; }
    }
    private int _add_time = default(int);
    [DefaultValue(default(int))]
    [ProtoMember(2, IsRequired = false, Name=@"add_time", DataFormat = DataFormat.TwosComplement)]
    public int add_time
    {
      get { return _add_time; }
      set { _add_time = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [Serializable, ProtoContract(Name=@"S2CAppliedGangDataList")]
  public class S2CAppliedGangDataList : IExtensible
  {
    /// <summary>
    /// Each entry is an S2CAppliedGangDataRow, appended during decoding in wire order.
    /// </summary>
    private readonly List<S2CAppliedGangDataRow> _gangData = new List<S2CAppliedGangDataRow>();
    [ProtoMember(1, Name=@"gangData", DataFormat = DataFormat.Default)]
    public List<S2CAppliedGangDataRow> gangData
    {
      get { return _gangData; }
    }
  
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [Serializable, ProtoContract(Name=@"S2CGangListData")]
  public class S2CGangListData : IExtensible
  {

    /// <summary>
    /// Both members of this class are nested message references that start null. A sender must
    /// assign both before they can be written.
    /// </summary>
    private S2CGangList _ganglist;
    [ProtoMember(1, IsRequired = true, Name=@"ganglist", DataFormat = DataFormat.Default)]
    public S2CGangList ganglist
    {
      get { return _ganglist; }
      set { _ganglist = value; }
    }
    private S2CAppliedGangDataList _member_applied_gang_list;
    [ProtoMember(2, IsRequired = true, Name=@"member_applied_gang_list", DataFormat = DataFormat.Default)]
    public S2CAppliedGangDataList member_applied_gang_list
    {
      get { return _member_applied_gang_list; }
      set { _member_applied_gang_list = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [Serializable, ProtoContract(Name=@"S2CActivityItemQueryResult")]
  public class S2CActivityItemQueryResult : IExtensible
  {

    /// <summary>
    /// activity_id is a long here, while S2CActivityEnterScene carries its activity_id as an int. A
    /// value above 2147483647 fits in this message but not in that one.
    /// </summary>
    private long _activity_id;
    [ProtoMember(1, IsRequired = true, Name=@"activity_id", DataFormat = DataFormat.TwosComplement)]
    public long activity_id
    {
      get { return _activity_id; }
      set { _activity_id = value; }
    }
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
    private long _begin_time = default(long);
    /// <summary>
    /// begin_time and end_time are optional longs defaulting to 0. When either one is 0 it is left
    /// out of the output, and the reader keeps the 0 from the initializer.
    /// </summary>
    [DefaultValue(default(long))]
    [ProtoMember(4, IsRequired = false, Name=@"begin_time", DataFormat = DataFormat.TwosComplement)]
    public long begin_time
    {
      get { return _begin_time; }
      set { _begin_time = value; }
    }
    private long _end_time = default(long);
    [DefaultValue(default(long))]
    [ProtoMember(5, IsRequired = false, Name=@"end_time", DataFormat = DataFormat.TwosComplement)]
    public long end_time
    {
      get { return _end_time; }
      set { _end_time = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [Serializable, ProtoContract(Name=@"S2CAuthurMapAward")]
  public class S2CAuthurMapAward : IExtensible
  {

    /// <summary>
    /// Both fields are required ints, so an award always carries an id and a count, including a
    /// count of 0.
    /// </summary>
    private int _item_id;
    [ProtoMember(1, IsRequired = true, Name=@"item_id", DataFormat = DataFormat.TwosComplement)]
    public int item_id
    {
      get { return _item_id; }
      set { _item_id = value; }
    }
    private int _item_count;
    [ProtoMember(2, IsRequired = true, Name=@"item_count", DataFormat = DataFormat.TwosComplement)]
    public int item_count
    {
      get { return _item_count; }
      set { _item_count = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [Serializable, ProtoContract(Name=@"S2CActivityItemQueryResultList")]
  public class S2CActivityItemQueryResultList : IExtensible
  {
    /// <summary>
    /// Each element is an S2CActivityItemQueryResult. An empty list sends nothing and still reads
    /// back as an empty list, not null.
    /// </summary>
    private readonly List<S2CActivityItemQueryResult> _row = new List<S2CActivityItemQueryResult>();
    [ProtoMember(1, Name=@"row", DataFormat = DataFormat.Default)]
    public List<S2CActivityItemQueryResult> row
    {
      get { return _row; }
    }
  
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
