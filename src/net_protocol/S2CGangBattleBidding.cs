/*
 * Defines a message with an int bidding_price (tag 1) and an optional nested PBGang (tag 2).
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CGangBattleBidding")]
    public partial class S2CGangBattleBidding : global::ProtoBuf.IExtensible
    {
        public S2CGangBattleBidding() {}

        /// <summary>
        /// A signed int: a price of 0 is not written, and a negative one costs ten bytes.
        /// </summary>
        private int _bidding_price = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"bidding_price", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int bidding_price
        {
            get { return _bidding_price; }
            set { _bidding_price = value; }
        }

        /// <summary>
        /// Null when tag 2 is absent and skipped on write when null, so code that reads gang must
        /// handle null.
        /// </summary>
        private PBGang _gang = null;
        [ProtoMember(2, IsRequired = false, Name=@"gang", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBGang gang
        {
            get { return _gang; }
            set { _gang = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Creates the store for unknown fields lazily, only when asked to.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
