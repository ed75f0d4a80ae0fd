/*
 * Server-to-client message that carries one required int, error_code, on tag 1 as a varint. It
 * also keeps the extension store for unknown tags.
 */
using System;
using ProtoBuf;

namespace net_protocol {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CErrorCode")]
    public class S2CErrorCode : global::ProtoBuf.IExtensible
    {
        private int _error_code;
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// The field is required, so a code of 0 is still written as a two-byte key-and-value pair
        /// rather than left out.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int error_code
        {
            get { return _error_code; }
            set { _error_code = value; }
        }

        #region IExtensible
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion
    }
}
