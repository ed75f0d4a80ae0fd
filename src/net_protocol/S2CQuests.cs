/*
 * Sends the client a list of PBQuestState entries under field 1, the only field this message
 * declares.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CQuests")]
    public partial class S2CQuests : global::ProtoBuf.IExtensible
    {
        public S2CQuests() {}

        /// <summary>
        /// An empty list writes nothing, so a receiver gets an empty, non-null list rather than
        /// null when no quests are sent.
        /// </summary>
        private readonly List<PBQuestState> _quests = new List<PBQuestState>();
        [ProtoMember(1, Name=@"quests", DataFormat = DataFormat.Default)]
        public List<PBQuestState> quests
        {
            get { return _quests; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
