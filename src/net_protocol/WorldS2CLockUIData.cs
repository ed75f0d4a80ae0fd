/*
 * Defines two protobuf-net messages for a locked-UI payload. WorldS2CLockUIData holds a role id, a
 * countdown, two award flags and a repeated list of WorldS2CStatues. Each WorldS2CStatues nests a
 * PlayerAttr with an area and a ranking. Both types only store values; nothing here validates
 * them.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;


namespace net_protocol {
/// <summary>
/// In this document this type is used only as the element type of WorldS2CLockUIData.statues. The
/// numbers 1 to 3 in its ProtoMember attributes, not the property names, identify fields on the
/// wire, so changing them breaks decoding on the other side.
/// </summary>
[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"WorldS2CStatues")]
  public class WorldS2CStatues : global::ProtoBuf.IExtensible

  {
    public WorldS2CStatues() {}	/// <summary>
        /// 战神玩家属性
        /// </summary>
    private PlayerAttr _playerAttr;
		    /// <summary>
        /// 战区
        /// </summary>
    private int _war_area;
		    /// <summary>
        /// 战区排名
        /// </summary>
    private int _ranking;


    /// <summary>
    /// Encoded as a length-prefixed embedded message under tag 1, so the PlayerAttr contract
    /// governs its inner layout.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1,IsRequired=true, Name=@"playerAttr", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public PlayerAttr playerAttr
    {
      get { return _playerAttr; }
      set { _playerAttr = value; }
    }
    [global::ProtoBuf.ProtoMember(2,IsRequired=true, Name=@"war_area", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int war_area
    {
      get { return _war_area; }
      set { _war_area = value; }
    }
    [global::ProtoBuf.ProtoMember(3,IsRequired=true, Name=@"ranking", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ranking
    {
      get { return _ranking; }
      set { _ranking = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}


namespace net_protocol {
[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"WorldS2CLockUIData")]
  public class WorldS2CLockUIData : global::ProtoBuf.IExtensible

  {
    public WorldS2CLockUIData() {}	/// <summary>
        /// 角色Id
        /// </summary>
    private long _role_id;
		    /// <summary>
        /// 倒计时
        /// </summary>
    private int _open_countdown;
		/// <summary>
		/// Readonly and created up front, so statues is never null. protobuf-net decodes repeated
		/// field 3 by appending to this instance through the getter, which is why the property has
		/// no setter.
		/// </summary>
		private readonly List<WorldS2CStatues> _statues = new List<WorldS2CStatues>();
		    /// <summary>
        /// 可领助威奖励标志
        /// </summary>
    private int _can_support_award;
		    /// <summary>
        /// 可领排名奖励标志
        /// </summary>
    private int _can_rank_award;


    [global::ProtoBuf.ProtoMember(1,IsRequired=true, Name=@"role_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long role_id
    {
      get { return _role_id; }
      set { _role_id = value; }
    }
    [global::ProtoBuf.ProtoMember(2,IsRequired=true, Name=@"open_countdown", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int open_countdown
    {
      get { return _open_countdown; }
      set { _open_countdown = value; }
    }
    /// <summary>
    /// Not marked required, so an empty list writes no bytes. Each element is written as its own
    /// tag-3 entry rather than packed.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name=@"statues", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<WorldS2CStatues> statues
    {
      get { return _statues; }
    }
  /// <summary>
  /// Sent as a plain varint int, not a bool, so nothing restricts it to 0 or 1.
  /// </summary>
  [global::ProtoBuf.ProtoMember(4,IsRequired=true, Name=@"can_support_award", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int can_support_award
    {
      get { return _can_support_award; }
      set { _can_support_award = value; }
    }
    [global::ProtoBuf.ProtoMember(5,IsRequired=true, Name=@"can_rank_award", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int can_rank_award
    {
      get { return _can_rank_award; }
      set { _can_rank_award = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
