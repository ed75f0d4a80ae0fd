/*
 * Pairs an optional PBVector3 with a long role_id in a protobuf-net message, keeping unknown
 * fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CCityMoveNotify")]
    public partial class S2CCityMoveNotify : global::ProtoBuf.IExtensible
    {
        public S2CCityMoveNotify() {}

        /// <summary>
        /// Field 1 is a nested message sent length-delimited with key byte 0x0A; when null it is
        /// skipped, and a reader sees null.
        /// </summary>
        private PBVector3 _position = null;
        [ProtoMember(1, IsRequired = false, Name=@"position", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBVector3 position
        {
            get { return _position; }
            set { _position = value; }
        }

        private long _role_id = default(long);
        /// <summary>
        /// Varint with key 0x10; a role_id of 0 is not written and cannot be told apart from an
        /// absent one.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name=@"role_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long role_id
        {
            get { return _role_id; }
            set { _role_id = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
