/*
 * A protobuf message with seat_id and state ints under tags 1 and 2. Only these two numbers
 * travel, and no room id is part of this message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CPveOperateRoomSeat")]
    public partial class S2CPveOperateRoomSeat : global::ProtoBuf.IExtensible
    {
        public S2CPveOperateRoomSeat() {}

        /// <summary>
        /// 0 is the skipped default, so a seat_id of 0 reads back the same as an absent one.
        /// </summary>
        private int _seat_id = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"seat_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int seat_id
        {
            get { return _seat_id; }
            set { _seat_id = value; }
        }

        /// <summary>
        /// An int, not an enum, so any value round-trips unchanged. 0 is omitted when written.
        /// </summary>
        private int _state = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"state", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int state
        {
            get { return _state; }
            set { _state = value; }
        }

        /// <summary>
        /// Preserves fields with tags other than 1 and 2 across a read and a write. It is created
        /// lazily.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
