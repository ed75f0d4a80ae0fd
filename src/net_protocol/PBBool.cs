/*
 * Wraps a single bool so it can be sent as its own protobuf message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBBool")]
    public partial class PBBool : global::ProtoBuf.IExtensible
    {
        public PBBool() {}

        /// <summary>
        /// false equals the DefaultValue and is not written, so a false message encodes as zero
        /// bytes and decodes back to false. true is written as varint 1 under tag 1.
        /// </summary>
        private bool _bool_value = default(bool);
        [ProtoMember(1, IsRequired = false, Name=@"bool_value", DataFormat = DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool bool_value
        {
            get { return _bool_value; }
            set { _bool_value = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
