/*
 * Carries one repeated PBBattleResult list as field 1 of a protobuf-net message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CConvoyBattleResult")]
    public partial class S2CConvoyBattleResult : global::ProtoBuf.IExtensible
    {
        public S2CConvoyBattleResult() {}

        /// <summary>
        /// The getter-only list is filled in place during reading; an empty list writes no bytes
        /// and reads back empty, not null, and items keep their wire order.
        /// </summary>
        private readonly List<PBBattleResult> _battleResults = new List<PBBattleResult>();
        [ProtoMember(1, Name=@"battleResults", DataFormat = DataFormat.Default)]
        public List<PBBattleResult> battleResults
        {
            get { return _battleResults; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
