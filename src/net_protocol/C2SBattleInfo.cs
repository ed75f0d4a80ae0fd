/*
 * Protocol message carrying a list of PBBattleInfo records as repeated field 1; each element is
 * written as its own length-delimited sub-message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"C2SBattleInfo")]
    public partial class C2SBattleInfo : global::ProtoBuf.IExtensible
    {
        public C2SBattleInfo() {}

        /// <summary>
        /// The list has no setter, so protobuf-net reads by appending into this same instance; an
        /// empty list writes nothing.
        /// </summary>
        private readonly List<PBBattleInfo> _battleInfo = new List<PBBattleInfo>();
        [ProtoMember(1, Name=@"battleInfo", DataFormat = DataFormat.Default)]
        public List<PBBattleInfo> battleInfo
        {
            get { return _battleInfo; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
