/*
 * Holds one virtue's four int values and its blessed flag as a protobuf-net message. Each property
 * only reads and writes its backing field. The ProtoMember field numbers 1 to 5, not the names,
 * fix the wire layout, so renumbering breaks messages exchanged with the other end.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace net_protocol
{
    /// <summary>
    /// One virtue of the wing data: its id, level, state, god points and whether it was blessed.
    /// </summary>
    [Serializable,ProtoContract(Name=@"Virtue")]
    public class Virtue : IExtensible
    {
        private int _id;
        /// <summary>
        /// With IsRequired false and a DefaultValue of 0, protobuf-net writes nothing for a zero
        /// id, and a reader that finds no field 1 keeps 0, so zero and absent look the same; fields
        /// 2 to 4 behave the same way.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        private int _level;
        [ProtoMember(2, IsRequired = false, Name=@"level", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }

        private int _status;
        [ProtoMember(3, IsRequired = false, Name=@"status", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int status
        {
            get { return _status; }
            set { _status = value; }
        }

        private int _godPoint;
        [ProtoMember(4, IsRequired = false, Name=@"godPoint", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int godPoint
        {
            get { return _godPoint; }
            set { _godPoint = value; }
        }

        private bool _isBless;
        /// <summary>
        /// false is the default here, so only a blessed virtue puts field 5 on the wire.
        /// </summary>
        [ProtoMember(5, IsRequired = false, Name=@"isBless", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool isBless
        {
            get { return _isBless; }
            set { _isBless = value; }
        }
        /// <summary>
        /// Keeps any fields the reader does not recognise, so they are written back when the object
        /// is serialized again; GetExtensionObject makes it only when createIfMissing is true.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
