/*
 * Holds a server-to-client message with a repeated list of PBChargeAward entries, which
 * protobuf-net writes as field 1.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CAwardServerCharge")]
    public partial class S2CAwardServerCharge : global::ProtoBuf.IExtensible
    {
        public S2CAwardServerCharge() {}

        /// <summary>
        /// The list is read-only, so a read fills this instance in place, and a list with no
        /// entries adds nothing to the wire.
        /// </summary>
        private readonly List<PBChargeAward> _awards = new List<PBChargeAward>();
        [ProtoMember(1, Name=@"awards", DataFormat = DataFormat.Default)]
        public List<PBChargeAward> awards
        {
            get { return _awards; }
        }

        /// <summary>
        /// Stores unknown fields, created lazily, so newer senders' data round-trips.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
