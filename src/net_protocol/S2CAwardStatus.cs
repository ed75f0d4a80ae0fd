/*
 * Holds a server-to-client message with a repeated list of PBAwardStatus items under protobuf
 * field 1.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CAwardStatus")]
    public partial class S2CAwardStatus : global::ProtoBuf.IExtensible
    {
        public S2CAwardStatus() {}

        /// <summary>
        /// Each item is written as its own length-delimited sub-message; the getter-only list is
        /// filled in place on deserialize.
        /// </summary>
        private readonly List<PBAwardStatus> _item = new List<PBAwardStatus>();
        [ProtoMember(1, Name=@"item", DataFormat = DataFormat.Default)]
        public List<PBAwardStatus> item
        {
            get { return _item; }
        }

        /// <summary>
        /// Keeps unknown fields, created lazily, for round-tripping.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
