/*
 * Message with two int counters, lose_count on tag 1 and win_count on tag 2, stored in plain
 * fields and encoded by protobuf-net.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PB7vs7Data")]
    public partial class PB7vs7Data : global::ProtoBuf.IExtensible
    {
        public PB7vs7Data() {}

        private int _lose_count = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"lose_count", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int lose_count
        {
            get { return _lose_count; }
            set { _lose_count = value; }
        }

        /// <summary>
        /// A record with 2 losses and 5 wins serializes as 08 02 10 05. With both counters at 0 it
        /// serializes to nothing.
        /// </summary>
        private int _win_count = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"win_count", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int win_count
        {
            get { return _win_count; }
            set { _win_count = value; }
        }

        /// <summary>
        /// Holds any tags this class does not declare. protobuf-net creates it only when it asks
        /// with createIfMissing true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
