/*
 * Request holding an int flag named advanced and an item reference. advanced is written as a
 * varint under tag 1 and the item as a length-prefixed nested message under tag 2.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"C2SEquipWash")]
    public partial class C2SEquipWash : global::ProtoBuf.IExtensible
    {
        public C2SEquipWash() {}

        private int _advanced = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"advanced", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int advanced
        {
            get { return _advanced; }
            set { _advanced = value; }
        }

        private PBLong _itemId = null;
        /// <summary>
        /// Nested messages use wire type 2, so the key byte is (2 &lt;&lt; 3) | 2 = 0x12, followed
        /// by the PBLong payload length and its bytes.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name=@"itemId", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBLong itemId
        {
            get { return _itemId; }
            set { _itemId = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
