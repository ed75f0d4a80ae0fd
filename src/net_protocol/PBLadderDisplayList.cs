/*
 * Wraps a repeated list of PBLadderDisplay messages as protobuf field 1, so a whole collection can
 * be sent as one message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBLadderDisplayList")]
    public partial class PBLadderDisplayList : global::ProtoBuf.IExtensible
    {
        public PBLadderDisplayList() {}

        /// <summary>
        /// This list is read-only and created up front, so items is never null. Deserializing
        /// appends each incoming element to this same list, and an empty list writes nothing.
        /// </summary>
        private readonly List<PBLadderDisplay> _items = new List<PBLadderDisplay>();
        [ProtoMember(1, Name=@"items", DataFormat = DataFormat.Default)]
        public List<PBLadderDisplay> items
        {
            get { return _items; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
