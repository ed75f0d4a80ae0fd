/*
 * Groups an int, a nested PBGang message, a long and an int into one protobuf message for
 * protobuf-net. The nested message is optional: when null it is not written. After reading it
 * stays null unless the sender included it, so callers must check it before use.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBGangBattleTerritoryBid")]
    public partial class PBGangBattleTerritoryBid : global::ProtoBuf.IExtensible
    {
        public PBGangBattleTerritoryBid() {}

        private int _bidding_price = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"bidding_price", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int bidding_price
        {
            get { return _bidding_price; }
            set { _bidding_price = value; }
        }

        /// <summary>
        /// Tag 2 is length-delimited: the header byte 0x12, then the byte length of the serialized
        /// PBGang, then its bytes. If the same tag arrives twice, the second copy is merged into
        /// the first instance rather than replacing it.
        /// </summary>
        private PBGang _gang = null;
        [ProtoMember(2, IsRequired = false, Name=@"gang", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBGang gang
        {
            get { return _gang; }
            set { _gang = value; }
        }

        private long _gang_id = default(long);
        [ProtoMember(3, IsRequired = false, Name=@"gang_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long gang_id
        {
            get { return _gang_id; }
            set { _gang_id = value; }
        }

        private int _territory_id = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"territory_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int territory_id
        {
            get { return _territory_id; }
            set { _territory_id = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
