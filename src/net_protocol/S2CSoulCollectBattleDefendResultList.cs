/*
 * Wraps a repeated list of S2CSoulCollectBattleDefendResult messages as field 1. Each element is
 * written as its own length-prefixed entry under the same tag, and an empty list writes nothing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CSoulCollectBattleDefendResultList")]
    public partial class S2CSoulCollectBattleDefendResultList : global::ProtoBuf.IExtensible
    {
        public S2CSoulCollectBattleDefendResultList() {}

        /// <summary>
        /// Getter-only, so deserializing into an existing instance appends to whatever the list
        /// already holds; clear it before reuse.
        /// </summary>
        private readonly List<S2CSoulCollectBattleDefendResult> _battle_defend_results = new List<S2CSoulCollectBattleDefendResult>();
        [ProtoMember(1, Name=@"battle_defend_results", DataFormat = DataFormat.Default)]
        public List<S2CSoulCollectBattleDefendResult> battle_defend_results
        {
            get { return _battle_defend_results; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
