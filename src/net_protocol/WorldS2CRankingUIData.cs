/*
 * Defines the ranking UI payload as one protobuf-net message. It nests two PlayerAttr values, a
 * repeated list of WorldS2CWarAttr and a WorldS2CRank scoreboard, alongside state, countdown,
 * group and order ints. oppo_attr is the only non-list member that may be absent.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;


namespace net_protocol {
[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"WorldS2CRankingUIData")]
  public class WorldS2CRankingUIData : global::ProtoBuf.IExtensible

  {
    public WorldS2CRankingUIData() {}	/// <summary>
        /// 当前状态
        /// </summary>
    private int _state;
		    /// <summary>
        /// 相关倒计时
        /// </summary>
    private int _countdown;
		    /// <summary>
        /// 己方信息
        /// </summary>
    private PlayerAttr _player_attr;
		    /// <summary>
        /// 对手信息
        /// </summary>
    private PlayerAttr _oppo_attr;
		/// <summary>
		/// Readonly and never null; decoding appends each received tag-5 element to this list
		/// through the getter.
		/// </summary>
		private readonly List<WorldS2CWarAttr> _worldwar_attr = new List<WorldS2CWarAttr>();
    /// <summary>
    /// Same name and type as WorldS2CWarAttr.ranking_game_group, but the two are separate values
    /// and nothing keeps them in step.
    /// </summary>
    private int _ranking_game_group;
		    /// <summary>
        /// 当前赛程
        /// </summary>
    private int _curr_order;
		    /// <summary>
        /// 排行榜，按战区排列，每榜前10名
        /// </summary>
    private WorldS2CRank _score_rank;

    /// <summary>
    /// state and countdown are required varints, so they are always written, even when 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1,IsRequired=true, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int state
    {
      get { return _state; }
      set { _state = value; }
    }
    [global::ProtoBuf.ProtoMember(2,IsRequired=true, Name=@"countdown", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int countdown
    {
      get { return _countdown; }
      set { _countdown = value; }
    }
    [global::ProtoBuf.ProtoMember(3,IsRequired=true, Name=@"player_attr", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public PlayerAttr player_attr
    {
      get { return _player_attr; }
      set { _player_attr = value; }
    }
    /// <summary>
    /// DefaultValue(null) together with IsRequired=false means a null oppo_attr writes nothing. A
    /// message without tag 4 decodes with oppo_attr left null, so readers must check for null.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(null)]
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"oppo_attr", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public PlayerAttr oppo_attr
    {
      get { return _oppo_attr; }
      set { _oppo_attr = value; }
    }
  [global::ProtoBuf.ProtoMember(5, Name=@"worldwar_attr", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<WorldS2CWarAttr> worldwar_attr
    {
      get { return _worldwar_attr; }
    }
  [global::ProtoBuf.ProtoMember(6,IsRequired=true, Name=@"ranking_game_group", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ranking_game_group
    {
      get { return _ranking_game_group; }
      set { _ranking_game_group = value; }
    }
    [global::ProtoBuf.ProtoMember(7,IsRequired=true, Name=@"curr_order", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int curr_order
    {
      get { return _curr_order; }
      set { _curr_order = value; }
    }
    /// <summary>
    /// Embeds a whole WorldS2CRank, so its rows and self fields travel nested inside tag 8 of this
    /// message.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8,IsRequired=true, Name=@"score_rank", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public WorldS2CRank score_rank
    {
      get { return _score_rank; }
      set { _score_rank = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
