/*
 * Defines one protobuf-net message holding a player's war-area state: area id, score and streak,
 * ranking-game group, position, order, status, win and fail counts, plus a nested PlayerAttr. All
 * ten members are marked required, so every one is written each time, zeros included.
 */
using System;
using ProtoBuf;


namespace net_protocol {
[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"WorldS2CWarAttr")]
  public class WorldS2CWarAttr : global::ProtoBuf.IExtensible

  {
    public WorldS2CWarAttr() {}	/// <summary>
        /// 战区Id，1檀，2苒，3乾，4离
        /// </summary>
    private int _war_area_id;
		    /// <summary>
        /// 战区积分
        /// </summary>
    private int _score;
		    /// <summary>
        /// 战区积分加成，连胜次数
        /// </summary>
    private int _score_game_winner_streak;
    /// <summary>
    /// Has no field comment of its own. It is a separate value from
    /// WorldS2CRankingUIData.ranking_game_group and is set independently.
    /// </summary>
    private int _ranking_game_group;
		    /// <summary>
        /// 位置
        /// </summary>
    private int _ranking_game_position;
		    /// <summary>
        /// 战斗顺序
        /// </summary>
    private int _ranking_game_order;
		    /// <summary>
        /// 当前排位赛战斗结果，0失败；1进行中；2胜；3淘汰
        /// </summary>
    private int _ranking_game_status;
		    /// <summary>
        /// 排位赛胜利次数
        /// </summary>
    private int _ranking_game_win;
		    /// <summary>
        /// 排位赛失败次数
        /// </summary>
    private int _ranking_game_fail;
		    /// <summary>
        /// 目前的玩家属性 
        /// </summary>
    private PlayerAttr _playerAttr;


    /// <summary>
    /// war_area_id is a plain int; the four ids listed in its comment are not checked, so any value
    /// decodes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1,IsRequired=true, Name=@"war_area_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int war_area_id
    {
      get { return _war_area_id; }
      set { _war_area_id = value; }
    }
    /// <summary>
    /// Ints use varint encoding, so their size grows with magnitude. A score of 300 becomes 0xAC
    /// 0x02 after the 0x10 tag, while a negative score under TwosComplement takes ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2,IsRequired=true, Name=@"score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int score
    {
      get { return _score; }
      set { _score = value; }
    }
    [global::ProtoBuf.ProtoMember(3,IsRequired=true, Name=@"score_game_winner_streak", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int score_game_winner_streak
    {
      get { return _score_game_winner_streak; }
      set { _score_game_winner_streak = value; }
    }
    [global::ProtoBuf.ProtoMember(4,IsRequired=true, Name=@"ranking_game_group", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ranking_game_group
    {
      get { return _ranking_game_group; }
      set { _ranking_game_group = value; }
    }
    [global::ProtoBuf.ProtoMember(5,IsRequired=true, Name=@"ranking_game_position", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ranking_game_position
    {
      get { return _ranking_game_position; }
      set { _ranking_game_position = value; }
    }
    [global::ProtoBuf.ProtoMember(6,IsRequired=true, Name=@"ranking_game_order", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ranking_game_order
    {
      get { return _ranking_game_order; }
      set { _ranking_game_order = value; }
    }
    /// <summary>
    /// The status codes 0 to 3 are a convention only; the property accepts and transmits any int.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7,IsRequired=true, Name=@"ranking_game_status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ranking_game_status
    {
      get { return _ranking_game_status; }
      set { _ranking_game_status = value; }
    }
    /// <summary>
    /// ranking_game_win and ranking_game_fail are stored separately; no total or ratio is derived
    /// here.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8,IsRequired=true, Name=@"ranking_game_win", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ranking_game_win
    {
      get { return _ranking_game_win; }
      set { _ranking_game_win = value; }
    }
    [global::ProtoBuf.ProtoMember(9,IsRequired=true, Name=@"ranking_game_fail", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ranking_game_fail
    {
      get { return _ranking_game_fail; }
      set { _ranking_game_fail = value; }
    }
    /// <summary>
    /// Field 10 still gets a one-byte tag, (10 &lt;&lt; 3) | 2 = 0x52, because every tag up to 15
    /// fits in one byte. PlayerAttr follows it as a length-prefixed message.
    /// </summary>
    [global::ProtoBuf.ProtoMember(10,IsRequired=true, Name=@"playerAttr", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public PlayerAttr playerAttr
    {
      get { return _playerAttr; }
      set { _playerAttr = value; }
    }
    /// <summary>
    /// Holds fields received under tags this class does not declare. GetExtensionObject creates it
    /// only when createIfMissing is true, so it stays null until something asks for it to be
    /// created.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
