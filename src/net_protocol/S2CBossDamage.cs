/*
 * Holds a server-to-client message with a repeated list of PBBossDamage items under protobuf field
 * 1.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CBossDamage")]
    public partial class S2CBossDamage : global::ProtoBuf.IExtensible
    {
        public S2CBossDamage() {}

        /// <summary>
        /// Each entry is a length-delimited sub-message; the getter-only list is appended to during
        /// deserialization, and an empty list writes nothing.
        /// </summary>
        private readonly List<PBBossDamage> _item = new List<PBBossDamage>();
        [ProtoMember(1, Name=@"item", DataFormat = DataFormat.Default)]
        public List<PBBossDamage> item
        {
            get { return _item; }
        }

        /// <summary>
        /// Keeps unknown fields, created lazily.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
