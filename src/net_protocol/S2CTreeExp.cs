/*
 * Sends exp and pro_id as protobuf fields 1 and 2, ints that protobuf-net varint-encodes. Either
 * one is skipped on write when it is 0 and comes back as 0 on read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CTreeExp")]
    public partial class S2CTreeExp : global::ProtoBuf.IExtensible
    {
        public S2CTreeExp() {}

        /// <summary>
        /// For example, an exp of 300 becomes the tag byte 0x08 followed by 0xAC 0x02, since a
        /// varint stores seven bits per byte.
        /// </summary>
        private int _exp = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"exp", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int exp
        {
            get { return _exp; }
            set { _exp = value; }
        }

        private int _pro_id = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"pro_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int pro_id
        {
            get { return _pro_id; }
            set { _pro_id = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
