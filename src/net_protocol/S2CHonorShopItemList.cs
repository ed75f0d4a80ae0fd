/*
 * Sends a list of PBHonorShopItem entries with a remain_time value in one protobuf-net message;
 * items are repeated sub-messages on tag 1 and remain_time is an optional varint on tag 2.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CHonorShopItemList")]
    public partial class S2CHonorShopItemList : global::ProtoBuf.IExtensible
    {
        public S2CHonorShopItemList() {}

        /// <summary>
        /// An empty item list writes nothing, and the receiver still sees an empty list, never
        /// null, because the field is initialized here.
        /// </summary>
        private readonly List<PBHonorShopItem> _item = new List<PBHonorShopItem>();
        [ProtoMember(1, Name=@"item", DataFormat = DataFormat.Default)]
        public List<PBHonorShopItem> item
        {
            get { return _item; }
        }

        private int _remain_time = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"remain_time", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int remain_time
        {
            get { return _remain_time; }
            set { _remain_time = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
