/*
 * Wraps a single optional ItemData message under tag 1 so it can be sent as its own protobuf
 * message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBGoodsAttr")]
    public partial class PBGoodsAttr : global::ProtoBuf.IExtensible
    {
        public PBGoodsAttr() {}

        /// <summary>
        /// Null is not written and reads back as null. When set, the field goes out as the header
        /// 0x0A, a length and the ItemData bytes.
        /// </summary>
        private ItemData _item_date = null;
        [ProtoMember(1, IsRequired = false, Name=@"item_date", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public ItemData item_date
        {
            get { return _item_date; }
            set { _item_date = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
