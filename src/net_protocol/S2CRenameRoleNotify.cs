/*
 * Notifies the client of a role rename, pairing new_name with role_id; both fields are optional.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CRenameRoleNotify")]
    public partial class S2CRenameRoleNotify : global::ProtoBuf.IExtensible
    {
        public S2CRenameRoleNotify() {}

        /// <summary>
        /// Starts as empty rather than null. An empty name is not written, so on reading it looks
        /// the same as a message that sent no name.
        /// </summary>
        private string _new_name = "";
        [ProtoMember(1, IsRequired = false, Name=@"new_name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string new_name
        {
            get { return _new_name; }
            set { _new_name = value; }
        }

        /// <summary>
        /// A long sent as a varint, field 2; a zero id is omitted, and negative ids cost ten bytes.
        /// </summary>
        private long _role_id = default(long);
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
