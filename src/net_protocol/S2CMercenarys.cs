/*
 * Wraps one repeated field of S2CMercenary messages under tag 1, so a list of entries travels as a
 * single protobuf message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CMercenarys")]
    public partial class S2CMercenarys : global::ProtoBuf.IExtensible
    {
        public S2CMercenarys() {}

        /// <summary>
        /// Each element is written as its own length-prefixed tag 1 entry in list order and is read
        /// back in that order. An empty list writes nothing.
        /// </summary>
        private readonly List<S2CMercenary> _item = new List<S2CMercenary>();
        [ProtoMember(1, Name=@"item", DataFormat = DataFormat.Default)]
        public List<S2CMercenary> item
        {
            get { return _item; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
