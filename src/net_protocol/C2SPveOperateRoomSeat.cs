/*
 * Operates on one seat of a Pve room: room_id and seat_id select the seat, and state carries the
 * requested state code, as optional varint fields 1 to 3. A state of 0 looks on the wire exactly
 * like an absent field, because protobuf-net skips members equal to their DefaultValue.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"C2SPveOperateRoomSeat")]
    public partial class C2SPveOperateRoomSeat : global::ProtoBuf.IExtensible
    {
        public C2SPveOperateRoomSeat() {}

        private int _room_id = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"room_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int room_id
        {
            get { return _room_id; }
            set { _room_id = value; }
        }

        /// <summary>
        /// With room_id 3 and seat_id 2 the body begins 0x08 0x03 0x10 0x02, each tag being the
        /// field number times eight plus wire type 0.
        /// </summary>
        private int _seat_id = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"seat_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int seat_id
        {
            get { return _seat_id; }
            set { _seat_id = value; }
        }

        private int _state = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"state", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int state
        {
            get { return _state; }
            set { _state = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
