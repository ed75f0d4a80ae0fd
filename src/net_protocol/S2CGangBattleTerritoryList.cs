using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CGangBattleTerritoryList")]
    public partial class S2CGangBattleTerritoryList : global::ProtoBuf.IExtensible
    {
        public S2CGangBattleTerritoryList() {}

        /// <summary>
        /// Stored as an int, unlike the long times in S2CGetServerTimeResp, and this code does not
        /// fix its unit.
        /// </summary>
        private int _curr_time = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"curr_time", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int curr_time
        {
            get { return _curr_time; }
            set { _curr_time = value; }
        }

        private PBGang _gang = null;
        [ProtoMember(2, IsRequired = false, Name=@"gang", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBGang gang
        {
            get { return _gang; }
            set { _gang = value; }
        }

        private long _gang_id = default(long);
        [ProtoMember(3, IsRequired = false, Name=@"gang_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long gang_id
        {
            get { return _gang_id; }
            set { _gang_id = value; }
        }

        /// <summary>
        /// An int flag; 0 is left out on write and reads back as 0 when absent.
        /// </summary>
        private int _isGangAdmin = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"isGangAdmin", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int isGangAdmin
        {
            get { return _isGangAdmin; }
            set { _isGangAdmin = value; }
        }

        /// <summary>
        /// Each territory is written under tag 5 as its own length-delimited entry, in list order.
        /// Deserialization appends into this pre-created list, so merging a second stream into the
        /// same instance adds to the entries already there.
        /// </summary>
        private readonly List<S2CGangBattleTerritory> _territory = new List<S2CGangBattleTerritory>();
        [ProtoMember(5, Name=@"territory", DataFormat = DataFormat.Default)]
        public List<S2CGangBattleTerritory> territory
        {
            get { return _territory; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
