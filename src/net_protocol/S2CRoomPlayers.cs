/*
 * Server-to-client message with a repeated PBRoomPlayer list on tag 1 and an optional PBPvpRoom on
 * tag 2. The players list comes first here, the reverse of S2CRoomFastEntered.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace net_protocol {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CRoomPlayers")]
    public class S2CRoomPlayers : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// The list is never null. Decoding appends each tag-1 entry, and an empty list writes no
        /// bytes.
        /// </summary>
        private readonly global::System.Collections.Generic.List<global::net_protocol.PBRoomPlayer> _players = new global::System.Collections.Generic.List<global::net_protocol.PBRoomPlayer>();
        [global::ProtoBuf.ProtoMember(1, Name=@"players", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<global::net_protocol.PBRoomPlayer> players
        {
            get { return _players; }
        }

        private global::net_protocol.PBPvpRoom _room;
        /// <summary>
        /// This field is optional. It is left null when tag 2 is missing and is skipped when null,
        /// so a message can carry players without a room.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"room", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public global::net_protocol.PBPvpRoom room {
            get { return _room; }
            set { _room = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        #region IExtensible
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion
    }
}
