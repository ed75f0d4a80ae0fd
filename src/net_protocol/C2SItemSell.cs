/*
 * Request selling an item named by a 64-bit id, together with a slot, as varints under tags 1 and
 * 2. Zero values are left out.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"C2SItemSell")]
    public partial class C2SItemSell : global::ProtoBuf.IExtensible
    {
        public C2SItemSell() {}

        private long _item_id = default(long);
        /// <summary>
        /// item_id is sent under key 0x08. A negative id takes ten bytes.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"item_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long item_id
        {
            get { return _item_id; }
            set { _item_id = value; }
        }

        private int _slot = default(int);
        /// <summary>
        /// A slot of 2 encodes as 0x10 0x02.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name=@"slot", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int slot
        {
            get { return _slot; }
            set { _slot = value; }
        }

        /// <summary>
        /// Holds unknown fields kept by protobuf-net during deserialization. It is created lazily
        /// through Extensible.GetExtensionObject.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
