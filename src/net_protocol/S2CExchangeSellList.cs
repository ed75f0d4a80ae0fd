/*
 * Defines a message carrying a repeated PBExchangeGoods list as tag 1, the same shape as the buy
 * history message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CExchangeSellList")]
    public partial class S2CExchangeSellList : global::ProtoBuf.IExtensible
    {
        public S2CExchangeSellList() {}

        private readonly List<PBExchangeGoods> _exchange_goods = new List<PBExchangeGoods>();
        /// <summary>
        /// There is no setter, so protobuf-net adds each decoded entry through the getter into this
        /// same list.
        /// </summary>
        [ProtoMember(1, Name=@"exchange_goods", DataFormat = DataFormat.Default)]
        public List<PBExchangeGoods> exchange_goods
        {
            get { return _exchange_goods; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Passing false returns null when no unknown fields were read.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
