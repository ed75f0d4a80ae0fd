/*
 * Boxes one 64-bit integer as protobuf field 1, so a lone long can travel as a full message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBLong")]
    public partial class PBLong : global::ProtoBuf.IExtensible
    {
        public PBLong() {}

        /// <summary>
        /// Zero is the default, so a zero value is omitted on write and an empty payload decodes to
        /// zero.
        /// </summary>
        private long _long_value = default(long);
        [ProtoMember(1, IsRequired = false, Name=@"long_value", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long long_value
        {
            get { return _long_value; }
            set { _long_value = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
