/*
 * Request pairing an item index with a count; both are plain ints sent as protobuf varints under
 * tags 1 and 2, and zeros are left off the wire.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"C2SEquipUpStarStone")]
    public partial class C2SEquipUpStarStone : global::ProtoBuf.IExtensible
    {
        public C2SEquipUpStarStone() {}

        private int _itemIndex = default(int);
        /// <summary>
        /// The key for tag 1 as a varint is (1 &lt;&lt; 3) | 0 = 0x08, so an itemIndex of 3
        /// serializes as 0x08 0x03.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"itemIndex", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int itemIndex
        {
            get { return _itemIndex; }
            set { _itemIndex = value; }
        }

        private int _itemNum = default(int);
        /// <summary>
        /// A negative itemNum takes ten bytes on the wire, because TwosComplement sign-extends the
        /// int to 64 bits before varint encoding.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name=@"itemNum", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int itemNum
        {
            get { return _itemNum; }
            set { _itemNum = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
