/*
 * Combines an S2CPokerRelics and an S2CPokers message, each nested under its own tag, so both
 * lists arrive in a single read. Either one is null if the sender omits it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CPokersEnter")]
    public partial class S2CPokersEnter : global::ProtoBuf.IExtensible
    {
        public S2CPokersEnter() {}

        /// <summary>
        /// A nested message under tag 1. It is null when absent, so check it before reaching
        /// PokerRelics.pokerRelic.
        /// </summary>
        private S2CPokerRelics _PokerRelics = null;
        [ProtoMember(1, IsRequired = false, Name=@"PokerRelics", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public S2CPokerRelics PokerRelics
        {
            get { return _PokerRelics; }
            set { _PokerRelics = value; }
        }

        /// <summary>
        /// Tag 2 follows the same null rule as PokerRelics: check it before reading pokers.poker.
        /// </summary>
        private S2CPokers _pokers = null;
        [ProtoMember(2, IsRequired = false, Name=@"pokers", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public S2CPokers pokers
        {
            get { return _pokers; }
            set { _pokers = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
