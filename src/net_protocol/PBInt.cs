/*
 * Boxes a single int as a protobuf message so that a bare number can be sent where a message is
 * expected. The value 42 encodes as 08 2A, and zero encodes as no bytes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBInt")]
    public partial class PBInt : global::ProtoBuf.IExtensible
    {
        public PBInt() {}

        /// <summary>
        /// Negative values take eleven bytes in total: the header plus a ten-byte varint.
        /// </summary>
        private int _int_value = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"int_value", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int int_value
        {
            get { return _int_value; }
            set { _int_value = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
