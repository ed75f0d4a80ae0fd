/*
 * Pairs an int item_index with an int price in one protobuf message, tags 1 and 2, serialized by
 * protobuf-net. Both default to zero and are left off the wire when zero.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBExchangeHistory")]
    public partial class PBExchangeHistory : global::ProtoBuf.IExtensible
    {
        public PBExchangeHistory() {}

        /// <summary>
        /// An index of zero is a valid int here but is not written. The receiver reads it back as
        /// zero only because zero is the default.
        /// </summary>
        private int _item_index = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"item_index", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int item_index
        {
            get { return _item_index; }
            set { _item_index = value; }
        }

        private int _price = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"price", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int price
        {
            get { return _price; }
            set { _price = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
