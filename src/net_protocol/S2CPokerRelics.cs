/*
 * Holds a repeated list of PBPokerRelic messages under tag 1. S2CPokersEnter embeds this message
 * as its PokerRelics field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CPokerRelics")]
    public partial class S2CPokerRelics : global::ProtoBuf.IExtensible
    {
        public S2CPokerRelics() {}

        /// <summary>
        /// Entries are appended in wire order. An empty list writes no bytes for tag 1.
        /// </summary>
        private readonly List<PBPokerRelic> _pokerRelic = new List<PBPokerRelic>();
        [ProtoMember(1, Name=@"pokerRelic", DataFormat = DataFormat.Default)]
        public List<PBPokerRelic> pokerRelic
        {
            get { return _pokerRelic; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
