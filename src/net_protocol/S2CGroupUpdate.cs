/*
 * Holds a group id and a role id as a protobuf-net message with two optional varint fields. A
 * value equal to its zero default is not written, so a reader that finds a field absent keeps
 * zero.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CGroupUpdate")]
    public partial class S2CGroupUpdate : global::ProtoBuf.IExtensible
    {
        public S2CGroupUpdate() {}

        private int _group_id = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"group_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int group_id
        {
            get { return _group_id; }
            set { _group_id = value; }
        }

        private long _role_id = default(long);
        [ProtoMember(2, IsRequired = false, Name=@"role_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long role_id
        {
            get { return _role_id; }
            set { _role_id = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Lazily creates storage for unknown fields when createIfMissing is true, so tags this
        /// class does not declare survive a read and rewrite.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
