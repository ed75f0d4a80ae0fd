/*
 * Pairs an int expired_time with an int id in a two-field protobuf message, tags 1 and 2,
 * serialized by protobuf-net. Both fields are optional and default to zero.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBFashionInfo")]
    public partial class PBFashionInfo : global::ProtoBuf.IExtensible
    {
        public PBFashionInfo() {}

        /// <summary>
        /// This is a 32-bit int, so any time value must fit that range. Nothing here checks or
        /// converts it, and a zero is omitted and read back as zero.
        /// </summary>
        private int _expired_time = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"expired_time", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int expired_time
        {
            get { return _expired_time; }
            set { _expired_time = value; }
        }

        private int _id = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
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
