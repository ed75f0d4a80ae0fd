/*
 * Pairs one integer with a repeated list of PBAward messages in a protobuf message handled by
 * protobuf-net.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBHangAward")]
    public partial class PBHangAward : global::ProtoBuf.IExtensible
    {
        public PBHangAward() {}

        private int _action_id = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"action_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int action_id
        {
            get { return _action_id; }
            set { _action_id = value; }
        }

        /// <summary>
        /// This getter-only list is filled by appending as each tag 2 record, header 0x12, is read.
        /// Callers add to the list instead of assigning it, and an empty list sends nothing.
        /// </summary>
        private readonly List<PBAward> _awards = new List<PBAward>();
        [ProtoMember(2, Name=@"awards", DataFormat = DataFormat.Default)]
        public List<PBAward> awards
        {
            get { return _awards; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
