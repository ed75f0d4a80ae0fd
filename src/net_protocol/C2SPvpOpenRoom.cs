/*
 * Describes the settings for opening a Pvp room: level, password, pvp_type, room_name, room_scene
 * and room_type, as protobuf fields 1 to 6. The int members are varints and the two strings are
 * length-delimited. Every member equal to its default, 0 or the empty string, is left out of the
 * encoding and restored from its initializer when read. Fields this class does not declare survive
 * a read-write round trip through extensionObject.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"C2SPvpOpenRoom")]
    public partial class C2SPvpOpenRoom : global::ProtoBuf.IExtensible
    {
        public C2SPvpOpenRoom() {}

        private int _level = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"level", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }

        /// <summary>
        /// Sent as a length-delimited string under tag 0x12; an empty password is not written at
        /// all, so the receiver cannot tell an empty value from an absent one.
        /// </summary>
        private string _password = "";
        [ProtoMember(2, IsRequired = false, Name=@"password", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string password
        {
            get { return _password; }
            set { _password = value; }
        }

        private int _pvp_type = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"pvp_type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int pvp_type
        {
            get { return _pvp_type; }
            set { _pvp_type = value; }
        }

        private string _room_name = "";
        [ProtoMember(4, IsRequired = false, Name=@"room_name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string room_name
        {
            get { return _room_name; }
            set { _room_name = value; }
        }

        private int _room_scene = default(int);
        [ProtoMember(5, IsRequired = false, Name=@"room_scene", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int room_scene
        {
            get { return _room_scene; }
            set { _room_scene = value; }
        }

        private int _room_type = default(int);
        [ProtoMember(6, IsRequired = false, Name=@"room_type", DataFormat = DataFormat.TwosComplement)]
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
