/*
 * Declares message contracts that protobuf-net turns into bytes and back, with each class a set of
 * properties over private fields. The ProtoMember tag numbers and DataFormat values fix the wire
 * layout, so changing a tag or a format breaks peers built against the current layout, while
 * renaming a property does not. Several classes nest others: the two consume-rank messages hold
 * lists of WorldS2CRankData, the title-award list holds WorldS2CTitleAwardData, and other messages
 * embed PlayerAttr, S2CRoomPlayers, PBWorldRankAwardConf or PBAward. No class holds logic or
 * shared state beyond its accessors and an extension store that keeps tags the class does not
 * declare. Callers set fields and hand the object to the serializer, or read fields after
 * deserializing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;
using ProtoBuf.Meta;
namespace net_protocol
{
    /// <summary>
    /// Carries an int state plus up to three optional sub-messages; any sub-message left null is
    /// skipped on write and reads back as null when its tag is absent.
    /// </summary>
    [Serializable, ProtoContract(Name = @"WorldS2CChangeUIData")]
    public class WorldS2CChangeUIData : IExtensible
    {
        /// <summary>
        /// Being required, state is written even when it is 0, so a reader always gets a value for
        /// tag 1.
        /// </summary>
        private int _state;
        /// <summary>
        /// TwosComplement writes a plain varint: 5 takes one byte, 300 takes two, and any negative
        /// value takes ten because it is sign-extended to 64 bits first.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"state", DataFormat = DataFormat.TwosComplement)]
        public int state
        {
            get { return _state; }
            set { _state = value; }
        }
        /// <summary>
        /// The null initializer matches DefaultValue(null), so an unset lock_data is omitted, and
        /// input without tag 2 leaves it null rather than an empty object.
        /// </summary>
        private WorldS2CLockUIData _lock_data = null;
        [DefaultValue(null)]
        [ProtoMember(2, IsRequired = false, Name = @"lock_data", DataFormat = DataFormat.Default)]
        public WorldS2CLockUIData lock_data
        {
            get { return _lock_data; }
            set { _lock_data = value; }
        }
        /// <summary>
        /// Tags 3 and 4 follow the same rule as lock_data, so a reader must null-check score_data
        /// and ranking_data before using them.
        /// </summary>
        private WorldS2CScoreUIData _score_data = null;
        [DefaultValue(null)]
        [ProtoMember(3, IsRequired = false, Name = @"score_data", DataFormat = DataFormat.Default)]
        public WorldS2CScoreUIData score_data
        {
            get { return _score_data; }
            set { _score_data = value; }
        }
        private WorldS2CRankingUIData _ranking_data = null;
        [DefaultValue(null)]
        [ProtoMember(4, IsRequired = false, Name = @"ranking_data", DataFormat = DataFormat.Default)]
        public WorldS2CRankingUIData ranking_data
        {
            get { return _ranking_data; }
            set { _ranking_data = value; }
        }
        /// <summary>
        /// Holds fields whose tags this class does not declare, so data from a wider contract
        /// survives a read and is written back out; it stays null until something asks for it with
        /// createIfMissing true.
        /// </summary>
        private IExtension extensionObject;
        /// <summary>
        /// The explicit interface implementation keeps this hook off the public surface; the helper
        /// creates the store through the ref only when it is missing and createIfMissing is true,
        /// and otherwise returns what is there, possibly null.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// One row of a ranking; all five fields are required, so every row on the wire carries each of
    /// them, even the zero values.
    /// </summary>
    [Serializable, ProtoContract(Name = @"WorldS2CRankData")]
    public class WorldS2CRankData : IExtensible
    {
        private string _uname;
        [ProtoMember(1, IsRequired = true, Name = @"uname", DataFormat = DataFormat.Default)]
        public string uname
        {
            get { return _uname; }
            set { _uname = value; }
        }
        private string _servername;
        [ProtoMember(2, IsRequired = true, Name = @"servername", DataFormat = DataFormat.Default)]
        public string servername
        {
            get { return _servername; }
            set { _servername = value; }
        }
        /// <summary>
        /// FixedSize on a float selects the fixed32 wire type, so amount always costs four bytes
        /// whatever its value.
        /// </summary>
        private float _amount;
        [ProtoMember(3, IsRequired = true, Name = @"amount", DataFormat = DataFormat.FixedSize)]
        public float amount
        {
            get { return _amount; }
            set { _amount = value; }
        }
        /// <summary>
        /// roleid and svrid are 64-bit varints: an id of 1 costs one byte, a negative id ten.
        /// </summary>
        private long _roleid;
        [ProtoMember(4, IsRequired = true, Name = @"roleid", DataFormat = DataFormat.TwosComplement)]
        public long roleid
        {
            get { return _roleid; }
            set { _roleid = value; }
        }
        private long _svrid;
        [ProtoMember(5, IsRequired = true, Name = @"svrid", DataFormat = DataFormat.TwosComplement)]
        public long svrid
        {
            get { return _svrid; }
            set { _svrid = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"WorldS2CConsumeRank")]
    public class WorldS2CConsumeRank : IExtensible
    {
        /// <summary>
        /// The list is readonly with only a getter, so it is never null and the serializer fills it
        /// in place on read, appending rows in wire order; an empty list writes nothing, and each
        /// row goes out as its own length-prefixed tag 1 entry.
        /// </summary>
        private readonly List<WorldS2CRankData> _ranklist = new List<WorldS2CRankData>();
        [ProtoMember(1, Name = @"ranklist", DataFormat = DataFormat.Default)]
        public List<WorldS2CRankData> ranklist
        {
            get { return _ranklist; }
        }

        private float _lim;
        [ProtoMember(2, IsRequired = true, Name = @"lim", DataFormat = DataFormat.FixedSize)]
        public float lim
        {
            get { return _lim; }
            set { _lim = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Tags 1 and 2 match WorldS2CConsumeRank in type and format, so these bytes read as
    /// WorldS2CConsumeRank yield ranklist and lim, while status, awardconf and actid land in that
    /// object's extension store.
    /// </summary>
    [Serializable, ProtoContract(Name = @"WorldS2CConsumeRankAll")]
    public class WorldS2CConsumeRankAll : IExtensible
    {
        private readonly List<WorldS2CRankData> _ranklist = new List<WorldS2CRankData>();
        [ProtoMember(1, Name = @"ranklist", DataFormat = DataFormat.Default)]
        public List<WorldS2CRankData> ranklist
        {
            get { return _ranklist; }
        }

        private float _lim;
        [ProtoMember(2, IsRequired = true, Name = @"lim", DataFormat = DataFormat.FixedSize)]
        public float lim
        {
            get { return _lim; }
            set { _lim = value; }
        }
        private int _status;
        [ProtoMember(3, IsRequired = true, Name = @"status", DataFormat = DataFormat.TwosComplement)]
        public int status
        {
            get { return _status; }
            set { _status = value; }
        }
        /// <summary>
        /// Has no initializer, so a new instance holds null here until assigned; when set, it is
        /// written as a nested length-prefixed message under tag 4.
        /// </summary>
        private PBWorldRankAwardConf _awardconf;
        [ProtoMember(4, IsRequired = true, Name = @"awardconf", DataFormat = DataFormat.Default)]
        public PBWorldRankAwardConf awardconf
        {
            get { return _awardconf; }
            set { _awardconf = value; }
        }

        private int _actid;
        [ProtoMember(5, IsRequired = true, Name = @"actid", DataFormat = DataFormat.TwosComplement)]
        public int actid
        {
            get { return _actid; }
            set { _actid = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Five required ints, all written every time, so a zero status or lastRankPoint still appears
    /// on the wire as a two-byte field.
    /// </summary>
    [Serializable, ProtoContract(Name = @"WorldS2CConsumeStep")]
    public class WorldS2CConsumeStep : IExtensible
    {
        private int _step;
        [ProtoMember(1, IsRequired = true, Name = @"step", DataFormat = DataFormat.TwosComplement)]
        public int step
        {
            get { return _step; }
            set { _step = value; }
        }
        private int _rankidx;
        [ProtoMember(2, IsRequired = true, Name = @"rankidx", DataFormat = DataFormat.TwosComplement)]
        public int rankidx
        {
            get { return _rankidx; }
            set { _rankidx = value; }
        }
        private int _hastime;
        [ProtoMember(3, IsRequired = true, Name = @"hastime", DataFormat = DataFormat.TwosComplement)]
        public int hastime
        {
            get { return _hastime; }
            set { _hastime = value; }
        }
        private int _status;
        [ProtoMember(4, IsRequired = true, Name = @"status", DataFormat = DataFormat.TwosComplement)]
        public int status
        {
            get { return _status; }
            set { _status = value; }
        }
        private int _lastRankPoint;
        [ProtoMember(5, IsRequired = true, Name = @"lastRankPoint", DataFormat = DataFormat.TwosComplement)]
        public int lastRankPoint
        {
            get { return _lastRankPoint; }
            set { _lastRankPoint = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Shares step and rankidx at tags 1 and 2 with WorldS2CConsumeStep, but here tag 3 is a 64-bit
    /// roleid and tag 4 is code rather than status.
    /// </summary>
    [Serializable, ProtoContract(Name = @"WorldS2CConsumeStepAward")]
    public class WorldS2CConsumeStepAward : IExtensible
    {
        private int _step;
        [ProtoMember(1, IsRequired = true, Name = @"step", DataFormat = DataFormat.TwosComplement)]
        public int step
        {
            get { return _step; }
            set { _step = value; }
        }
        private int _rankidx;
        [ProtoMember(2, IsRequired = true, Name = @"rankidx", DataFormat = DataFormat.TwosComplement)]
        public int rankidx
        {
            get { return _rankidx; }
            set { _rankidx = value; }
        }
        private long _roleid;
        [ProtoMember(3, IsRequired = true, Name = @"roleid", DataFormat = DataFormat.TwosComplement)]
        public long roleid
        {
            get { return _roleid; }
            set { _roleid = value; }
        }
        private int _code;
        [ProtoMember(4, IsRequired = true, Name = @"code", DataFormat = DataFormat.TwosComplement)]
        public int code
        {
            get { return _code; }
            set { _code = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// countdown is always sent; the two sides and their win counts are optional and omitted when
    /// null or 0.
    /// </summary>
    [Serializable, ProtoContract(Name = @"WorldS2CRankingReady")]
    public class WorldS2CRankingReady : IExtensible
    {
        private int _countdown;
        [ProtoMember(1, IsRequired = true, Name = @"countdown", DataFormat = DataFormat.TwosComplement)]
        public int countdown
        {
            get { return _countdown; }
            set { _countdown = value; }
        }
        private PlayerAttr _left = null;
        [DefaultValue(null)]
        [ProtoMember(2, IsRequired = false, Name = @"left", DataFormat = DataFormat.Default)]
        public PlayerAttr left
        {
            get { return _left; }
            set { _left = value; }
        }
        /// <summary>
        /// The (int)0 initializer and DefaultValue(0) must stay equal: a zero count is left off the
        /// wire and a missing tag 3 reads back as the initializer, so with an initializer of 5 a
        /// sent 0 would arrive as 5.
        /// </summary>
        private int _left_win_num = (int)0;
        [DefaultValue(0)]
        [ProtoMember(3, IsRequired = false, Name = @"left_win_num", DataFormat = DataFormat.TwosComplement)]
        public int left_win_num
        {
            get { return _left_win_num; }
            set { _left_win_num = value; }
        }
        private PlayerAttr _right = null;
        [DefaultValue(null)]
        [ProtoMember(4, IsRequired = false, Name = @"right", DataFormat = DataFormat.Default)]
        public PlayerAttr right
        {
            get { return _right; }
            set { _right = value; }
        }
        private int _right_win_num = (int)0;
        [DefaultValue(0)]
        [ProtoMember(5, IsRequired = false, Name = @"right_win_num", DataFormat = DataFormat.TwosComplement)]
        public int right_win_num
        {
            get { return _right_win_num; }
            set { _right_win_num = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// left1 and right1 are required while left2 and right2 are skipped when null, so a message
    /// with only the first slot on each side set reads back with both second slots null.
    /// </summary>
    [Serializable, ProtoContract(Name = @"WorldS2CFight")]
    public class WorldS2CFight : IExtensible
    {
        private int _kind;
        [ProtoMember(1, IsRequired = true, Name = @"kind", DataFormat = DataFormat.TwosComplement)]
        public int kind
        {
            get { return _kind; }
            set { _kind = value; }
        }
        /// <summary>
        /// No initializer, so left1 is null on a new instance until assigned, as right1 is.
        /// </summary>
        private PlayerAttr _left1;
        [ProtoMember(2, IsRequired = true, Name = @"left1", DataFormat = DataFormat.Default)]
        public PlayerAttr left1
        {
            get { return _left1; }
            set { _left1 = value; }
        }
        private PlayerAttr _left2 = null;
        [DefaultValue(null)]
        [ProtoMember(3, IsRequired = false, Name = @"left2", DataFormat = DataFormat.Default)]
        public PlayerAttr left2
        {
            get { return _left2; }
            set { _left2 = value; }
        }
        private PlayerAttr _right1;
        [ProtoMember(4, IsRequired = true, Name = @"right1", DataFormat = DataFormat.Default)]
        public PlayerAttr right1
        {
            get { return _right1; }
            set { _right1 = value; }
        }
        private PlayerAttr _right2 = null;
        [DefaultValue(null)]
        [ProtoMember(5, IsRequired = false, Name = @"right2", DataFormat = DataFormat.Default)]
        public PlayerAttr right2
        {
            get { return _right2; }
            set { _right2 = value; }
        }
        /// <summary>
        /// scene is tag 6 and is written even when it is 0.
        /// </summary>
        private int _scene;
        [ProtoMember(6, IsRequired = true, Name = @"scene", DataFormat = DataFormat.TwosComplement)]
        public int scene
        {
            get { return _scene; }
            set { _scene = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// All four fields are required; players is the only nested message, starts null on a new
    /// instance, and goes out length-prefixed under tag 4.
    /// </summary>
    [Serializable, ProtoContract(Name = @"WORLDS2CEnterPvpRoom")]
    public class WORLDS2CEnterPvpRoom : IExtensible
    {
        private long _roleid;
        [ProtoMember(1, IsRequired = true, Name = @"roleid", DataFormat = DataFormat.TwosComplement)]
        public long roleid
        {
            get { return _roleid; }
            set { _roleid = value; }
        }
        private int _scene;
        [ProtoMember(2, IsRequired = true, Name = @"scene", DataFormat = DataFormat.TwosComplement)]
        public int scene
        {
            get { return _scene; }
            set { _scene = value; }
        }
        private int _roomType;
        [ProtoMember(3, IsRequired = true, Name = @"roomType", DataFormat = DataFormat.TwosComplement)]
        public int roomType
        {
            get { return _roomType; }
            set { _roomType = value; }
        }
        private S2CRoomPlayers _players;
        [ProtoMember(4, IsRequired = true, Name = @"players", DataFormat = DataFormat.Default)]
        public S2CRoomPlayers players
        {
            get { return _players; }
            set { _players = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// 发送广播给多个玩家
    /// </summary>
    [Serializable, ProtoContract(Name = @"WorldS2CBroadcast")]
    public class WorldS2CBroadcast : IExtensible
    {
        /// <summary>
        /// Not packed, so each id is written as its own tag 1 varint: ids 7, 8 and 9 take six
        /// bytes, one key byte and one value byte each, and an empty list sends nothing.
        /// </summary>
        private readonly List<long> _role_id = new List<long>();
        [ProtoMember(1, Name = @"role_id", DataFormat = DataFormat.TwosComplement)]
        public List<long> role_id
        {
            get { return _role_id; }
        }

        /// <summary>
        /// Required, so a command of 0 is still written and a reader can tell it apart from a
        /// missing field only by its own convention.
        /// </summary>
        private int _logic_cmd;
        [ProtoMember(2, IsRequired = true, Name = @"logic_cmd", DataFormat = DataFormat.TwosComplement)]
        public int logic_cmd
        {
            get { return _logic_cmd; }
            set { _logic_cmd = value; }
        }
        /// <summary>
        /// The serializer treats data as opaque length-prefixed bytes: a 200-byte payload costs 203
        /// bytes, one key byte, a two-byte length because 200 is above 127, then the payload.
        /// </summary>
        private byte[] _data;
        [ProtoMember(3, IsRequired = true, Name = @"data", DataFormat = DataFormat.Default)]
        public byte[] data
        {
            get { return _data; }
            set { _data = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Uses the same tag 1 repeated long as WorldS2CBroadcast, so broadcast bytes read as this type
    /// yield just the id list, with logic_cmd and data kept in the extension store.
    /// </summary>
    [Serializable, ProtoContract(Name = @"WorldS2CRoleIds")]
    public class WorldS2CRoleIds : IExtensible
    {
        private readonly List<long> _role_id = new List<long>();
        [ProtoMember(1, Name = @"role_id", DataFormat = DataFormat.TwosComplement)]
        public List<long> role_id
        {
            get { return _role_id; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Three required ints, each written even when it is 0.
    /// </summary>
    [Serializable, ProtoContract(Name = @"WorldS2CRankingGameAward")]
    public class WorldS2CRankingGameAward : IExtensible
    {
        private int _worldwar_id;
        [ProtoMember(1, IsRequired = true, Name = @"worldwar_id", DataFormat = DataFormat.TwosComplement)]
        public int worldwar_id
        {
            get { return _worldwar_id; }
            set { _worldwar_id = value; }
        }
        private int _war_area;
        [ProtoMember(2, IsRequired = true, Name = @"war_area", DataFormat = DataFormat.TwosComplement)]
        public int war_area
        {
            get { return _war_area; }
            set { _war_area = value; }
        }
        private int _turn;
        [ProtoMember(3, IsRequired = true, Name = @"turn", DataFormat = DataFormat.TwosComplement)]
        public int turn
        {
            get { return _turn; }
            set { _turn = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// One entry per role; all four fields are required, and role_id and gateway_id are 64-bit
    /// varints, so a negative value costs ten bytes.
    /// </summary>
    [Serializable, ProtoContract(Name = @"WorldS2CTitleAwardData")]
    public class WorldS2CTitleAwardData : IExtensible
    {
        private long _role_id;
        [ProtoMember(1, IsRequired = true, Name = @"role_id", DataFormat = DataFormat.TwosComplement)]
        public long role_id
        {
            get { return _role_id; }
            set { _role_id = value; }
        }
        private int _war_area;
        [ProtoMember(2, IsRequired = true, Name = @"war_area", DataFormat = DataFormat.TwosComplement)]
        public int war_area
        {
            get { return _war_area; }
            set { _war_area = value; }
        }
        private int _rank_level;
        [ProtoMember(3, IsRequired = true, Name = @"rank_level", DataFormat = DataFormat.TwosComplement)]
        public int rank_level
        {
            get { return _rank_level; }
            set { _rank_level = value; }
        }
        private long _gateway_id;
        [ProtoMember(4, IsRequired = true, Name = @"gateway_id", DataFormat = DataFormat.TwosComplement)]
        public long gateway_id
        {
            get { return _gateway_id; }
            set { _gateway_id = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"WorldS2CTitleAwardDataList")]
    public class WorldS2CTitleAwardDataList : IExtensible
    {
        /// <summary>
        /// Each entry goes out as a nested tag 1 message; an empty list serializes to zero bytes,
        /// and reading zero bytes gives an instance whose list is empty.
        /// </summary>
        private readonly List<WorldS2CTitleAwardData> _titleAwardDatas = new List<WorldS2CTitleAwardData>();
        [ProtoMember(1, Name = @"titleAwardDatas", DataFormat = DataFormat.Default)]
        public List<WorldS2CTitleAwardData> titleAwardDatas
        {
            get { return _titleAwardDatas; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"S2CWorldWarPviEnd")]
    public class S2CWorldWarPviEnd : IExtensible
    {
        /// <summary>
        /// awards is declared before result but carries tag 2; the tag numbers, not the order in
        /// the source, identify fields on the wire, so reordering members keeps the format while
        /// renumbering breaks it.
        /// </summary>
        private readonly List<PBAward> _awards = new List<PBAward>();
        [ProtoMember(2, Name = @"awards", DataFormat = DataFormat.Default)]
        public List<PBAward> awards
        {
            get { return _awards; }
        }

        /// <summary>
        /// result is required, so it is written even when it is 0, and an empty awards list still
        /// produces a message holding just this field.
        /// </summary>
        private int _result;
        [ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
        public int result
        {
            get { return _result; }
            set { _result = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
