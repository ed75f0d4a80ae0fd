/*
 * Holds a server-to-client chat message: sender, receiver and room details, the text, an optional
 * attached item, and a type taken from the nested ChatMessageType enum. protobuf-net writes
 * members 1 to 13 in the alphabetical order of their names. Each optional member equal to its
 * default (0, "", null or ChatMessageType.System) is omitted, so a reader restores that default
 * from the field initializers. Adding a member needs a number not yet used here, because changing
 * existing numbers would make old and new readers disagree on the wire.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CChatMessage")]
    public partial class S2CChatMessage : global::ProtoBuf.IExtensible
    {
        public S2CChatMessage() {}

        /// <summary>
        /// Nested enum serialized by its numeric value; the ProtoEnum attributes tie each name to
        /// the same number it has in C#.
        /// </summary>
        [ProtoContract(Name=@"ChatMessageType")]
        public enum ChatMessageType
        {
            /// <summary>
            /// Value 0 is also the default of message_type, so a System message sends no field 6 at
            /// all.
            /// </summary>
            [ProtoEnum(Name=@"System", Value=0)]
            System = 0,

            /// <summary>
            /// Value 1.
            /// </summary>
            [ProtoEnum(Name=@"WORLD", Value=1)]
            WORLD = 1,

            /// <summary>
            /// Value 2.
            /// </summary>
            [ProtoEnum(Name=@"GANG", Value=2)]
            GANG = 2,

            /// <summary>
            /// Value 3.
            /// </summary>
            [ProtoEnum(Name=@"PRIVATE", Value=3)]
            PRIVATE = 3,

            /// <summary>
            /// Value 4.
            /// </summary>
            [ProtoEnum(Name=@"TOGM", Value=4)]
            TOGM = 4,

            /// <summary>
            /// Value 5, the highest value listed.
            /// </summary>
            [ProtoEnum(Name=@"FROMGM", Value=5)]
            FROMGM = 5
        }

        /// <summary>
        /// A plain int, not ChatMessageType, so any integer can arrive here; 0 is the default and
        /// is not written.
        /// </summary>
        private int _chat_type = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"chat_type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int chat_type
        {
            get { return _chat_type; }
            set { _chat_type = value; }
        }

        /// <summary>
        /// An int field; a duration of 0 is omitted and reads back as 0.
        /// </summary>
        private int _duration = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"duration", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int duration
        {
            get { return _duration; }
            set { _duration = value; }
        }

        /// <summary>
        /// Nested ItemData sent as a length-delimited sub-message only when it is non-null; readers
        /// must expect null.
        /// </summary>
        private ItemData _item_data = null;
        [ProtoMember(3, IsRequired = false, Name=@"item_data", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public ItemData item_data
        {
            get { return _item_data; }
            set { _item_data = value; }
        }

        /// <summary>
        /// A 64-bit varint; 0 is the default and is not written, so an item_id of 0 means the same
        /// as no item_id.
        /// </summary>
        private long _item_id = default(long);
        [ProtoMember(4, IsRequired = false, Name=@"item_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long item_id
        {
            get { return _item_id; }
            set { _item_id = value; }
        }

        /// <summary>
        /// The chat text; an empty string is left off the wire and reads back as "", never null.
        /// </summary>
        private string _message = "";
        [ProtoMember(5, IsRequired = false, Name=@"message", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string message
        {
            get { return _message; }
            set { _message = value; }
        }

        /// <summary>
        /// Written as the enum's integer value; System (0) is the default and is omitted.
        /// </summary>
        private ChatMessageType _message_type = ChatMessageType.System;
        [ProtoMember(6, IsRequired = false, Name=@"message_type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(ChatMessageType.System)]
        public ChatMessageType message_type
        {
            get { return _message_type; }
            set { _message_type = value; }
        }

        /// <summary>
        /// "" is the default and is not sent.
        /// </summary>
        private string _receive_role_name = "";
        [ProtoMember(7, IsRequired = false, Name=@"receive_role_name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string receive_role_name
        {
            get { return _receive_role_name; }
            set { _receive_role_name = value; }
        }

        /// <summary>
        /// A room_id of 0 is omitted; a reader cannot tell it from an absent field.
        /// </summary>
        private int _room_id = default(int);
        [ProtoMember(8, IsRequired = false, Name=@"room_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int room_id
        {
            get { return _room_id; }
            set { _room_id = value; }
        }

        /// <summary>
        /// A plain int with the same zero-omitted rule.
        /// </summary>
        private int _room_type = default(int);
        [ProtoMember(9, IsRequired = false, Name=@"room_type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int room_type
        {
            get { return _room_type; }
            set { _room_type = value; }
        }

        /// <summary>
        /// Field 10; a scene_id of 0 is not written.
        /// </summary>
        private int _scene_id = default(int);
        [ProtoMember(10, IsRequired = false, Name=@"scene_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int scene_id
        {
            get { return _scene_id; }
            set { _scene_id = value; }
        }

        /// <summary>
        /// A 64-bit varint; a negative id takes ten bytes, and 0 is omitted.
        /// </summary>
        private long _send_role_id = default(long);
        [ProtoMember(11, IsRequired = false, Name=@"send_role_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long send_role_id
        {
            get { return _send_role_id; }
            set { _send_role_id = value; }
        }

        /// <summary>
        /// An empty sender name is not written and reads back as "".
        /// </summary>
        private string _send_role_name = "";
        [ProtoMember(12, IsRequired = false, Name=@"send_role_name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string send_role_name
        {
            get { return _send_role_name; }
            set { _send_role_name = value; }
        }

        /// <summary>
        /// Field 13, the highest number in use; 0 is the default and is not written.
        /// </summary>
        private int _send_role_vip = default(int);
        [ProtoMember(13, IsRequired = false, Name=@"send_role_vip", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int send_role_vip
        {
            get { return _send_role_vip; }
            set { _send_role_vip = value; }
        }

        /// <summary>
        /// Keeps fields this contract does not know, created lazily, so a read followed by a write
        /// keeps them.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
