/*
 * Client-to-server request carrying an item reference and a lucky-item id, serialized by
 * protobuf-net as two tagged fields. Any field left at its default is left out of the stream, so
 * the receiver reads it as absent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"C2SEquipUpStar")]
    public partial class C2SEquipUpStar : global::ProtoBuf.IExtensible
    {
        public C2SEquipUpStar() {}

        /// <summary>
        /// Null means no item is given; protobuf-net writes nothing for tag 1 then.
        /// </summary>
        private PBLong _itemId = null;
        [ProtoMember(1, IsRequired = false, Name=@"itemId", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBLong itemId
        {
            get { return _itemId; }
            set { _itemId = value; }
        }

        private int _luckyItemId = default(int);
        /// <summary>
        /// Tag 2 is a varint. A luckyItemId of 5 goes out as key byte 0x10 followed by 0x05, and 0
        /// is skipped entirely.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name=@"luckyItemId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int luckyItemId
        {
            get { return _luckyItemId; }
            set { _luckyItemId = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
