/*
 * Defines a message with one repeated tag-1 field of PBExchangeHistory entries, unlike the buy
 * history, which holds PBExchangeGoods.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CExchangeSellHistory")]
    public partial class S2CExchangeSellHistory : global::ProtoBuf.IExtensible
    {
        public S2CExchangeSellHistory() {}

        /// <summary>
        /// Never null: after reading a message without tag 1 the list is simply empty, and a merge
        /// appends rather than replaces.
        /// </summary>
        private readonly List<PBExchangeHistory> _sell_history = new List<PBExchangeHistory>();
        [ProtoMember(1, Name=@"sell_history", DataFormat = DataFormat.Default)]
        public List<PBExchangeHistory> sell_history
        {
            get { return _sell_history; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
