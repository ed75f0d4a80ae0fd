/*
 * Server-to-client message with two required long fields, role_id on tag 1 and master_id on tag 2.
 * Both are varint-encoded and written even when zero.
 */
using System;
using ProtoBuf;

namespace net_protocol {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CRoomOuted")]
    public class S2CRoomOuted : global::ProtoBuf.IExtensible
    {
        private long _role_id;
        private long _master_id;
        private global::ProtoBuf.IExtension extensionObject;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"role_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long role_id
        {
            get { return _role_id; }
            set { _role_id = value; }
        }

        /// <summary>
        /// role_id and master_id have the same type and encoding. Swapping their tag numbers would
        /// still decode cleanly but would exchange the two ids.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"master_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long master_id
        {
            get { return _master_id; }
            set { _master_id = value; }
        }

        #region IExtensible
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion
    }
}
