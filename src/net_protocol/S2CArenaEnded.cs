/*
 * Carries one server-to-client message sent when an arena match ends, and protobuf-net maps it
 * onto wire tags 1 to 5. The scalar and string fields are marked required, so they are written
 * even when they hold zero. The awards field is repeated and adds nothing to the wire when it is
 * empty. Any tags this class does not declare are kept in the extension store and written back
 * when the object is serialized again.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace net_protocol {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CArenaEnded")]
    public class S2CArenaEnded : global::ProtoBuf.IExtensible
    {
        private int _result;

        /// <summary>
        /// TwosComplement is a plain varint, so values from 0 to 127 take one byte, while any
        /// negative value is sign-extended and takes ten bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int result
        {
            get { return _result; }
            set { _result = value; }
        }

        private string _adversary;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"adversary", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string adversary
        {
            get { return _adversary; }
            set { _adversary = value; }
        }

        private int _order;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"order", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int order
        {
            get { return _order; }
            set { _order = value; }
        }

        /// <summary>
        /// The list is readonly and has no setter, so it is never null. Decoding adds PBAward
        /// entries to the existing list instead of replacing it.
        /// </summary>
        private readonly global::System.Collections.Generic.List<global::net_protocol.PBAward> _awards = new global::System.Collections.Generic.List<global::net_protocol.PBAward>();
        [global::ProtoBuf.ProtoMember(4, Name=@"awards", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<global::net_protocol.PBAward> awards
        {
            get { return _awards; }
        }

        private int _before_order;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"before_order", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int before_order
        {
            get { return _before_order; }
            set { _before_order = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        #region IExtensible
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion
    }
}
