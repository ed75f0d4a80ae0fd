/*
 * Request carrying a gateway id, an inner type and an operation id as int varints under tags 1 to
 * 3. Any field equal to 0 is left out of the stream, so a receiver cannot distinguish an explicit
 * 0 from an omitted value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"C2SOperationLog")]
    public partial class C2SOperationLog : global::ProtoBuf.IExtensible
    {
        public C2SOperationLog() {}

        private int _gateway_id = default(int);
        /// <summary>
        /// A gateway_id of 2 encodes as 0x08 0x02.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"gateway_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int gateway_id
        {
            get { return _gateway_id; }
            set { _gateway_id = value; }
        }

        private int _inner_type = default(int);
        /// <summary>
        /// inner_type uses key 0x10.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name=@"inner_type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int inner_type
        {
            get { return _inner_type; }
            set { _inner_type = value; }
        }

        private int _operation_id = default(int);
        /// <summary>
        /// operation_id uses key 0x18. An id of 150 becomes 0x18 0x96 0x01.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name=@"operation_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int operation_id
        {
            get { return _operation_id; }
            set { _operation_id = value; }
        }

        /// <summary>
        /// protobuf-net keeps unknown tags here so they are written back unchanged. The object is
        /// created only when createIfMissing is true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
