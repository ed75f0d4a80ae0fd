/*
 * Declares no fields, so receiving it is the whole message. Its body is empty, and any fields read
 * in are kept in the extension store.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CRedRuneLockAttr")]
    public partial class S2CRedRuneLockAttr : global::ProtoBuf.IExtensible
    {
        public S2CRedRuneLockAttr() {}

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
