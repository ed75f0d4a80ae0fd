/*
 * Sends the client the full set of PBRing records as a repeated field, the message's only declared
 * content.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CRingInfo")]
    public partial class S2CRingInfo : global::ProtoBuf.IExtensible
    {
        public S2CRingInfo() {}

        /// <summary>
        /// The order of ring_list matches wire order; the list object lives as long as the message
        /// and cannot be swapped.
        /// </summary>
        private readonly List<PBRing> _ring_list = new List<PBRing>();
        [ProtoMember(1, Name=@"ring_list", DataFormat = DataFormat.Default)]
        public List<PBRing> ring_list
        {
            get { return _ring_list; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
