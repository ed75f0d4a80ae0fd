/*
 * Wraps a single string as a protobuf message so that it can be sent where a message type is
 * expected; protobuf-net reads and writes it as field 1.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBString")]
    public partial class PBString : global::ProtoBuf.IExtensible
    {
        public PBString() {}

        /// <summary>
        /// Defaults to empty rather than null. An empty value is left off the wire and decodes back
        /// as empty.
        /// </summary>
        private string _str_value = "";
        [ProtoMember(1, IsRequired = false, Name=@"str_value", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string str_value
        {
            get { return _str_value; }
            set { _str_value = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
