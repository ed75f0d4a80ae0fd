/*
 * Protocol message for entering a room, carrying a key string, a room id and a room type as
 * optional fields 1 to 3. The key is length-delimited UTF-8 and the two ints are varints. A field
 * left at its default is omitted and reads back as that default.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"C2SEnterRoom")]
    public partial class C2SEnterRoom : global::ProtoBuf.IExtensible
    {
        public C2SEnterRoom() {}

        /// <summary>
        /// An empty key and a missing key both arrive as an empty string.
        /// </summary>
        private string _key = "";
        [ProtoMember(1, IsRequired = false, Name=@"key", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string key
        {
            get { return _key; }
            set { _key = value; }
        }

        /// <summary>
        /// A room id of 0 is never written, so the reader cannot tell it from an absent id.
        /// </summary>
        private int _room_id = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"room_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int room_id
        {
            get { return _room_id; }
            set { _room_id = value; }
        }

        private int _room_type = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"room_type", DataFormat = DataFormat.TwosComplement)]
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
