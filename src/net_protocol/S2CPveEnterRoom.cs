/*
 * A protobuf message with an int room_id and a repeated list of PBPveRoomSeat entries.
 * S2CPveEnterRoomSeat carries a single seat of the same type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CPveEnterRoom")]
    public partial class S2CPveEnterRoom : global::ProtoBuf.IExtensible
    {
        public S2CPveEnterRoom() {}

        /// <summary>
        /// Tag 1. 0 is omitted and reads back as 0.
        /// </summary>
        private int _room_id = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"room_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int room_id
        {
            get { return _room_id; }
            set { _room_id = value; }
        }

        /// <summary>
        /// Readonly and getter-only: decoded seats are appended in wire order, and an empty
        /// room_seats writes nothing for tag 2.
        /// </summary>
        private readonly List<PBPveRoomSeat> _room_seats = new List<PBPveRoomSeat>();
        [ProtoMember(2, Name=@"room_seats", DataFormat = DataFormat.Default)]
        public List<PBPveRoomSeat> room_seats
        {
            get { return _room_seats; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
