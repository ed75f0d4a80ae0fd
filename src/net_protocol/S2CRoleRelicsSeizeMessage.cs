/*
 * Carries a repeated list of PBRelicsSeizeMessage entries to the client in field 1, and nothing
 * else.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CRoleRelicsSeizeMessage")]
    public partial class S2CRoleRelicsSeizeMessage : global::ProtoBuf.IExtensible
    {
        public S2CRoleRelicsSeizeMessage() {}

        /// <summary>
        /// Each entry is a length-prefixed nested message. Entries are added to this list while
        /// reading, so its count equals the number of entries received.
        /// </summary>
        private readonly List<PBRelicsSeizeMessage> _relicsSeizeMessage = new List<PBRelicsSeizeMessage>();
        [ProtoMember(1, Name=@"relicsSeizeMessage", DataFormat = DataFormat.Default)]
        public List<PBRelicsSeizeMessage> relicsSeizeMessage
        {
            get { return _relicsSeizeMessage; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
