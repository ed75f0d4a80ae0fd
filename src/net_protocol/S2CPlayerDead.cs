/*
 * Server-to-client message with two required varint fields: a long role_id on tag 1 and an int
 * dead_type on tag 2. Both are written even when zero.
 */
using System;
using ProtoBuf;

namespace net_protocol {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CPlayerDead")]
    public class S2CPlayerDead : global::ProtoBuf.IExtensible
    {
        private long _role_id;
        private int _dead_type;
        private global::ProtoBuf.IExtension extensionObject;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"role_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long role_id
        {
            get { return _role_id; }
            set { _role_id = value; }
        }

        /// <summary>
        /// A negative dead_type costs ten bytes on the wire, because TwosComplement sign-extends
        /// ints to 64 bits before varint encoding.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"dead_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int dead_type
        {
            get { return _dead_type; }
            set { _dead_type = value; }
        }

        #region IExtensible
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion
    }
}
