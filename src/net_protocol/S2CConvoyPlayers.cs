/*
 * Sends a repeated PBConvoyPlayer list and one optional PBConvoyPlayer of the same type under tags
 * 1 and 2 with protobuf-net.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CConvoyPlayers")]
    public partial class S2CConvoyPlayers : global::ProtoBuf.IExtensible
    {
        public S2CConvoyPlayers() {}

        /// <summary>
        /// Appended to during reading and never null; each element is its own tag 1 record.
        /// </summary>
        private readonly List<PBConvoyPlayer> _convoy_players = new List<PBConvoyPlayer>();
        [ProtoMember(1, Name=@"convoy_players", DataFormat = DataFormat.Default)]
        public List<PBConvoyPlayer> convoy_players
        {
            get { return _convoy_players; }
        }

        /// <summary>
        /// A separate single value, not part of convoy_players; null when tag 2 is absent, so check
        /// before use.
        /// </summary>
        private PBConvoyPlayer _player = null;
        [ProtoMember(2, IsRequired = false, Name=@"player", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBConvoyPlayer player
        {
            get { return _player; }
            set { _player = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
