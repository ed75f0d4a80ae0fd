/*
 * Server-to-client message that holds a repeated list of PBArenaPlayer entries under tag 1.
 * Unknown tags are kept through the IExtensible store.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace net_protocol {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CArenaOpened")]
    public class S2CArenaOpened : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// The list is created once and has no setter, so decoding appends to it and callers fill
        /// it in place before sending. An empty list puts no bytes on the wire.
        /// </summary>
        private readonly global::System.Collections.Generic.List<global::net_protocol.PBArenaPlayer> _adversarys = new global::System.Collections.Generic.List<global::net_protocol.PBArenaPlayer>();
        [global::ProtoBuf.ProtoMember(1, Name=@"adversarys", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<global::net_protocol.PBArenaPlayer> adversarys
        {
            get { return _adversarys; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        #region IExtensible
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion
    }
}
