/*
 * Pairs a relic id with a number, with the id on tag 2 and the number on tag 1.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBPokerRelic")]
    public partial class PBPokerRelic : global::ProtoBuf.IExtensible
    {
        public PBPokerRelic() {}

        /// <summary>
        /// pokerNum takes tag 1 here but tag 2 in PBPoker. Decoding one message's bytes as the
        /// other would swap the id and the number.
        /// </summary>
        private int _pokerNum = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"pokerNum", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int pokerNum
        {
            get { return _pokerNum; }
            set { _pokerNum = value; }
        }

        /// <summary>
        /// The default of zero is not written, so an absent id and id 0 decode identically.
        /// </summary>
        private int _pokerRelicId = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"pokerRelicId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int pokerRelicId
        {
            get { return _pokerRelicId; }
            set { _pokerRelicId = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
