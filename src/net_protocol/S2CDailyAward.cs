/*
 * A protobuf-net message with no declared fields; it encodes to zero bytes of its own, and any
 * fields it receives land in the unknown-field store and are written back if it is sent again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CDailyAward")]
    public partial class S2CDailyAward : global::ProtoBuf.IExtensible
    {
        public S2CDailyAward() {}

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
