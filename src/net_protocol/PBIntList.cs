/*
 * Boxes a list of ints as one protobuf message for protobuf-net.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBIntList")]
    public partial class PBIntList : global::ProtoBuf.IExtensible
    {
        public PBIntList() {}

        /// <summary>
        /// This is an unpacked repeated field, so each element is written as 08 followed by its
        /// varint; the values 1, 1 encode as 08 01 08 01. Duplicates and zeros are kept.
        /// </summary>
        private readonly List<int> _item = new List<int>();
        [ProtoMember(1, Name=@"item", DataFormat = DataFormat.TwosComplement)]
        public List<int> item
        {
            get { return _item; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
