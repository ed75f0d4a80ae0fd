/*
 * Holds one repeated field of PBConvoyPlayer messages under tag 1. Readers get an empty list,
 * never null, when no players are sent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CPBConvoyPlayers")]
    public partial class S2CPBConvoyPlayers : global::ProtoBuf.IExtensible
    {
        public S2CPBConvoyPlayers() {}

        /// <summary>
        /// Readonly, so the list instance lasts as long as the object. Deserialization appends each
        /// decoded player in wire order.
        /// </summary>
        private readonly List<PBConvoyPlayer> _players = new List<PBConvoyPlayer>();
        [ProtoMember(1, Name=@"players", DataFormat = DataFormat.Default)]
        public List<PBConvoyPlayer> players
        {
            get { return _players; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
