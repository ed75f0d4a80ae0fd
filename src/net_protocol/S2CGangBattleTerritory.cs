using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CGangBattleTerritory")]
    public partial class S2CGangBattleTerritory : global::ProtoBuf.IExtensible
    {
        public S2CGangBattleTerritory() {}

        /// <summary>
        /// Message references stay null until set, so a territory sent without tag 1 keeps this
        /// property null after deserialization.
        /// </summary>
        private PBGangBiddingList _gangBiddingList = null;
        [ProtoMember(1, IsRequired = false, Name=@"gangBiddingList", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBGangBiddingList gangBiddingList
        {
            get { return _gangBiddingList; }
            set { _gangBiddingList = value; }
        }

        private PBGangSupportList _gangSupportList = null;
        [ProtoMember(2, IsRequired = false, Name=@"gangSupportList", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBGangSupportList gangSupportList
        {
            get { return _gangSupportList; }
            set { _gangSupportList = value; }
        }

        /// <summary>
        /// Null both when no gang is set and when the sender left the field out; the receiver sees
        /// the two cases the same way.
        /// </summary>
        private PBGang _occupant_gang = null;
        [ProtoMember(3, IsRequired = false, Name=@"occupant_gang", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBGang occupant_gang
        {
            get { return _occupant_gang; }
            set { _occupant_gang = value; }
        }

        /// <summary>
        /// Zero is the default and is skipped on write, so a territory with id 0 arrives without
        /// the field yet still reads back as 0.
        /// </summary>
        private int _territory_id = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"territory_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int territory_id
        {
            get { return _territory_id; }
            set { _territory_id = value; }
        }

        /// <summary>
        /// A raw int whose values are not defined in this message; 0 is left out like the other
        /// defaults.
        /// </summary>
        private int _territory_state = default(int);
        [ProtoMember(5, IsRequired = false, Name=@"territory_state", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int territory_state
        {
            get { return _territory_state; }
            set { _territory_state = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
