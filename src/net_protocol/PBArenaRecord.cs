/*
 * Holds an adversary name, the order before and after, and a type code, each written by
 * protobuf-net under tags 1 to 4.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBArenaRecord")]
    public partial class PBArenaRecord : global::ProtoBuf.IExtensible
    {
        public PBArenaRecord() {}

        /// <summary>
        /// Starts as "", so reading a message without tag 1 leaves an empty string, not null.
        /// </summary>
        private string _adversary = "";
        [ProtoMember(1, IsRequired = false, Name=@"adversary", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string adversary
        {
            get { return _adversary; }
            set { _adversary = value; }
        }

        /// <summary>
        /// before_order and order are independent fields. Nothing here checks them or computes the
        /// difference between them, and each is omitted when it is 0.
        /// </summary>
        private int _before_order = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"before_order", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int before_order
        {
            get { return _before_order; }
            set { _before_order = value; }
        }

        private int _order = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"order", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int order
        {
            get { return _order; }
            set { _order = value; }
        }

        /// <summary>
        /// type is a bare int, not an enum, so any int value passes through unchecked.
        /// </summary>
        private int _type = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
