/*
 * Wraps a repeated PBDamageRank list as field 1 of a protobuf-net message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CDamageRank")]
    public partial class S2CDamageRank : global::ProtoBuf.IExtensible
    {
        public S2CDamageRank() {}

        /// <summary>
        /// Entries keep their wire order; the readonly list is filled in place, never null, and an
        /// empty one sends nothing.
        /// </summary>
        private readonly List<PBDamageRank> _rank_list = new List<PBDamageRank>();
        [ProtoMember(1, Name=@"rank_list", DataFormat = DataFormat.Default)]
        public List<PBDamageRank> rank_list
        {
            get { return _rank_list; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Unknown tags are kept here.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
