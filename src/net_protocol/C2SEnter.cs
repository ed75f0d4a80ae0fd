/*
 * Protocol message with a hardware serial string and a 64-bit role id as fields 1 and 2. An empty
 * serial or a zero role id is left out of the encoding.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"C2SEnter")]
    public partial class C2SEnter : global::ProtoBuf.IExtensible
    {
        public C2SEnter() {}

        private string _hardwareSn = "";
        [ProtoMember(1, IsRequired = false, Name=@"hardwareSn", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string hardwareSn
        {
            get { return _hardwareSn; }
            set { _hardwareSn = value; }
        }

        /// <summary>
        /// role_id uses the same long, TwosComplement encoding as role_id in C2SConvoyWrest, so
        /// values copy across without conversion.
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
