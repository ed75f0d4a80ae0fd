/*
 * Protocol message listing item ids as repeated PBLong sub-messages at field 1, each element
 * written as its own length-delimited record.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"C2SEquipResolve")]
    public partial class C2SEquipResolve : global::ProtoBuf.IExtensible
    {
        public C2SEquipResolve() {}

        /// <summary>
        /// The list is readonly with no setter, so protobuf-net fills it by appending, and an empty
        /// list produces no bytes.
        /// </summary>
        private readonly List<PBLong> _itemIds = new List<PBLong>();
        [ProtoMember(1, Name=@"itemIds", DataFormat = DataFormat.Default)]
        public List<PBLong> itemIds
        {
            get { return _itemIds; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
