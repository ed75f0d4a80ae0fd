/*
 * Sends quest progress to the client as a repeated list of PBCondition entries, the message's sole
 * declared field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CQuestData")]
    public partial class S2CQuestData : global::ProtoBuf.IExtensible
    {
        public S2CQuestData() {}

        /// <summary>
        /// Items arrive in wire order; there is no setter, so callers clear or add to this list
        /// instead of assigning a new one.
        /// </summary>
        private readonly List<PBCondition> _questData = new List<PBCondition>();
        [ProtoMember(1, Name=@"questData", DataFormat = DataFormat.Default)]
        public List<PBCondition> questData
        {
            get { return _questData; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
