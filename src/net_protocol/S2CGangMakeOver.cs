using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CGangMakeOver")]
    public partial class S2CGangMakeOver : global::ProtoBuf.IExtensible
    {
        public S2CGangMakeOver() {}

        /// <summary>
        /// Ids are longs encoded as plain varints. 0 is the default and is not written, so an id of
        /// 0 looks the same as a missing one.
        /// </summary>
        private long _curr_leader_id = default(long);
        [ProtoMember(1, IsRequired = false, Name=@"curr_leader_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long curr_leader_id
        {
            get { return _curr_leader_id; }
            set { _curr_leader_id = value; }
        }

        /// <summary>
        /// Defaults to an empty string, so a fresh message never returns null here.
        /// </summary>
        private string _curr_leader_name = "";
        [ProtoMember(2, IsRequired = false, Name=@"curr_leader_name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string curr_leader_name
        {
            get { return _curr_leader_name; }
            set { _curr_leader_name = value; }
        }

        /// <summary>
        /// The previous leader is sent only as an id; this message has no name field for them.
        /// </summary>
        private long _ex_leader_id = default(long);
        [ProtoMember(3, IsRequired = false, Name=@"ex_leader_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long ex_leader_id
        {
            get { return _ex_leader_id; }
            set { _ex_leader_id = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
