/*
 * Defines the ranking messages. WorldS2CRankRow is one ranked entry. WorldS2CRank groups a top
 * list, the caller's side list and the caller's own index and value. WorldS2cTitleRank attaches
 * rows to an integer title, and WorldS2cTitleRankList wraps several of those. WorldS2CRankRow is
 * reused as the element type in both WorldS2CRank and WorldS2cTitleRank, so changing its field
 * numbers changes the wire layout of both.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;


namespace net_protocol {
/// <summary>
/// rank_index and rank_value are independent ints; nothing here checks that rows arrive sorted or
/// that indexes are unique.
/// </summary>
[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"WorldS2CRankRow")]
  public class WorldS2CRankRow : global::ProtoBuf.IExtensible

  {
    public WorldS2CRankRow() {}	/// <summary>
        /// 排名
        /// </summary>
    private int _rank_index;
		    /// <summary>
        /// 排行榜的信息值，如战力/积分...
        /// </summary>
    private int _rank_value;
		    /// <summary>
        /// 玩家Id
        /// </summary>
    private long _obj_id;
		    /// <summary>
        /// 玩家名字
        /// </summary>
    private string _obj_name;


    [global::ProtoBuf.ProtoMember(1,IsRequired=true, Name=@"rank_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rank_index
    {
      get { return _rank_index; }
      set { _rank_index = value; }
    }
    [global::ProtoBuf.ProtoMember(2,IsRequired=true, Name=@"rank_value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rank_value
    {
      get { return _rank_value; }
      set { _rank_value = value; }
    }
    /// <summary>
    /// obj_id is a 64-bit varint, so ids beyond int range survive; a negative id takes ten bytes
    /// under TwosComplement.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3,IsRequired=true, Name=@"obj_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long obj_id
    {
      get { return _obj_id; }
      set { _obj_id = value; }
    }
    /// <summary>
    /// Strings are written as UTF-8 with a length prefix under tag 4, so the format itself puts no
    /// fixed limit on name length.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4,IsRequired=true, Name=@"obj_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string obj_name
    {
      get { return _obj_name; }
      set { _obj_name = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}


namespace net_protocol {
[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"WorldS2CRank")]
  public class WorldS2CRank : global::ProtoBuf.IExtensible

  {
    public WorldS2CRank() {}	/// <summary>
        /// 排行榜前10名，
        /// </summary>
    private readonly List<WorldS2CRankRow> _rank_top10 = new List<WorldS2CRankRow>();
	/// <summary>
        /// 己方榜单
        /// </summary>
    private readonly List<WorldS2CRankRow> _rank_self = new List<WorldS2CRankRow>();
	    /// <summary>
        /// 自己的排名
        /// </summary>
    private int _self_index;
		    /// <summary>
        /// 自己的排行榜信息值，如战力/积分...
        /// </summary>
    private int _self_value;

    /// <summary>
    /// The list enforces no size: however many rows are received are appended, and the top-10 count
    /// named in the field comment is not checked by this code.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"rank_top10", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<WorldS2CRankRow> rank_top10
    {
      get { return _rank_top10; }
    }
  [global::ProtoBuf.ProtoMember(2, Name=@"rank_self", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<WorldS2CRankRow> rank_self
    {
      get { return _rank_self; }
    }
  /// <summary>
  /// Required, so self_index and self_value are always written, even as 0, whether or not rank_self
  /// has entries.
  /// </summary>
  [global::ProtoBuf.ProtoMember(3,IsRequired=true, Name=@"self_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int self_index
    {
      get { return _self_index; }
      set { _self_index = value; }
    }
    [global::ProtoBuf.ProtoMember(4,IsRequired=true, Name=@"self_value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int self_value
    {
      get { return _self_value; }
      set { _self_value = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}


namespace net_protocol {
/// <summary>
/// Pairs an integer title with its own rows. title is field 1 even though its backing field is
/// declared after _rows, because tag numbers, not declaration order, fix the wire layout.
/// </summary>
[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"WorldS2cTitleRank")]
  public class WorldS2cTitleRank : global::ProtoBuf.IExtensible

  {
    public WorldS2cTitleRank() {}
    private readonly List<WorldS2CRankRow> _rows = new List<WorldS2CRankRow>();
    private int _title;

    [global::ProtoBuf.ProtoMember(1,IsRequired=true, Name=@"title", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int title
    {
      get { return _title; }
      set { _title = value; }
    }
    /// <summary>
    /// rows is optional on the wire, so a title with no rows serializes as just the title varint;
    /// for example, title 3 becomes the two bytes 0x08 0x03.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"rows", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<WorldS2CRankRow> rows
    {
      get { return _rows; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}


namespace net_protocol {
[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"WorldS2cTitleRankList")]
  public class WorldS2cTitleRankList : global::ProtoBuf.IExtensible

  {
    public WorldS2cTitleRankList() {}
    /// <summary>
    /// Each element of ranks is a full WorldS2cTitleRank, so the list is a series of
    /// length-prefixed messages under tag 1, each carrying its own rows.
    /// </summary>
    private readonly List<WorldS2cTitleRank> _ranks = new List<WorldS2cTitleRank>();

    [global::ProtoBuf.ProtoMember(1, Name=@"ranks", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<WorldS2cTitleRank> ranks
    {
      get { return _ranks; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
