/*
 * Carries four integer values as one protobuf message that protobuf-net reads and writes through
 * the tagged properties. A field equal to zero is left off the wire and reads back as zero.
 * Unknown fields met while reading are kept in the extension object, so a read-modify-write pass
 * does not drop them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBFriendPresent")]
    public partial class PBFriendPresent : global::ProtoBuf.IExtensible
    {
        public PBFriendPresent() {}

        /// <summary>
        /// Tag 1 is written as the header byte 0x08 followed by the varint value. For example, 300
        /// is sent as 08 AC 02, and a negative value takes ten bytes.
        /// </summary>
        private long _fromRoleId = default(long);
        [ProtoMember(1, IsRequired = false, Name=@"fromRoleId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long fromRoleId
        {
            get { return _fromRoleId; }
            set { _fromRoleId = value; }
        }

        private long _presentId = default(long);
        [ProtoMember(2, IsRequired = false, Name=@"presentId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long presentId
        {
            get { return _presentId; }
            set { _presentId = value; }
        }

        private int _status = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"status", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int status
        {
            get { return _status; }
            set { _status = value; }
        }

        private int _valueType = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"valueType", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int valueType
        {
            get { return _valueType; }
            set { _valueType = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
