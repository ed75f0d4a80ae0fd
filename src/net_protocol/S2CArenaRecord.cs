/*
 * Server-to-client message that carries a repeated list of PBArenaRecord values under tag 1. Any
 * tags this class does not declare are kept in the extension store.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace net_protocol {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CArenaRecord")]
    public class S2CArenaRecord : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// This repeated field has no IsRequired, so zero records encode as nothing. On decoding,
        /// each occurrence of tag 1 adds one PBArenaRecord to this list.
        /// </summary>
        private readonly global::System.Collections.Generic.List<global::net_protocol.PBArenaRecord> _arenaRecords = new global::System.Collections.Generic.List<global::net_protocol.PBArenaRecord>();
        [global::ProtoBuf.ProtoMember(1, Name=@"arenaRecords", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<global::net_protocol.PBArenaRecord> arenaRecords
        {
            get { return _arenaRecords; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        #region IExtensible
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion
    }
}
