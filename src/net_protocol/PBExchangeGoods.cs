/*
 * Describes one exchange entry as optional protobuf members under tags 1 to 5: a 64-bit
 * exchange_id, a nested PBGoodsAttr message, and int left_time, price and quantity. protobuf-net
 * writes goods_attr as a length-prefixed sub-message only when it is not null. On read it leaves
 * goods_attr null if tag 2 never appears, so callers must null-check it before use.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBExchangeGoods")]
    public partial class PBExchangeGoods : global::ProtoBuf.IExtensible
    {
        public PBExchangeGoods() {}

        private long _exchange_id = default(long);
        [ProtoMember(1, IsRequired = false, Name=@"exchange_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long exchange_id
        {
            get { return _exchange_id; }
            set { _exchange_id = value; }
        }

        /// <summary>
        /// Null by default, matching DefaultValue(null). When tag 2 is received, protobuf-net
        /// builds a new PBGoodsAttr and assigns it here through the setter.
        /// </summary>
        private PBGoodsAttr _goods_attr = null;
        [ProtoMember(2, IsRequired = false, Name=@"goods_attr", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBGoodsAttr goods_attr
        {
            get { return _goods_attr; }
            set { _goods_attr = value; }
        }

        /// <summary>
        /// Holds the int exactly as the peer sent it. Nothing in this class counts it down, so it
        /// is a snapshot taken when the message was read.
        /// </summary>
        private int _left_time = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"left_time", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int left_time
        {
            get { return _left_time; }
            set { _left_time = value; }
        }

        private int _price = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"price", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int price
        {
            get { return _price; }
            set { _price = value; }
        }

        private int _quantity = default(int);
        [ProtoMember(5, IsRequired = false, Name=@"quantity", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int quantity
        {
            get { return _quantity; }
            set { _quantity = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
