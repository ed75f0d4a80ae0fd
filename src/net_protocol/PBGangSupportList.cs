/*
 * Wraps a repeated list of S2CGangBattleSupport messages as a single protobuf message for
 * protobuf-net.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBGangSupportList")]
    public partial class PBGangSupportList : global::ProtoBuf.IExtensible
    {
        public PBGangSupportList() {}

        /// <summary>
        /// The list is readonly and getter-only, so it always exists. Reading into an existing
        /// object appends to whatever the list already holds, so clear it first when reusing a
        /// message.
        /// </summary>
        private readonly List<S2CGangBattleSupport> _gangSupport = new List<S2CGangBattleSupport>();
        [ProtoMember(1, Name=@"gangSupport", DataFormat = DataFormat.Default)]
        public List<S2CGangBattleSupport> gangSupport
        {
            get { return _gangSupport; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
