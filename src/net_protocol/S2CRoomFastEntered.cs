/*
 * Server-to-client message that pairs a required nested PBPvpRoom on tag 1 with a repeated list of
 * PBRoomPlayer entries on tag 2. S2CRoomPlayers carries the same two types, but with the tags
 * swapped and the room optional.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace net_protocol {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CRoomFastEntered")]
    public class S2CRoomFastEntered : global::ProtoBuf.IExtensible
    {
        private global::net_protocol.PBPvpRoom _room;

        /// <summary>
        /// The field has no initializer, so room is null on a new instance until it is assigned or
        /// decoded.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"room", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::net_protocol.PBPvpRoom room {
            get { return _room; }
            set { _room = value; }
        }

        /// <summary>
        /// The list is getter-only. Entries are added in place, and decoding appends to whatever is
        /// already there.
        /// </summary>
        private readonly global::System.Collections.Generic.List<global::net_protocol.PBRoomPlayer> _players = new global::System.Collections.Generic.List<global::net_protocol.PBRoomPlayer>();
        [global::ProtoBuf.ProtoMember(2, Name=@"players", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<global::net_protocol.PBRoomPlayer> players
        {
            get { return _players; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        #region IExtensible
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion
    }
}
