/*
 * Carries a repeated PBAward list as field 1 of a protobuf-net message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CConvoyWrestEnd")]
    public partial class S2CConvoyWrestEnd : global::ProtoBuf.IExtensible
    {
        public S2CConvoyWrestEnd() {}

        /// <summary>
        /// Decoded items are added through the getter in wire order; the list is never null, an
        /// empty one writes no bytes, and reading into a used instance appends.
        /// </summary>
        private readonly List<PBAward> _awards = new List<PBAward>();
        [ProtoMember(1, Name=@"awards", DataFormat = DataFormat.Default)]
        public List<PBAward> awards
        {
            get { return _awards; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
