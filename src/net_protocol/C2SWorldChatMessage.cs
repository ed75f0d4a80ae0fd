/*
 * Client chat request made of six optional numeric fields and one text field on tags 1 to 7, each
 * kept in a plain backing field and encoded by protobuf-net. Only values that differ from their
 * declared defaults are written. A request with nothing but the text set therefore serializes to a
 * single field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"C2SWorldChatMessage")]
    public partial class C2SWorldChatMessage : global::ProtoBuf.IExtensible
    {
        public C2SWorldChatMessage() {}

        private int _chat_type = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"chat_type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int chat_type
        {
            get { return _chat_type; }
            set { _chat_type = value; }
        }

        private int _duration = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"duration", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int duration
        {
            get { return _duration; }
            set { _duration = value; }
        }

        private long _item_id = default(long);
        /// <summary>
        /// item_id is the only 64-bit field in this message. The int fields are sign-extended to
        /// ten bytes when negative, just as this long is.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name=@"item_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long item_id
        {
            get { return _item_id; }
            set { _item_id = value; }
        }

        /// <summary>
        /// The initializer makes message start as an empty string rather than null. A received
        /// message without tag 4 keeps that initial value, since protobuf-net runs the constructor
        /// before reading.
        /// </summary>
        private string _message = "";
        /// <summary>
        /// Tag 4 is length-delimited: key byte (4 &lt;&lt; 3) | 2 = 0x22, then the UTF-8 byte count
        /// as a varint, then the bytes. For example, "hi" becomes 22 02 68 69.
        /// </summary>
        [ProtoMember(4, IsRequired = false, Name=@"message", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string message
        {
            get { return _message; }
            set { _message = value; }
        }

        private int _room_id = default(int);
        [ProtoMember(5, IsRequired = false, Name=@"room_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int room_id
        {
            get { return _room_id; }
            set { _room_id = value; }
        }

        private int _room_type = default(int);
        [ProtoMember(6, IsRequired = false, Name=@"room_type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int room_type
        {
            get { return _room_type; }
            set { _room_type = value; }
        }

        private int _scene_id = default(int);
        [ProtoMember(7, IsRequired = false, Name=@"scene_id", DataFormat = DataFormat.TwosComplement)]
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
