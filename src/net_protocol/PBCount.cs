/*
 * Carries three 32-bit integers, count, count2 and id, as one protobuf message that protobuf-net
 * reads and writes under tags 1 to 3. A reader that finds a tag missing leaves that field at zero.
 * Tags this class does not declare are kept in the extension store, so a round trip loses nothing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBCount")]
    public partial class PBCount : global::ProtoBuf.IExtensible
    {
        public PBCount() {}

        private int _count = default(int);
        /// <summary>
        /// Tag 1, not the property name, is the field's identity on the wire. TwosComplement writes
        /// a plain varint, so a negative value costs ten bytes.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"count", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int count
        {
            get { return _count; }
            set { _count = value; }
        }

        private int _count2 = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"count2", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int count2
        {
            get { return _count2; }
            set { _count2 = value; }
        }

        private int _id = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
