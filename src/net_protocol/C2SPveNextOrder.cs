/*
 * Requests the next order in a Pve room, naming order_id, room_id and scene_id as optional varint
 * fields 1, 2 and 3. protobuf-net writes them in field-number order and drops each one equal to 0.
 * A message with only room_id set therefore encodes as tag 0x10 followed by the room_id varint.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"C2SPveNextOrder")]
    public partial class C2SPveNextOrder : global::ProtoBuf.IExtensible
    {
        public C2SPveNextOrder() {}

        /// <summary>
        /// Field number 1 belongs to order_id, not the room; readers match members by number, so
        /// swapping the ProtoMember numbers would make peers read order_id as room_id.
        /// </summary>
        private int _order_id = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"order_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int order_id
        {
            get { return _order_id; }
            set { _order_id = value; }
        }

        private int _room_id = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"room_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int room_id
        {
            get { return _room_id; }
            set { _room_id = value; }
        }

        private int _scene_id = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"scene_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int scene_id
        {
            get { return _scene_id; }
            set { _scene_id = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
