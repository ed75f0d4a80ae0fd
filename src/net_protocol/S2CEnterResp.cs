/*
 * Wraps one optional S2CEnterData as field 1 of a protobuf-net message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CEnterResp")]
    public partial class S2CEnterResp : global::ProtoBuf.IExtensible
    {
        public S2CEnterResp() {}

        /// <summary>
        /// Null by default; a null value is not written and an absent tag leaves it null, so
        /// callers must check before reading from it.
        /// </summary>
        private S2CEnterData _data = null;
        [ProtoMember(1, IsRequired = false, Name=@"data", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public S2CEnterData data
        {
            get { return _data; }
            set { _data = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
