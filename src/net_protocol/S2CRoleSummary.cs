/*
 * Sends a list of PBRoleSummary records to the client, with the list as the sole declared field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CRoleSummary")]
    public partial class S2CRoleSummary : global::ProtoBuf.IExtensible
    {
        public S2CRoleSummary() {}

        /// <summary>
        /// No setter exists, so code filling this message adds to the existing list; an empty list
        /// sends no bytes for field 1.
        /// </summary>
        private readonly List<PBRoleSummary> _roles = new List<PBRoleSummary>();
        [ProtoMember(1, Name=@"roles", DataFormat = DataFormat.Default)]
        public List<PBRoleSummary> roles
        {
            get { return _roles; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
