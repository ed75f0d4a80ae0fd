/*
 * Wraps a list of S2CMercenaryExp entries under tag 1, so one message can carry updates for
 * several slots at once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CMercenaryExpNotice")]
    public partial class S2CMercenaryExpNotice : global::ProtoBuf.IExtensible
    {
        public S2CMercenaryExpNotice() {}

        /// <summary>
        /// Never null; each entry becomes a length-prefixed sub-message, and decoding appends them
        /// in wire order.
        /// </summary>
        private readonly List<S2CMercenaryExp> _items = new List<S2CMercenaryExp>();
        [ProtoMember(1, Name=@"items", DataFormat = DataFormat.Default)]
        public List<S2CMercenaryExp> items
        {
            get { return _items; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
