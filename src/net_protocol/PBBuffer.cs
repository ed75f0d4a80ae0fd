/*
 * Declares an empty protobuf message. It has no fields of its own, so it encodes to zero bytes,
 * and any fields it receives are kept only in the extension object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBBuffer")]
    public partial class PBBuffer : global::ProtoBuf.IExtensible
    {
        public PBBuffer() {}

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
