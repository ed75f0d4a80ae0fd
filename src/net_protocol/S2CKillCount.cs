/*
 * Declares no fields of its own, so it serializes to zero bytes; only its type identifies it, and
 * any unknown fields that are read are held in the extension object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CKillCount")]
    public partial class S2CKillCount : global::ProtoBuf.IExtensible
    {
        public S2CKillCount() {}

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
