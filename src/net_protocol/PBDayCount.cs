/*
 * Pairs an int count with an int type in a two-field protobuf message handled by protobuf-net.
 * Both fields are optional with zero defaults, so a default instance serializes to an empty
 * payload.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBDayCount")]
    public partial class PBDayCount : global::ProtoBuf.IExtensible
    {
        public PBDayCount() {}

        private int _count = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"count", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int count
        {
            get { return _count; }
            set { _count = value; }
        }

        /// <summary>
        /// Tag 2 accepts any int, including negatives. The TwosComplement format writes a negative
        /// value as a ten-byte varint.
        /// </summary>
        private int _type = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
