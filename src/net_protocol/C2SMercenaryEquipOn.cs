/*
 * Request placing an item, given as a nested PBLong message, into an int slot. The item goes under
 * tag 1 and the slot as a varint under tag 2.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"C2SMercenaryEquipOn")]
    public partial class C2SMercenaryEquipOn : global::ProtoBuf.IExtensible
    {
        public C2SMercenaryEquipOn() {}

        private PBLong _itemId = null;
        /// <summary>
        /// Key byte 0x0A is followed by the nested payload length. When itemId is null, nothing is
        /// written.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"itemId", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBLong itemId
        {
            get { return _itemId; }
            set { _itemId = value; }
        }

        private int _slot = default(int);
        /// <summary>
        /// A slot of 0 is omitted and reads back as 0.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name=@"slot", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int slot
        {
            get { return _slot; }
            set { _slot = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
