/*
 * Wraps a repeated PBExchangeGoods list under tag 1, the same item type that S2CExchangeGoodsList
 * and S2CExchangeSellList use.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CExchangeBuyHistory")]
    public partial class S2CExchangeBuyHistory : global::ProtoBuf.IExtensible
    {
        public S2CExchangeBuyHistory() {}

        /// <summary>
        /// The list is created once with the instance and never replaced, so the reference the
        /// getter returns stays valid through deserialization.
        /// </summary>
        private readonly List<PBExchangeGoods> _buy_history = new List<PBExchangeGoods>();
        [ProtoMember(1, Name=@"buy_history", DataFormat = DataFormat.Default)]
        public List<PBExchangeGoods> buy_history
        {
            get { return _buy_history; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
