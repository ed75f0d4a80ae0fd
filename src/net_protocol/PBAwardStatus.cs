/*
 * Pairs an id with a count in one protobuf message; both are varint fields handled by
 * protobuf-net.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBAwardStatus")]
    public partial class PBAwardStatus : global::ProtoBuf.IExtensible
    {
        public PBAwardStatus() {}

        /// <summary>
        /// A count of 0 equals the DefaultValue and is skipped when writing, so it reads back as 0
        /// whether it was sent or not.
        /// </summary>
        private int _count = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"count", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int count
        {
            get { return _count; }
            set { _count = value; }
        }

        private int _id = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Holds fields with undeclared tags so they survive a read and re-write.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
