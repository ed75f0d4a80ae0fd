/*
 * Asks for a fast entry into a room of the given room_type, the only member, sent as optional
 * varint field 1 and omitted when 0; room_type 1 encodes as the two bytes 0x08 0x01. Fields the
 * class does not declare are kept in extensionObject.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"C2SRoomFastEnter")]
    public partial class C2SRoomFastEnter : global::ProtoBuf.IExtensible
    {
        public C2SRoomFastEnter() {}

        private int _room_type = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"room_type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int room_type
        {
            get { return _room_type; }
            set { _room_type = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
