/*
 * Holds three ints, id, pos and rise, as a protobuf message with tags 1 to 3 that protobuf-net
 * reads and writes. Unknown tags from a newer peer are kept in the extension store and written
 * back out.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBEquipAttr")]
    public partial class PBEquipAttr : global::ProtoBuf.IExtensible
    {
        public PBEquipAttr() {}

        private int _id = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// pos is tag 2 and is written only when it is non-zero. The receiver therefore cannot tell
        /// a position of zero apart from one that was never set.
        /// </summary>
        private int _pos = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"pos", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int pos
        {
            get { return _pos; }
            set { _pos = value; }
        }

        private int _rise = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"rise", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int rise
        {
            get { return _rise; }
            set { _rise = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
