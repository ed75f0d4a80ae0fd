/*
 * Pushes a refreshed Heaven object to the client as a single nested message in field 1.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CRefreshHeaven")]
    public partial class S2CRefreshHeaven : global::ProtoBuf.IExtensible
    {
        public S2CRefreshHeaven() {}

        /// <summary>
        /// Null by default and skipped when null, so a message without field 1 leaves heaven null
        /// and handlers must check before use.
        /// </summary>
        private Heaven _heaven = null;
        [ProtoMember(1, IsRequired = false, Name=@"heaven", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public Heaven heaven
        {
            get { return _heaven; }
            set { _heaven = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
