/*
 * Carries one repeated field of PBSeizeRoleInfo entries under tag 1. An empty list means no
 * entries were sent, and the list is never null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CPokerRelicSeizeQuery")]
    public partial class S2CPokerRelicSeizeQuery : global::ProtoBuf.IExtensible
    {
        public S2CPokerRelicSeizeQuery() {}

        /// <summary>
        /// Readonly and getter-only, so deserialization appends into this instance in wire order.
        /// </summary>
        private readonly List<PBSeizeRoleInfo> _seizeRoleInfo = new List<PBSeizeRoleInfo>();
        [ProtoMember(1, Name=@"seizeRoleInfo", DataFormat = DataFormat.Default)]
        public List<PBSeizeRoleInfo> seizeRoleInfo
        {
            get { return _seizeRoleInfo; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
