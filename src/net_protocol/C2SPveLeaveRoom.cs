/*
 * Asks to leave the room given by room_id, the only member, written as optional varint field 1
 * under tag byte 0x08 and omitted when 0. Fields that this class does not declare are kept in
 * extensionObject rather than dropped, so re-serializing passes them on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"C2SPveLeaveRoom")]
    public partial class C2SPveLeaveRoom : global::ProtoBuf.IExtensible
    {
        public C2SPveLeaveRoom() {}

        private int _room_id = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"room_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int room_id
        {
            get { return _room_id; }
            set { _room_id = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
