/*
 * Holds a repeated PBTitle field numbered 1 that protobuf-net fills into the readonly item list.
 * Because the property has no setter, callers and the deserializer both add to the same list
 * instance, which is never null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CTitleName")]
    public partial class S2CTitleName : global::ProtoBuf.IExtensible
    {
        public S2CTitleName() {}

        private readonly List<PBTitle> _item = new List<PBTitle>();
        [ProtoMember(1, Name=@"item", DataFormat = DataFormat.Default)]
        public List<PBTitle> item
        {
            get { return _item; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
