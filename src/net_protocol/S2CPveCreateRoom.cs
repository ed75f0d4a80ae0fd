/*
 * A protobuf message with room_id and scene_id ints and a room_name string under tags 1 to 3. All
 * three are optional, so a reader gets 0, "" and 0 for any that are missing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CPveCreateRoom")]
    public partial class S2CPveCreateRoom : global::ProtoBuf.IExtensible
    {
        public S2CPveCreateRoom() {}

        /// <summary>
        /// Tag 1 is a varint whose default of 0 is not written, so a room_id of 0 reads back the
        /// same as no room_id.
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
        /// Written as length-prefixed UTF-8. A name such as "ab" takes one length byte plus two
        /// data bytes after the tag.
        /// </summary>
        private string _room_name = "";
        [ProtoMember(2, IsRequired = false, Name=@"room_name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string room_name
        {
            get { return _room_name; }
            set { _room_name = value; }
        }

        /// <summary>
        /// Tag 3 is read independently of room_id and is not checked against it.
        /// </summary>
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
