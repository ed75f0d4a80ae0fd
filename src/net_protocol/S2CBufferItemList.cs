/*
 * Holds a server-to-client message with a repeated list of PBBufferItem entries, which
 * protobuf-net writes as field 1.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CBufferItemList")]
    public partial class S2CBufferItemList : global::ProtoBuf.IExtensible
    {
        public S2CBufferItemList() {}

        /// <summary>
        /// The list has no setter, so a read appends into this instance; each entry is its own
        /// sub-message, and an empty list writes nothing.
        /// </summary>
        private readonly List<PBBufferItem> _buff_item_list = new List<PBBufferItem>();
        [ProtoMember(1, Name=@"buff_item_list", DataFormat = DataFormat.Default)]
        public List<PBBufferItem> buff_item_list
        {
            get { return _buff_item_list; }
        }

        /// <summary>
        /// Keeps unknown fields, created lazily.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
