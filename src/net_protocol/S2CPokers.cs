/*
 * Wraps a repeated list of PBPoker entries under tag 1. S2CPokersEnter embeds this message as its
 * pokers field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CPokers")]
    public partial class S2CPokers : global::ProtoBuf.IExtensible
    {
        public S2CPokers() {}

        /// <summary>
        /// Readonly, so protobuf-net appends decoded entries here and never replaces the list.
        /// </summary>
        private readonly List<PBPoker> _poker = new List<PBPoker>();
        [ProtoMember(1, Name=@"poker", DataFormat = DataFormat.Default)]
        public List<PBPoker> poker
        {
            get { return _poker; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
