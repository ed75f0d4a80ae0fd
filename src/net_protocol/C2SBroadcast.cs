/*
 * Protocol message wrapping an opaque payload. It has an integer broadcast_type and an integer
 * message_id, plus a byte array that protobuf-net passes through untouched as length-delimited
 * field 2.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"C2SBroadcast")]
    public partial class C2SBroadcast : global::ProtoBuf.IExtensible
    {
        public C2SBroadcast() {}

        private int _broadcast_type = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"broadcast_type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int broadcast_type
        {
            get { return _broadcast_type; }
            set { _broadcast_type = value; }
        }

        /// <summary>
        /// Defaults to null; when field 2 is missing from the input the property stays null, so
        /// readers must check it before use.
        /// </summary>
        private byte[] _data = null;
        [ProtoMember(2, IsRequired = false, Name=@"data", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public byte[] data
        {
            get { return _data; }
            set { _data = value; }
        }

        /// <summary>
        /// Like broadcast_type, message_id is sent as a varint and left out when zero, so a zero id
        /// and a missing id read the same.
        /// </summary>
        private int _message_id = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"message_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int message_id
        {
            get { return _message_id; }
            set { _message_id = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
