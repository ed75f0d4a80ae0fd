/*
 * Defines a message with a single repeated tag-1 field of PBFairyRank entries.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CFairyRank")]
    public partial class S2CFairyRank : global::ProtoBuf.IExtensible
    {
        public S2CFairyRank() {}

        /// <summary>
        /// List order is preserved across the wire, so whatever order the sender builds arrives
        /// unchanged.
        /// </summary>
        private readonly List<PBFairyRank> _fairyRank = new List<PBFairyRank>();
        [ProtoMember(1, Name=@"fairyRank", DataFormat = DataFormat.Default)]
        public List<PBFairyRank> fairyRank
        {
            get { return _fairyRank; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Unknown tags read into this message are held here and written out again on serialize.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
