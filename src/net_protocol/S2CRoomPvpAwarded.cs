/*
 * Server-to-client message that carries one required PBAward on tag 1. It is a single nested
 * message rather than a repeated award list.
 */
using System;
using ProtoBuf;

namespace net_protocol {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CRoomPvpAwarded")]
    public class S2CRoomPvpAwarded : global::ProtoBuf.IExtensible
    {
        private global::net_protocol.PBAward _award;
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// The field has no initializer, so award stays null on a new instance until it is set or
        /// decoded.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"award", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::net_protocol.PBAward award
        {
            get { return _award; }
            set { _award = value; }
        }

        #region IExtensible
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion
    }
}
