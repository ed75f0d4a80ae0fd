/*
 * Defines a protobuf message with no fields of its own. protobuf-net writes it as zero bytes, and
 * any fields it receives are kept only through the extension object below.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBWorldRankAwardConf")]
    public partial class PBWorldRankAwardConf : global::ProtoBuf.IExtensible
    {
        public PBWorldRankAwardConf() {}

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
