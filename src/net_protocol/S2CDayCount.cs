/*
 * Wraps a repeated PBDayCount list as field 1 of a protobuf-net message, keeping unknown fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CDayCount")]
    public partial class S2CDayCount : global::ProtoBuf.IExtensible
    {
        public S2CDayCount() {}

        /// <summary>
        /// Getter-only: protobuf-net appends each tag 1 record to this list, so deserialising twice
        /// into one instance doubles its entries.
        /// </summary>
        private readonly List<PBDayCount> _day_count = new List<PBDayCount>();
        [ProtoMember(1, Name=@"day_count", DataFormat = DataFormat.Default)]
        public List<PBDayCount> day_count
        {
            get { return _day_count; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
