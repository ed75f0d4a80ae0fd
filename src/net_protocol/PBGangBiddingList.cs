/*
 * Wraps a repeated list of S2CGangBattleBidding messages so the whole list can travel as one
 * protobuf message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBGangBiddingList")]
    public partial class PBGangBiddingList : global::ProtoBuf.IExtensible
    {
        public PBGangBiddingList() {}

        /// <summary>
        /// The list has no setter, so protobuf-net appends decoded items to it. Each item is
        /// written under its own 0x0A header. An empty list writes nothing and reads back empty,
        /// never null.
        /// </summary>
        private readonly List<S2CGangBattleBidding> _gangBidding = new List<S2CGangBattleBidding>();
        [ProtoMember(1, Name=@"gangBidding", DataFormat = DataFormat.Default)]
        public List<S2CGangBattleBidding> gangBidding
        {
            get { return _gangBidding; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
