/*
 * Server-to-client message that carries a required int index on tag 1, a repeated PBPvpRoom list
 * on tag 2 and an optional int room_type on tag 3.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace net_protocol {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CRoomList")]
    public class S2CRoomList : global::ProtoBuf.IExtensible
    {
        private int _index;
        private int _room_type;
        private global::ProtoBuf.IExtension extensionObject;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int index
        {
            get { return _index; }
            set { _index = value; }
        }

        private readonly global::System.Collections.Generic.List<global::net_protocol.PBPvpRoom> _rooms = new global::System.Collections.Generic.List<global::net_protocol.PBPvpRoom>();
        [global::ProtoBuf.ProtoMember(2, Name=@"rooms", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<global::net_protocol.PBPvpRoom> rooms
        {
            get { return _rooms; }
        }

        /// <summary>
        /// This field is optional with a default of 0. A room_type of 0 is not written, and a
        /// message without tag 3 decodes as 0, so a receiver cannot tell an explicit 0 from a
        /// missing value. For example, room_type 2 adds two bytes, 0x18 then 0x02, while room_type
        /// 0 adds none.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"room_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int room_type
        {
            get { return _room_type; }
            set { _room_type = value; }
        }

        #region IExtensible
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion
    }
}
