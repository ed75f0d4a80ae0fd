/*
 * Defines an empty protobuf-net message with no declared fields. Any fields it receives are kept
 * only in the extension object, so they survive a read-then-write round trip.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBLadderDisplay")]
    public partial class PBLadderDisplay : global::ProtoBuf.IExtensible
    {
        public PBLadderDisplay() {}

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
