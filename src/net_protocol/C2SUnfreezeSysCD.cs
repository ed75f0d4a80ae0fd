/*
 * Client request with two optional ints, slot on tag 1 and type on tag 2, stored by plain
 * properties and encoded by protobuf-net.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"C2SUnfreezeSysCD")]
    public partial class C2SUnfreezeSysCD : global::ProtoBuf.IExtensible
    {
        public C2SUnfreezeSysCD() {}

        /// <summary>
        /// A slot of 0 equals the declared default, so it is dropped on write and reads back as 0
        /// through the field initializer. A negative slot costs ten bytes after the key.
        /// </summary>
        private int _slot = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"slot", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int slot
        {
            get { return _slot; }
            set { _slot = value; }
        }

        private int _type = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
