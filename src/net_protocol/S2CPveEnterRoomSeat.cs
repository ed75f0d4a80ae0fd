/*
 * Wraps one optional PBPveRoomSeat under tag 1, the same element type that
 * S2CPveEnterRoom.room_seats lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CPveEnterRoomSeat")]
    public partial class S2CPveEnterRoomSeat : global::ProtoBuf.IExtensible
    {
        public S2CPveEnterRoomSeat() {}

        /// <summary>
        /// Null until it is set or read from the wire, and a missing tag 1 leaves it null. Callers
        /// must check it before use.
        /// </summary>
        private PBPveRoomSeat _room_seat = null;
        [ProtoMember(1, IsRequired = false, Name=@"room_seat", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBPveRoomSeat room_seat
        {
            get { return _room_seat; }
            set { _room_seat = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
