/*
 * Server-to-client message whose only payload is a repeated PBAward field under tag 1. The field
 * is named award in the singular, but it holds any number of entries.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace net_protocol {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CArenaRankAwards")]
    public class S2CArenaRankAwards : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// The list is never null. Deserializing into an existing instance adds to the entries
        /// already there, so clear it first when reusing an object.
        /// </summary>
        private readonly global::System.Collections.Generic.List<global::net_protocol.PBAward> _award = new global::System.Collections.Generic.List<global::net_protocol.PBAward>();
        [global::ProtoBuf.ProtoMember(1, Name=@"award", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<global::net_protocol.PBAward> award
        {
            get { return _award; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        #region IExtensible
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion
    }
}
