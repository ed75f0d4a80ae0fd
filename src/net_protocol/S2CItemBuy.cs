/*
 * Pairs an int id with an is_open flag in one protobuf-net message; both are optional and omitted
 * when they equal 0 or false.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CItemBuy")]
    public partial class S2CItemBuy : global::ProtoBuf.IExtensible
    {
        public S2CItemBuy() {}

        private int _id = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// With is_open false and id 0 the encoded message is empty; with id 5 and is_open true it
        /// is the four bytes 0x08 0x05 0x10 0x01.
        /// </summary>
        private bool _is_open = default(bool);
        [ProtoMember(2, IsRequired = false, Name=@"is_open", DataFormat = DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool is_open
        {
            get { return _is_open; }
            set { _is_open = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
