/*
 * Boxes a list of 64-bit integers as repeated field 1.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBLongList")]
    public partial class PBLongList : global::ProtoBuf.IExtensible
    {
        public PBLongList() {}

        /// <summary>
        /// The field is not marked packed, so each element is written with its own tag. The list is
        /// get-only and never null, and reading merges by appending to whatever the list already
        /// holds.
        /// </summary>
        private readonly List<long> _long_value = new List<long>();
        [ProtoMember(1, Name=@"long_value", DataFormat = DataFormat.TwosComplement)]
        public List<long> long_value
        {
            get { return _long_value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
