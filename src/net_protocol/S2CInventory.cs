/*
 * Server-to-client message that uses S2CInventoryAddItem as the element type of its repeated items
 * field on tag 1. A whole inventory therefore arrives as a sequence of those messages.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace net_protocol {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CInventory")]
    public class S2CInventory : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// The list is never null and never replaced. Decoding appends to it, and an empty
        /// inventory shows up as an empty list.
        /// </summary>
        private readonly global::System.Collections.Generic.List<global::net_protocol.S2CInventoryAddItem> _items = new global::System.Collections.Generic.List<global::net_protocol.S2CInventoryAddItem>();

        [global::ProtoBuf.ProtoMember(1, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<global::net_protocol.S2CInventoryAddItem> items
        {
            get { return _items; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        #region IExtensible
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion
    }
}
