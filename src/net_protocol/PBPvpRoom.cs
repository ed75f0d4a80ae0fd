/*
 * Describes a room listing with id, level, name, player count, size and state as six optional
 * protobuf fields, on tags 1 to 6. Every field has a default (zero or an empty string) that is
 * skipped on write. For example, a room with only id 5 and a name set serializes just two fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBPvpRoom")]
    public partial class PBPvpRoom : global::ProtoBuf.IExtensible
    {
        public PBPvpRoom() {}

        private int _id = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        private int _level = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"level", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }

        /// <summary>
        /// Initialized to an empty string, so it is not null by default. Empty matches the declared
        /// default and is not written, so an unnamed room and an absent name decode the same way.
        /// </summary>
        private string _name = "";
        [ProtoMember(3, IsRequired = false, Name=@"name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// playerCount and size are independent fields. Nothing here checks that the count stays
        /// within size, so any such comparison happens where the message is used.
        /// </summary>
        private int _playerCount = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"playerCount", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int playerCount
        {
            get { return _playerCount; }
            set { _playerCount = value; }
        }

        private int _size = default(int);
        [ProtoMember(5, IsRequired = false, Name=@"size", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int size
        {
            get { return _size; }
            set { _size = value; }
        }

        /// <summary>
        /// State is a raw int with no enum attached, so any integer a peer sends is accepted as it
        /// is.
        /// </summary>
        private int _state = default(int);
        [ProtoMember(6, IsRequired = false, Name=@"state", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int state
        {
            get { return _state; }
            set { _state = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
