/*
 * Holds a server-to-client message with two repeated lists (PBAward awards, PBBossHistory
 * history), four optional int fields and one optional string. protobuf-net writes each member
 * under its ProtoMember number, 1 to 7 in name order. Members equal to their declared default are
 * omitted, so a reader sees 0 or "" for both absent and default values. Both lists are read-only
 * and are filled in place when a message is read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CBossStatus")]
    public partial class S2CBossStatus : global::ProtoBuf.IExtensible
    {
        public S2CBossStatus() {}

        /// <summary>
        /// Field 1 is repeated; an empty list adds nothing to the encoded message.
        /// </summary>
        private readonly List<PBAward> _awards = new List<PBAward>();
        [ProtoMember(1, Name=@"awards", DataFormat = DataFormat.Default)]
        public List<PBAward> awards
        {
            get { return _awards; }
        }

        /// <summary>
        /// An int field; 0 is the default and is not written.
        /// </summary>
        private int _call_cd_time = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"call_cd_time", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int call_cd_time
        {
            get { return _call_cd_time; }
            set { _call_cd_time = value; }
        }

        /// <summary>
        /// Starts as "" rather than null, so a reader that never receives field 3 still gets a
        /// non-null string; "" is the declared default and is not sent.
        /// </summary>
        private string _call_role_name = "";
        [ProtoMember(3, IsRequired = false, Name=@"call_role_name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string call_role_name
        {
            get { return _call_role_name; }
            set { _call_role_name = value; }
        }

        /// <summary>
        /// A fight_cd_time of 0 is omitted; a negative value encodes as a ten-byte varint.
        /// </summary>
        private int _fight_cd_time = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"fight_cd_time", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int fight_cd_time
        {
            get { return _fight_cd_time; }
            set { _fight_cd_time = value; }
        }

        /// <summary>
        /// Field 5 is repeated, with each entry a length-delimited PBBossHistory sub-message
        /// appended on read.
        /// </summary>
        private readonly List<PBBossHistory> _history = new List<PBBossHistory>();
        [ProtoMember(5, Name=@"history", DataFormat = DataFormat.Default)]
        public List<PBBossHistory> history
        {
            get { return _history; }
        }

        /// <summary>
        /// Field 6, with the same zero-omitted rule as the other ints.
        /// </summary>
        private int _ndb_id = default(int);
        [ProtoMember(6, IsRequired = false, Name=@"ndb_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int ndb_id
        {
            get { return _ndb_id; }
            set { _ndb_id = value; }
        }

        /// <summary>
        /// Declared as int, not bool, so any integer goes on the wire; 0 is the default and is not
        /// written.
        /// </summary>
        private int _open = default(int);
        [ProtoMember(7, IsRequired = false, Name=@"open", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int open
        {
            get { return _open; }
            set { _open = value; }
        }

        /// <summary>
        /// Keeps unknown fields so they round-trip.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
