/*
 * Defines the score UI payload: one WorldS2CWarAttr for the player, a WorldS2CRank scoreboard, and
 * a repeated list of WorldS2CFightResult entries, all carried as nested protobuf-net messages.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;


namespace net_protocol {
[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"WorldS2CScoreUIData")]
  public class WorldS2CScoreUIData : global::ProtoBuf.IExtensible

  {
    public WorldS2CScoreUIData() {}	/// <summary>
        /// 玩家角色信息
        /// </summary>
    private WorldS2CWarAttr _worldwar_attr;
		    /// <summary>
        /// 排行榜
        /// </summary>
    private WorldS2CRank _score_rank;
		    /// <summary>
        /// 战斗过的最新场次结果，对手名、图标...
        /// </summary>
    private readonly List<WorldS2CFightResult> _fight_history = new List<WorldS2CFightResult>();

    /// <summary>
    /// worldwar_attr and score_rank are required nested messages, written under tags 1 and 2.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1,IsRequired=true, Name=@"worldwar_attr", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public WorldS2CWarAttr worldwar_attr
    {
      get { return _worldwar_attr; }
      set { _worldwar_attr = value; }
    }
    [global::ProtoBuf.ProtoMember(2,IsRequired=true, Name=@"score_rank", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public WorldS2CRank score_rank
    {
      get { return _score_rank; }
      set { _score_rank = value; }
    }
  [global::ProtoBuf.ProtoMember(3, Name=@"fight_history", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<WorldS2CFightResult> fight_history
    {
      get { return _fight_history; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
