/*
 * Message pairing an int achi_id on tag 1 with a 64-bit complete_time on tag 2.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBAchievement")]
    public partial class PBAchievement : global::ProtoBuf.IExtensible
    {
        public PBAchievement() {}

        private int _achi_id = default(int);
        /// <summary>
        /// An achi_id of 1 becomes 08 01 on the wire.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"achi_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int achi_id
        {
            get { return _achi_id; }
            set { _achi_id = value; }
        }

        private long _complete_time = default(long);
        /// <summary>
        /// complete_time is a 64-bit varint, so any long value round-trips exactly. A value of 0 is
        /// dropped on write and reads back as 0.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name=@"complete_time", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long complete_time
        {
            get { return _complete_time; }
            set { _complete_time = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
