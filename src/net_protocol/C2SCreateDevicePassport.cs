/*
 * Protocol message with one optional field, user_type, sent as varint field 1. When the field is
 * zero the message encodes to zero bytes, and the reader still gets 0.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"C2SCreateDevicePassport")]
    public partial class C2SCreateDevicePassport : global::ProtoBuf.IExtensible
    {
        public C2SCreateDevicePassport() {}

        private int _user_type = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"user_type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int user_type
        {
            get { return _user_type; }
            set { _user_type = value; }
        }

        /// <summary>
        /// Extension storage lets fields this class does not declare pass through unchanged.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
