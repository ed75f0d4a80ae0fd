/*
 * Holds a server-to-client message with a repeated list of int levels, which protobuf-net writes
 * as field 1.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CAwardGrowupStatus")]
    public partial class S2CAwardGrowupStatus : global::ProtoBuf.IExtensible
    {
        public S2CAwardGrowupStatus() {}

        private readonly List<int> _levels = new List<int>();
        /// <summary>
        /// TwosComplement writes each level as a plain varint, so a negative level takes ten bytes;
        /// the levels keep their wire order.
        /// </summary>
        [ProtoMember(1, Name=@"levels", DataFormat = DataFormat.TwosComplement)]
        public List<int> levels
        {
            get { return _levels; }
        }

        /// <summary>
        /// Keeps fields this contract does not know, created only when asked, so they survive a
        /// read followed by a write.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
