/*
 * Defines a message with an int fashion_id (tag 1) and a long role_id (tag 2), both optional
 * varints.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CFashionUpdate")]
    public partial class S2CFashionUpdate : global::ProtoBuf.IExtensible
    {
        public S2CFashionUpdate() {}

        /// <summary>
        /// Zero is left off the wire, so a fashion_id of 0 and an unset one read back the same.
        /// </summary>
        private int _fashion_id = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"fashion_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int fashion_id
        {
            get { return _fashion_id; }
            set { _fashion_id = value; }
        }

        /// <summary>
        /// Held as 64-bit, so an id above int range such as 5000000000 still round-trips, taking
        /// five varint bytes.
        /// </summary>
        private long _role_id = default(long);
        [ProtoMember(2, IsRequired = false, Name=@"role_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long role_id
        {
            get { return _role_id; }
            set { _role_id = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
