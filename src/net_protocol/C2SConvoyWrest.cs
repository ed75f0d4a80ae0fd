/*
 * Protocol message pairing a convoy id with a role id, sent as an int32 and an int64 varint field.
 * Neither is sent when zero, and a reader that gets no field gets zero back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"C2SConvoyWrest")]
    public partial class C2SConvoyWrest : global::ProtoBuf.IExtensible
    {
        public C2SConvoyWrest() {}

        private int _convoy_id = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"convoy_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int convoy_id
        {
            get { return _convoy_id; }
            set { _convoy_id = value; }
        }

        /// <summary>
        /// role_id is 64-bit while convoy_id is 32-bit; both use the varint wire type, and a
        /// negative value in either costs ten bytes.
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
