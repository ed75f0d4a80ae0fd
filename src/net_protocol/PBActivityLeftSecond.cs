/*
 * Pairs an id with a left_second count as one protobuf message, each a varint field read and
 * written by protobuf-net.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBActivityLeftSecond")]
    public partial class PBActivityLeftSecond : global::ProtoBuf.IExtensible
    {
        public PBActivityLeftSecond() {}

        private int _id = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Because 0 equals the DefaultValue it is never written, so a receiver cannot tell zero
        /// seconds left from a missing field.
        /// </summary>
        private int _left_second = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"left_second", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int left_second
        {
            get { return _left_second; }
            set { _left_second = value; }
        }

        /// <summary>
        /// Keeps any fields with undeclared tags seen while reading, so they are written back out.
        /// The object is created only when createIfMissing is true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
